/*
 * Wraps the trading center's account, position, order and log items as entities that copy each
 * field once in their constructor and keep the item itself in Object. Each entity's ID is the key
 * IDentifiable exposes for telling items apart. Raw values meant for code are hidden with
 * Browsable(false), and grids show a formatted text property such as OpenPLStr, ActionStr or
 * StateStr in their place.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using ATCenterProxy.interop;

namespace ZendeDor
{
    /// <summary>
    /// The trade manager's entities: read once from a trading center item, and shown by the
    /// grids through their public properties.
    /// </summary>
    public abstract class Entity : IDentifiable, INativeObject
    {
        /// <summary>
        /// Each subclass picks its own source for this key.
        /// </summary>
        [Browsable(false)]
        public abstract string ID { get; }

        /// <summary>
        /// The native item is handed out unchanged, and each constructor sets it before anything
        /// else.
        /// </summary>
        [Browsable(false)]
        public object Object { get; protected set; }

        protected static string Money(double value)
        {
            // "N2" in the current culture means two decimals with group separators: 1234.5 gives
            // "1,234.50" under an English culture, and the separators follow the user's settings.
            return value.ToString("N2", CultureInfo.CurrentCulture);
        }
    }

    public class Account : Entity
    {
        readonly string m_id;

        public Account(ITC_AccountItem item)
        {
            Object = item;
            // Joining profile and name means two accounts with the same name under different
            // profiles get different IDs: profile "P1" with account "A1" gives "P1|A1".
            m_id = item.Profile + "|" + item.Name;
            Profile = item.Profile;
            Name = item.Name;
            Currency = item.Currency;
            // The values are read only here, because the setters are private and only the
            // constructor sets them. An entity therefore does not follow later changes of its
            // item, and an updated item needs a new entity.
            Balance = item.Balance;
            Equity = item.Equity;
            OpenPL = item.OpenPL;
        }

        public override string ID { get { return m_id; } }
        public string Profile { get; private set; }
        public string Name { get; private set; }
        public string Currency { get; private set; }
        public double Balance { get; private set; }
        public double Equity { get; private set; }
        /// <summary>
        /// This is hidden because grids show the formatted OpenPLStr, while the raw number stays
        /// available to code.
        /// </summary>
        [Browsable(false)]
        public double OpenPL { get; private set; }
        public string OpenPLStr { get { return Money(OpenPL); } }
    }

    public class Position : Entity
    {
        readonly string m_id;

        public Position(ITC_PositionItem item)
        {
            Object = item;
            // The position keeps the item's own ID unchanged.
            m_id = item.ID;
            BrokerID = item.BrokerID;
            Profile = item.Profile;
            Account = item.Account;
            Symbol = item.Symbol;
            Quantity = item.Quantity;
            AvgPrice = item.AvgPrice;
            OpenPL = item.OpenPL;
        }

        public override string ID { get { return m_id; } }
        [Browsable(false)]
        public string BrokerID { get; private set; }
        public string Profile { get; private set; }
        public string Account { get; private set; }
        public string Symbol { get; private set; }
        public int Quantity { get; private set; }
        public double AvgPrice { get; private set; }
        [Browsable(false)]
        public double OpenPL { get; private set; }
        public string OpenPLStr { get { return Money(OpenPL); } }
    }

    public class Order : Entity
    {
        public Order(ITC_OrderItem item)
        {
            Object = item;
            MCBasedID = item.MCBasedID;
            BrokerBasedID = item.BrokerBasedID;
            Profile = item.Profile;
            Account = item.Account;
            Symbol = item.Symbol;
            Action = item.Action;
            Category = item.Category;
            Quantity = item.Quantity;
            Filled = item.Filled;
            LimitPrice = item.LimitPrice;
            StopPrice = item.StopPrice;
            AvgFillPrice = item.AvgFillPrice;
            State = item.State;
            Time = item.Time;
            StrategyID = item.StrategyID;
        }

        /// <summary>
        /// An order is keyed by its MCBasedID; the broker's ID is kept but hidden.
        /// </summary>
        public override string ID { get { return MCBasedID; } }
        public string MCBasedID { get; private set; }
        [Browsable(false)]
        public string BrokerBasedID { get; private set; }
        public DateTime Time { get; private set; }
        public string Profile { get; private set; }
        public string Account { get; private set; }
        public string Symbol { get; private set; }
        [Browsable(false)]
        public ETM_OrderAction Action { get; private set; }
        /// <summary>
        /// Any action other than Buy shows as "Sell".
        /// </summary>
        public string ActionStr { get { return Action == ETM_OrderAction.ETM_OA_Buy ? "Buy" : "Sell"; } }
        public string Category { get; private set; }
        public int Quantity { get; private set; }
        public int Filled { get; private set; }
        public double LimitPrice { get; private set; }
        public double StopPrice { get; private set; }
        public double AvgFillPrice { get; private set; }
        [Browsable(false)]
        public ETM_OrderState State { get; private set; }
        /// <summary>
        /// Strips the "ETM_OS_" prefix from the enum name, so ETM_OS_Filled shows as "Filled".
        /// </summary>
        public string StateStr { get { return State.ToString().Substring("ETM_OS_".Length); } }
        [Browsable(false)]
        public int StrategyID { get; private set; }
        /// <summary>The order is filled, cancelled or rejected: nothing will happen to it any more.</summary>
        [Browsable(false)]
        public bool IsDead { get { return State == ETM_OrderState.ETM_OS_Filled || State == ETM_OrderState.ETM_OS_Cancelled || State == ETM_OrderState.ETM_OS_Rejected; } }
    }

    public class Log : Entity
    {
        readonly string m_id;

        public Log(ITC_LogItem item)
        {
            Object = item;
            m_id = item.ID;
            Time = item.Time;
            Category = item.Category;
            Profile = item.Profile;
            Source = item.Source;
            Symbol = item.Symbol;
            Text = item.Text;
        }

        public override string ID { get { return m_id; } }
        public DateTime Time { get; private set; }
        [Browsable(false)]
        public ETM_MessageCategory Category { get; private set; }
        /// <summary>
        /// Drops a fixed-length prefix from the enum name, the same way StateStr does.
        /// </summary>
        public string CategoryStr { get { return Category.ToString().Substring("ETM_MessageCategoory_".Length); } }
        public string Profile { get; private set; }
        public string Source { get; private set; }
        public string Symbol { get; private set; }
        public string Text { get; private set; }
    }
}
