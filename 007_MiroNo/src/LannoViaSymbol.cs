/*
 * Plain field containers for instrument, account, portfolio, position and order data, plus
 * MCPositionItem, which wraps a position to compute profit or loss at a given price.
 */
using System;

using IxteTo.DataFeeds;

namespace MiroNo
{
    public class LannoViaSymbol
    {
        /// <summary>
        /// String fields start empty rather than null, while tick, strike and expiration keep their
        /// type defaults.
        /// </summary>
        public String symbol = "";
        public String exchange = "";
        public decimal tick;
        public String description = "";
        public String iwcode = "";
        public String isin = "";
        public String currency = "";
        public String underlying = "";
        public DateTime expiration;
        public String issuer = "";
        public decimal strike;
        public String category = "";
        public String subcategory = "";
        public String optiontype = "";
    }

    public class LannoViaSymbolEx : LannoViaSymbol
    {
        public PriceScaleCodes price_scale = PriceScaleCodes.EMini;
        public decimal point_value = 1;
        public decimal daily_limit = 1;
        public decimal min_movement = 1;
    }


    public class IWAccount
    {
        public String @alias;
        public String number;
    }

    public class IWPortfolioItemHtml
    {
        public String symbol;
        public string Account = "";
        public string instrument_id = "";
        public string market_code;
        public string currency;
        public string isin = "";
        public decimal qty;
        public decimal exec_price;
        public decimal cur_price;
        public decimal spot_exchange_rate;
        public decimal bid;
        public decimal ask;
        public decimal percent_variation;
        public DateTime trading_time;
        public DateTime time_last_trade;
        public decimal reference_price;
        public decimal opening_price;
    }

    public class IWPositionItem
    {
        public int position_id;
        public decimal quantity = 0;
        public decimal average_price = 0;
        public decimal intraday_pl = 0;

        public String symbol = "";
        public String instrument_id = "";
        public String description = "";
        public String account = "";
    }

    public class IWOrder
    {
        public long order_id = 0;
        public long order_number = 0;
        public decimal order_quantity = 0;
        public decimal order_price = 0;
        public decimal executed_quantity = 0;
        public decimal executed_price = 0;

        public String symbol = "";
        /// <summary>
        /// Each new order is stamped with the UTC time of its construction unless the caller sets
        /// place_time.
        /// </summary>
        public DateTime place_time = DateTime.UtcNow;
        public String sign = "";
        public String status = "";
        public String cancel_state = "";
    }

    public class MCPositionItem
    {
        public IWPositionItem iw_position;

        public MCPositionItem(IWPositionItem _pos)
        {
            this.iw_position = _pos;
        }

        /// <summary>
        /// Multiplies point value, the price difference from the average price, and quantity:
        /// point_value 50, price 101, average 100 and quantity 2 give 100, and a negative quantity
        /// flips the sign. The wrapped position must not be null.
        /// </summary>
        public decimal CalculatePL(decimal price, decimal point_value)
        {
            return point_value * (price - iw_position.average_price) * iw_position.quantity;
        }
    }
}
