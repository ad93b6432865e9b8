/*
 * Classifies each trade against bid and ask and tracks the trade-to-trade direction; calls must
 * come in trade order, since each reads then replaces the previous price.
 */
using System;

namespace PRILEDEX
{
    public struct PriceTrendInfo
    {
        public double m_PrevTrade;
        public TORLAFENTradeType m_PriceTrend;

        public PriceTrendInfo(double PrevTrade)
        {
            m_PriceTrend = TORLAFENTradeType.TradeType_Unknown;
            m_PrevTrade = PrevTrade;
        }

        public bool IsInited()
        {
            // Zero means no earlier trade, so no direction is set.
            return (0.0 != m_PrevTrade);
        }

        public int Update(float Ask, float Bid, float Trade)
        {
            if (IsInited())
            {
                // An unchanged trade keeps the previous direction.
                if (Trade > m_PrevTrade) { m_PriceTrend = TORLAFENTradeType.TradeType_TREND_UP; }
                else if (Trade < m_PrevTrade) { m_PriceTrend = TORLAFENTradeType.TradeType_TREND_DOWN; }
            }

            float AbsAskDelta = Math.Abs(Ask - Trade);
            float AbsBidDelta = Math.Abs(Bid - Trade);
            TORLAFENTradeType NewPriceTrend;
            if (AbsAskDelta < AbsBidDelta) { NewPriceTrend = TORLAFENTradeType.TradeType_Volume_AtAskAndAbove; }
            else if (AbsAskDelta > AbsBidDelta) { NewPriceTrend = TORLAFENTradeType.TradeType_Volume_AtBidAndBelow; }
            else { NewPriceTrend = m_PriceTrend; }    // split
            // When bid, ask and trade are all equal, only a downward trend yields at bid;
            // otherwise at ask.
            int NewPriceTradeInfo = (Trade == Bid && (TORLAFENTradeType.TradeType_TREND_DOWN == NewPriceTrend || Trade != Ask)) ? (int)TORLAFENTradeType.TradeType_ExecutedAtBid :
                (Trade == Ask) ? (int)TORLAFENTradeType.TradeType_ExecutedAtAsk :
                (Trade > Ask) ? (int)TORLAFENTradeType.TradeType_ExecutedInOrAboveAskpriceRange :
                (Trade < Bid) ? (int)TORLAFENTradeType.TradeType_ExecutedInOrBelowBidpriceRange : (int)TORLAFENTradeType.TradeType_ExecutedInBidAskRange;
            // The result ORs the execution category with the chosen trend.
            NewPriceTradeInfo |= (int)NewPriceTrend;

            // A zero trade resets the uninitialized state.
            m_PrevTrade = Trade;
            return NewPriceTradeInfo;
        }
    }
}
