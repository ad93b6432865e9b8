// Part of the stand-in for the trading platform (the host; see Program.cs): its real-time quotes,
// as a data feed of the paper trading engine.
using System.Collections.Generic;
using PaperTrading;

namespace Host
{
    /// <summary>
    /// The host's real-time data as a plain quote source: typed quotes are kept per symbol and sent
    /// to whoever subscribed that symbol, the last one again on subscription.
    /// </summary>
    public class QuoteFeed : ISymbolsProviderProxy
    {
        readonly Dictionary<string, double[]> m_last = new Dictionary<string, double[]>();
        readonly HashSet<string> m_subscribed = new HashSet<string>();

        public event RTTick OnTrade;
        public event RTTick OnAsk;
        public event RTTick OnBid;

        public void Subscribe(string symbol)
        {
            double[] last;
            lock (m_subscribed)
            {
                if (!m_subscribed.Add(symbol) || !m_last.TryGetValue(symbol, out last))
                    return;
            }
            Send(symbol, last);
        }

        public void Unsubscribe(string symbol)
        {
            lock (m_subscribed)
                m_subscribed.Remove(symbol);
        }

        public void Quote(string symbol, double bid, double ask, double last)
        {
            var quote = new[] { bid, ask, last };
            lock (m_subscribed)
            {
                m_last[symbol] = quote;
                if (!m_subscribed.Contains(symbol))
                    return;
            }
            Send(symbol, quote);
        }

        void Send(string symbol, double[] quote)
        {
            if (OnBid != null) OnBid(symbol, quote[0]);
            if (OnAsk != null) OnAsk(symbol, quote[1]);
            if (OnTrade != null) OnTrade(symbol, quote[2]);
        }
    }
}
