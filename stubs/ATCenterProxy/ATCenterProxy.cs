// Stand-in for the platform's trading center (the ATCenterProxy type library), which is not
// available here: the trading profiles, and the account, position, order and log lists with their
// filters and commands, with the members the trade manager uses. Its content is what the host
// learns from the trading plug-in it runs (TradingCenter below), and the commands and manual
// trading go back to that plug-in.
using System;
using System.Collections.Generic;
using System.Linq;
using ATPluginInterfaceInterop;

namespace ATCenterProxy.interop
{
    public enum ETM_DataSourceTypes { cmsAccounts, cmsOpenPositions, cmsOrderStrategy, cmsActivityLog }

    public enum ETM_ChangeTypeOfEvent
    {
        cteListCleared, cteItemChangedAdded, cteItemChangedOver, cteItemChangedDeleted, cteReloadStarted, cteReloadFinished,
        ctoeAdd, ctoeUpdate, ctoeDelete
    }

    public enum ETM_FilterOrdersStates { Filter_States_NONE = -1, ETM_FOS_All = 0, ETM_FOS_PendingN_Filled, ETM_FOS_Pending, ETM_FOS_Filled, ETM_FOS_CancelledN_Rejected }

    public enum ETM_MessageCategory { _MC_ALL = -1, ETM_MessageCategoory_Information = 0, ETM_MessageCategoory_Warning, ETM_MessageCategoory_Error }

    public enum ETM_OrderAction { ETM_OA_Buy, ETM_OA_Sell }

    public enum ETM_OrderState { ETM_OS_New, ETM_OS_Sending, ETM_OS_PreOrder, ETM_OS_Working, ETM_OS_PartFilled, ETM_OS_Filled, ETM_OS_Cancelled, ETM_OS_Rejected }

    public enum ETM_ConnectionChanged { ETM_CC_Disconnected, ETM_CC_Connecting, ETM_CC_Connected }

    public enum ETM_Commands { TradeQuoteCmdCancelOrder, TradeQuoteCmdCancelAllOrders, TradeQuoteCmdCancelAllOrdersForCurSymbol, TradeQuoteCmdFlattenAll, TradeQuoteCmdClosePos }

    public delegate void ITC_ItemsChangedHandler(ETM_ChangeTypeOfEvent kind, object[] items);

    public interface ITC_ItemsChanged_Event
    {
        event ITC_ItemsChangedHandler OnItemChanged;
    }

    #region items
    public interface ITC_AccountItem
    {
        string Profile { get; }
        string Name { get; }
        string Currency { get; }
        double Balance { get; }
        double Equity { get; }
        double OpenPL { get; }
    }

    public interface ITC_PositionItem
    {
        string ID { get; }
        string BrokerID { get; }
        string Profile { get; }
        string Account { get; }
        string Symbol { get; }
        int Quantity { get; }
        double AvgPrice { get; }
        double OpenPL { get; }
    }

    public interface ITC_OrderItem
    {
        string MCBasedID { get; }
        string BrokerBasedID { get; }
        string Profile { get; }
        string Account { get; }
        string Symbol { get; }
        ETM_OrderAction Action { get; }
        string Category { get; }
        int Quantity { get; }
        int Filled { get; }
        double LimitPrice { get; }
        double StopPrice { get; }
        double AvgFillPrice { get; }
        ETM_OrderState State { get; }
        DateTime Time { get; }
        int StrategyID { get; }
    }

    public interface ITC_LogItem
    {
        string ID { get; }
        DateTime Time { get; }
        ETM_MessageCategory Category { get; }
        string Source { get; }
        string Profile { get; }
        string Symbol { get; }
        string Text { get; }
    }

    /// <summary>An account, position, order or log entry as the host sets it.</summary>
    public class TradeItem : ITC_AccountItem, ITC_PositionItem, ITC_OrderItem, ITC_LogItem
    {
        public string ID { get; set; }
        public string BrokerID { get; set; }
        public string Profile { get; set; }
        public string Name { get; set; }
        public string Account { get; set; }
        public string Symbol { get; set; }
        public string Currency { get; set; }
        public double Balance { get; set; }
        public double Equity { get; set; }
        public double OpenPL { get; set; }
        public int Quantity { get; set; }
        public double AvgPrice { get; set; }
        public string MCBasedID { get { return ID; } }
        public string BrokerBasedID { get { return BrokerID; } }
        public ETM_OrderAction Action { get; set; }
        public string Category { get; set; }
        public int Filled { get; set; }
        public double LimitPrice { get; set; }
        public double StopPrice { get; set; }
        public double AvgFillPrice { get; set; }
        public ETM_OrderState State { get; set; }
        public DateTime Time { get; set; }
        public int StrategyID { get; set; }
        ETM_MessageCategory ITC_LogItem.Category { get { return Message; } }
        public ETM_MessageCategory Message { get; set; }
        public string Source { get; set; }
        public string Text { get; set; }
        /// <summary>An order's ID in its plug-in; its MCBasedID is the trading center's own.</summary>
        internal int? PluginID;

        internal TradeItem Copy() { return (TradeItem)MemberwiseClone(); }
    }
    #endregion

    #region filters
    /// <summary>A filter on one field of a list: its values are those the list's items have.</summary>
    public interface ITC_ListLikeFilter : ITC_ItemsChanged_Event
    {
        bool CurrentIsDefault { get; }
        object Current { get; set; }
        void SetCurrentAsDefault();
        void ResetEmptyFilter2Default(bool reset);
    }

    /// <summary>A time range filter; by default it lets any time through.</summary>
    public interface ITC_DateTimeFilter
    {
        bool CurrentIsDefault { get; }
        DateTime From { get; set; }
        DateTime To { get; set; }
        void SetCurrentAsDefault();
    }

    class ListFilter : ITC_ListLikeFilter
    {
        readonly Func<TradeItem, object[]> m_values;
        readonly List<object> m_known = new List<object>();
        object m_current;
        bool m_reset_empty;

        public ListFilter(Func<TradeItem, object[]> values, object current) { m_values = values; m_current = current; }

        public event ITC_ItemsChangedHandler OnItemChanged;
        public bool CurrentIsDefault { get { return m_current == null; } }
        public object Current { get { return m_current; } set { m_current = value; } }
        public void SetCurrentAsDefault() { m_current = null; }
        public void ResetEmptyFilter2Default(bool reset) { m_reset_empty = reset; }

        public bool Passes(TradeItem item)
        {
            return m_current == null || m_values(item).Any(v => Equals(v, m_current));
        }

        /// <summary>Learns the values of the items, and forgets the current one if none has it any more.</summary>
        public void Learn(IEnumerable<TradeItem> items)
        {
            var values = items.SelectMany(m_values).Distinct().ToList();
            var added = values.Where(v => !m_known.Contains(v)).ToArray();
            m_known.AddRange(added);
            if (added.Length > 0 && OnItemChanged != null)
                OnItemChanged(ETM_ChangeTypeOfEvent.cteItemChangedAdded, added);
            if (m_reset_empty && m_current != null && !values.Contains(m_current))
                m_current = null;
        }
    }

    class DateTimeFilter : ITC_DateTimeFilter
    {
        public bool CurrentIsDefault { get { return From == DateTime.MinValue && To == DateTime.MaxValue; } }
        public DateTime From { get; set; } = DateTime.MinValue;
        public DateTime To { get; set; } = DateTime.MaxValue;
        public void SetCurrentAsDefault() { From = DateTime.MinValue; To = DateTime.MaxValue; }
    }
    #endregion

    #region lists
    public interface ITC_AccountList : ITC_ItemsChanged_Event
    {
        int Count { get; }
        object this[int index] { get; }
    }

    public interface ITC_OpenPositionList : ITC_AccountList { }

    public interface ITC_OrderList : ITC_AccountList { }

    public interface ITC_LogList : ITC_AccountList { }

    public interface ITC_PositionListFilter
    {
        ITC_ListLikeFilter BrokerFilter { get; }
        ITC_ListLikeFilter AccountFilter { get; }
        ITC_ListLikeFilter SymbolFilter { get; }
        bool UseMapping { get; set; }
        void Apply();
        void ApplySync();
    }

    /// <summary>
    /// The items of one kind that pass the list's filters, kept in step with the trading center.
    /// </summary>
    public class TradeList : ITC_OpenPositionList, ITC_OrderList, ITC_LogList, ITC_PositionListFilter
    {
        readonly TradingCenter.Kind m_kind;
        readonly CATCenterProxyObjClass m_owner;
        readonly List<ListFilter> m_filters = new List<ListFilter>();
        internal readonly DateTimeFilter m_time = new DateTimeFilter();
        TradeItem[] m_shown = new TradeItem[0];
        bool m_active;

        internal TradeList(CATCenterProxyObjClass owner, TradingCenter.Kind kind)
        {
            m_owner = owner;
            m_kind = kind;
        }

        protected ITC_ListLikeFilter Filter(Func<TradeItem, object[]> values, object current = null)
        {
            var filter = new ListFilter(values, current);
            m_filters.Add(filter);
            return filter;
        }

        public event ITC_ItemsChangedHandler OnItemChanged;
        public int Count { get { return m_shown.Length; } }
        public object this[int index] { get { return m_shown[index]; } }
        bool m_use_mapping = true;

        /// <summary>Whether readers key the items by the platform's IDs or the broker's: a change tells the list again.</summary>
        public bool UseMapping { get { return m_use_mapping; } set { if (m_use_mapping != value) { m_use_mapping = value; Apply(); } } }

        public ITC_ListLikeFilter BrokerFilter { get { return ProfileFilter; } }
        public ITC_ListLikeFilter ProfileFilter { get; private set; }
        public ITC_ListLikeFilter AccountFilter { get; private set; }
        public ITC_ListLikeFilter SymbolFilter { get; private set; }

        internal void InitCommonFilters()
        {
            ProfileFilter = Filter(i => new object[] { i.Profile });
            AccountFilter = Filter(i => new object[] { i.Account });
            SymbolFilter = Filter(i => new object[] { i.Symbol });
        }

        bool Passes(TradeItem item)
        {
            return m_filters.All(f => f.Passes(item)) && (m_time.CurrentIsDefault || (item.Time >= m_time.From && item.Time <= m_time.To));
        }

        internal void Activate()
        {
            m_active = true;
            Refresh();
        }

        /// <summary>Tells the changes of the trading center's items to this list's readers.</summary>
        internal void Refresh()
        {
            if (!m_active) return;
            var all = TradingCenter.Items(m_kind);
            foreach (var filter in m_filters) filter.Learn(all);
            var shown = all.Where(Passes).ToArray();
            var old = m_shown.ToDictionary(i => i.ID);
            var added = shown.Where(i => !old.ContainsKey(i.ID)).ToArray();
            var changed = shown.Where(i => old.ContainsKey(i.ID) && !SameAs(old[i.ID], i)).ToArray();
            var deleted = m_shown.Where(i => !shown.Any(s => s.ID == i.ID)).ToArray();
            m_shown = shown;
            if (added.Length > 0) Raise(ETM_ChangeTypeOfEvent.cteItemChangedAdded, added);
            if (changed.Length > 0) Raise(ETM_ChangeTypeOfEvent.cteItemChangedOver, changed);
            if (deleted.Length > 0) Raise(ETM_ChangeTypeOfEvent.cteItemChangedDeleted, deleted);
        }

        static bool SameAs(TradeItem a, TradeItem b)
        {
            return a.GetType().GetProperties().All(p => Equals(p.GetValue(a), p.GetValue(b)));
        }

        void Raise(ETM_ChangeTypeOfEvent kind, object[] items)
        {
            m_owner.Post(() => { if (OnItemChanged != null) OnItemChanged(kind, items); });
        }

        /// <summary>Shows again what passes the filters now, as a reload.</summary>
        public void Apply()
        {
            m_owner.Post(() =>
            {
                if (OnItemChanged == null) return;
                OnItemChanged(ETM_ChangeTypeOfEvent.cteReloadStarted, new object[0]);
                OnItemChanged(ETM_ChangeTypeOfEvent.cteListCleared, new object[0]);
                m_shown = TradingCenter.Items(m_kind).Where(Passes).ToArray();
                if (m_shown.Length > 0) OnItemChanged(ETM_ChangeTypeOfEvent.cteItemChangedAdded, m_shown.Cast<object>().ToArray());
                OnItemChanged(ETM_ChangeTypeOfEvent.cteReloadFinished, new object[0]);
            });
            m_owner.Tell();
        }

        public void ApplySync()
        {
            Apply();
        }
    }

    public class COrdersCollClass : TradeList
    {
        internal COrdersCollClass(CATCenterProxyObjClass owner) : base(owner, TradingCenter.Kind.Order)
        {
            InitCommonFilters();
            OrdersStateFilter = Filter(i => States(i.State).Cast<object>().ToArray(), ETM_FilterOrdersStates.ETM_FOS_All);
            StrategyIDFilter = Filter(i => new object[] { i.StrategyID });
        }

        static IEnumerable<ETM_FilterOrdersStates> States(ETM_OrderState state)
        {
            yield return ETM_FilterOrdersStates.ETM_FOS_All;
            if (state == ETM_OrderState.ETM_OS_Filled) { yield return ETM_FilterOrdersStates.ETM_FOS_Filled; yield return ETM_FilterOrdersStates.ETM_FOS_PendingN_Filled; }
            else if (state == ETM_OrderState.ETM_OS_Cancelled || state == ETM_OrderState.ETM_OS_Rejected) yield return ETM_FilterOrdersStates.ETM_FOS_CancelledN_Rejected;
            else { yield return ETM_FilterOrdersStates.ETM_FOS_Pending; yield return ETM_FilterOrdersStates.ETM_FOS_PendingN_Filled; }
        }

        public ITC_ListLikeFilter OrdersStateFilter { get; private set; }
        public ITC_ListLikeFilter StrategyIDFilter { get; private set; }
        public ITC_DateTimeFilter TimeFilter { get { return m_time; } }
    }

    public class CLogsCollClass : TradeList
    {
        internal CLogsCollClass(CATCenterProxyObjClass owner) : base(owner, TradingCenter.Kind.Log)
        {
            InitCommonFilters();
            SourceFilter = Filter(i => new object[] { i.Source });
            CategoryFilter = Filter(i => new object[] { i.Message });
        }

        public ITC_ListLikeFilter SourceFilter { get; private set; }
        public ITC_ListLikeFilter CategoryFilter { get; private set; }
        public ITC_DateTimeFilter TimeFilter { get { return m_time; } }
    }
    #endregion

    #region commands
    public abstract class CmdBase
    {
        public abstract bool Enabled { get; }
        public abstract void Execute();
    }

    public interface ITC_CommandsFactory
    {
        CmdBase CreateCommand(ETM_Commands id, object item);
    }

    public interface ITC_TradeManagement
    {
        ITC_CommandsFactory CommandsFactory { get; }
    }

    class Command : CmdBase
    {
        readonly Func<bool> m_enabled;
        readonly Action m_execute;
        public Command(Func<bool> enabled, Action execute) { m_enabled = enabled; m_execute = execute; }
        public override bool Enabled { get { return m_enabled(); } }
        public override void Execute() { m_execute(); }
    }

    class TradeManagement : ITC_CommandsFactory, ITC_TradeManagement
    {
        public ITC_CommandsFactory CommandsFactory { get { return this; } }

        static bool Working(TradeItem o) { return o.State != ETM_OrderState.ETM_OS_Filled && o.State != ETM_OrderState.ETM_OS_Cancelled && o.State != ETM_OrderState.ETM_OS_Rejected; }

        public CmdBase CreateCommand(ETM_Commands id, object target)
        {
            var item = (TradeItem)target;
            var profile = TradingCenter.Profile(item.Profile);
            var orders = TradingCenter.Items(TradingCenter.Kind.Order).Where(o => o.Profile == item.Profile && Working(o)).ToList();
            var positions = TradingCenter.Items(TradingCenter.Kind.Position).Where(p => p.Profile == item.Profile && p.Quantity != 0).ToList();
            Action<TradeItem> close = p => profile.ManualTrading.Broker.PlaceOrder(p.Symbol, p.Account, new MTPA_SOrder3
            {
                Action = p.Quantity > 0 ? MTPA_OrdrActn.eMTPA_OA_Sell : MTPA_OrdrActn.eMTPA_OA_Buy, Category = MTPA_OrdrCtgry.eMTPA_OC_Market,
                Type = MTPA_OrdrType.eMTPA_OT_Entry, Quantity = Math.Abs(p.Quantity), TIFType = MTPA_OrdrTimeInForce.eMTPA_TIF_DAY
            });
            Action<TradeItem> cancel = o => profile.ManualTrading.Broker.CancelOrder(o.PluginID.Value);
            switch (id)
            {
                case ETM_Commands.TradeQuoteCmdCancelOrder:
                    return new Command(() => Working(item), () => cancel(item));
                case ETM_Commands.TradeQuoteCmdCancelAllOrders:
                    return new Command(() => orders.Count > 0, () => orders.ForEach(cancel));
                case ETM_Commands.TradeQuoteCmdCancelAllOrdersForCurSymbol:
                    return new Command(() => orders.Any(o => o.Symbol == item.Symbol), () => orders.Where(o => o.Symbol == item.Symbol).ToList().ForEach(cancel));
                case ETM_Commands.TradeQuoteCmdClosePos:
                    return new Command(() => item.Quantity != 0, () => close(item));
                default:
                    return new Command(() => orders.Count > 0 || positions.Count > 0, () => { orders.ForEach(cancel); positions.ForEach(close); });
            }
        }
    }
    #endregion

    #region profiles
    /// <summary>What a trading profile's manual trading does through its plug-in.</summary>
    public interface ITC_ProfileBroker
    {
        int PlaceOrder(string symbol, string account, MTPA_SOrder3 order);
        void ModifyOrder(int id, MTPA_SOrder3 order, MTPA_ModifiableOrderFields fields);
        void CancelOrder(int id);
    }

    public class CManualTrading
    {
        internal ITC_ProfileBroker Broker;
        internal CProfile Profile;
        string m_symbol = "", m_data_feed = "";

        public void GetCurrentSymbolEx(out string symbol, out string data_feed) { symbol = m_symbol; data_feed = m_data_feed; }
        public void PutCurrentSymbolExSync(string symbol, string data_feed) { m_symbol = symbol; m_data_feed = data_feed; }
        public string CurrentAccount { get; private set; }
        public string CurrentAccountSync { set { CurrentAccount = value; } }
        public string[] Accounts { get { return TradingCenter.Items(TradingCenter.Kind.Account).Where(a => a.Profile == Profile.Name).Select(a => a.Name).ToArray(); } }
        public int PlaceOrder3(MTPA_SOrder3 order) { return Broker.PlaceOrder(m_symbol, CurrentAccount, order); }
        public void ModifyOrder(int id, MTPA_SOrder3 order, MTPA_ModifiableOrderFields fields) { Broker.ModifyOrder(id, order, fields); }
        public void CancelOrder(int id) { Broker.CancelOrder(id); }

        /// <summary>Places the orders; when one of them fills, the trading center cancels the others.</summary>
        public int[] PlaceOCOGroupOrders(MTPA_OCOGroupType type, MTPA_SOrder3[] orders)
        {
            var ids = orders.Select(PlaceOrder3).ToArray();
            TradingCenter.Group(Profile.Name, ids);
            return ids;
        }
    }

    public delegate void CProfileRealTimeHandler(double bid, double ask);
    public delegate void CProfileConnectionHandler(ETM_ConnectionChanged state);

    public class CProfile
    {
        public string ID { get; internal set; }
        public string Name { get; internal set; }
        public string PluginName { get; internal set; }
        /// <summary>Tells this profile from an earlier one of the same name, whose plug-in gave the same order IDs.</summary>
        internal int Serial;
        public ETM_ConnectionChanged ConnectionState { get; internal set; }
        public MTPA_ModifiableOrderFields ModifiableOrderFields { get; internal set; }
        public CManualTrading ManualTrading { get; internal set; }
        public event CProfileRealTimeHandler OnRealTime;
        public event CProfileConnectionHandler OnConnectionChanged;

        internal void RealTime(double bid, double ask) { if (OnRealTime != null) OnRealTime(bid, ask); }
        internal void Connection(ETM_ConnectionChanged state) { ConnectionState = state; if (OnConnectionChanged != null) OnConnectionChanged(state); }
    }

    public class CProfileS : ITC_ItemsChanged_Event
    {
        public event ITC_ItemsChangedHandler OnItemChanged;
        public object Profiles { get { return TradingCenter.Profiles.Cast<object>().ToArray(); } }
        internal void Changed(ETM_ChangeTypeOfEvent kind, CProfile profile) { if (OnItemChanged != null) OnItemChanged(kind, new object[] { profile }); }
    }
    #endregion

    public interface ITC_TradeInfo
    {
        ITC_AccountList Accounts { get; }
        ITC_OpenPositionList OpenPositions { get; }
        ITC_OrderList StrategyOrders { get; }
        ITC_LogList Log { get; }
        void ActivateExSync(ETM_DataSourceTypes type);
    }

    public interface ITradingCenter
    {
        ITC_TradeInfo TradeInfo { get; }
        ITC_TradeManagement TradeManagement { get; }
    }

    public interface CATCenterProxyObj : ITradingCenter
    {
        bool ExplicitProcessEvents { get; set; }
        bool Master { get; set; }
        CProfileS Profiles { get; }
        void ProcessEvents(uint max_milliseconds);
    }

    /// <summary>
    /// One connection to the trading center. With ExplicitProcessEvents its lists' changes wait
    /// for ProcessEvents; otherwise they are told at once.
    /// </summary>
    public class CATCenterProxyObjClass : CATCenterProxyObj, ITC_TradeInfo
    {
        readonly Queue<Action> m_events = new Queue<Action>();
        /// <summary>The window thread it was made on, where its changes are told when they are not waited for.</summary>
        readonly System.Threading.SynchronizationContext m_context = System.Threading.SynchronizationContext.Current as System.Windows.Forms.WindowsFormsSynchronizationContext;
        readonly TradeList m_accounts, m_positions;
        readonly COrdersCollClass m_orders;
        readonly CLogsCollClass m_logs;

        public CATCenterProxyObjClass()
        {
            m_accounts = new TradeList(this, TradingCenter.Kind.Account);
            m_positions = new TradeList(this, TradingCenter.Kind.Position);
            m_positions.InitCommonFilters();
            m_orders = new COrdersCollClass(this);
            m_logs = new CLogsCollClass(this);
            TradingCenter.Changed += OnChanged;
        }

        public bool ExplicitProcessEvents { get; set; }
        public bool Master { get; set; }
        public CProfileS Profiles { get; } = new CProfileS();
        public ITC_TradeInfo TradeInfo { get { return this; } }
        public ITC_TradeManagement TradeManagement { get; } = new TradeManagement();
        public ITC_AccountList Accounts { get { return m_accounts; } }
        public ITC_OpenPositionList OpenPositions { get { return m_positions; } }
        public ITC_OrderList StrategyOrders { get { return m_orders; } }
        public ITC_LogList Log { get { return m_logs; } }

        public void ActivateExSync(ETM_DataSourceTypes type)
        {
            (type == ETM_DataSourceTypes.cmsAccounts ? m_accounts : type == ETM_DataSourceTypes.cmsOpenPositions ? m_positions
                : type == ETM_DataSourceTypes.cmsOrderStrategy ? (TradeList)m_orders : m_logs).Activate();
            if (!ExplicitProcessEvents) ProcessEvents(0);
        }

        internal void Tell()
        {
            if (ExplicitProcessEvents) return;
            if (m_context != null) m_context.Post(_ => ProcessEvents(0), null);
            else ProcessEvents(0);
        }

        void OnChanged(TradingCenter.Kind kind, CProfile profile, ETM_ChangeTypeOfEvent change)
        {
            if (profile != null)
                Post(() => Profiles.Changed(change, profile));
            else
                (kind == TradingCenter.Kind.Account ? m_accounts : kind == TradingCenter.Kind.Position ? m_positions
                    : kind == TradingCenter.Kind.Order ? (TradeList)m_orders : m_logs).Refresh();
            Tell();
        }

        internal void Post(Action change)
        {
            lock (m_events) m_events.Enqueue(change);
        }

        /// <summary>Tells the waiting changes, for at most the given time.</summary>
        public void ProcessEvents(uint max_milliseconds)
        {
            var end = DateTime.UtcNow.AddMilliseconds(max_milliseconds);
            while (true)
            {
                Action change;
                lock (m_events)
                {
                    if (m_events.Count == 0) return;
                    change = m_events.Dequeue();
                }
                change();
                if (max_milliseconds > 0 && DateTime.UtcNow > end) return;
            }
        }
    }

    /// <summary>
    /// The trading center's content, shared by all its connections: the host feeds it what its
    /// trading plug-ins report.
    /// </summary>
    public static class TradingCenter
    {
        public enum Kind { Account, Position, Order, Log }

        internal delegate void ChangedHandler(Kind kind, CProfile profile, ETM_ChangeTypeOfEvent change);
        internal static event ChangedHandler Changed;

        static readonly object s_lock = new object();
        static readonly List<CProfile> s_profiles = new List<CProfile>();
        static readonly Dictionary<Kind, Dictionary<string, TradeItem>> s_items = Enum.GetValues(typeof(Kind)).Cast<Kind>().ToDictionary(k => k, k => new Dictionary<string, TradeItem>());
        static readonly List<Tuple<string, int[]>> s_oco = new List<Tuple<string, int[]>>();
        static int s_next_log, s_next_order, s_next_profile;

        internal static IEnumerable<CProfile> Profiles { get { lock (s_lock) return s_profiles.ToList(); } }
        internal static CProfile Profile(string name) { lock (s_lock) return s_profiles.First(p => p.Name == name); }
        internal static TradeItem[] Items(Kind kind) { lock (s_lock) return s_items[kind].Values.Select(i => i.Copy()).ToArray(); }
        internal static void Group(string profile, int[] ids) { lock (s_lock) s_oco.Add(Tuple.Create(profile, ids)); }

        static void Tell(Kind kind) { var changed = Changed; if (changed != null) changed(kind, null, ETM_ChangeTypeOfEvent.cteItemChangedOver); }

        static TradeItem Get(Kind kind, string id)
        {
            TradeItem item;
            if (!s_items[kind].TryGetValue(id, out item)) s_items[kind][id] = item = new TradeItem { ID = id, Time = DateTime.Now };
            return item;
        }

        /// <summary>Adds a trading profile under the name, numbered when the name is taken; gives the name it got.</summary>
        public static string AddProfile(string name, string plugin, MTPA_ModifiableOrderFields modifiable, ITC_ProfileBroker broker)
        {
            var profile = new CProfile { PluginName = plugin, ModifiableOrderFields = modifiable, Serial = ++s_next_profile };
            profile.ManualTrading = new CManualTrading { Broker = broker, Profile = profile };
            lock (s_lock)
            {
                profile.ID = profile.Name = name;
                for (int n = 2; s_profiles.Any(p => p.Name == profile.Name); ++n)
                    profile.ID = profile.Name = name + " " + n;
                s_profiles.Add(profile);
            }
            var changed = Changed;
            if (changed != null) changed(Kind.Account, profile, ETM_ChangeTypeOfEvent.ctoeAdd);
            return profile.Name;
        }

        public static void RemoveProfile(string name)
        {
            CProfile profile;
            lock (s_lock)
            {
                profile = s_profiles.First(p => p.Name == name);
                s_profiles.Remove(profile);
            }
            var changed = Changed;
            if (changed != null) changed(Kind.Account, profile, ETM_ChangeTypeOfEvent.ctoeDelete);
        }

        public static void Connection(string profile, ETM_ConnectionChanged state) { Profile(profile).Connection(state); }

        public static void RealTime(string profile, string symbol, double bid, double ask)
        {
            string current, feed;
            var p = Profile(profile);
            p.ManualTrading.GetCurrentSymbolEx(out current, out feed);
            if (current == symbol) p.RealTime(bid, ask);
        }

        public static void Account(string profile, string name, Action<TradeItem> set) { Update(Kind.Account, profile + "|" + name, i => { i.Profile = profile; i.Name = i.Account = name; set(i); }); }

        public static void Position(string profile, string account, string symbol, Action<TradeItem> set)
        {
            Update(Kind.Position, profile + "|" + account + "|" + symbol, i => { i.Profile = profile; i.Account = account; i.Symbol = symbol; i.BrokerID = account + "|" + symbol; set(i); });
        }

        public static void Order(string profile, int id, string broker_id, Action<TradeItem> set)
        {
            var key = Profile(profile).Serial + "|" + id;
            Update(Kind.Order, key, i =>
            {
                if (i.PluginID == null) { i.PluginID = id; i.ID = (++s_next_order).ToString(); }
                i.Profile = profile; i.BrokerID = broker_id; set(i);
            });
            Tuple<string, int[]> group;
            lock (s_lock) group = s_oco.FirstOrDefault(g => g.Item1 == profile && g.Item2.Contains(id));
            if (group != null && s_items[Kind.Order][key].State == ETM_OrderState.ETM_OS_Filled)
            {
                lock (s_lock) s_oco.Remove(group);
                foreach (var other in group.Item2.Where(o => o != id)) Profile(profile).ManualTrading.CancelOrder(other);
            }
        }

        public static void Log(string profile, ETM_MessageCategory category, string source, string symbol, string text)
        {
            Update(Kind.Log, (++s_next_log).ToString(), i => { i.Profile = profile; i.Message = category; i.Source = source; i.Symbol = symbol; i.Text = text; });
        }

        static void Update(Kind kind, string id, Action<TradeItem> set)
        {
            lock (s_lock) set(Get(kind, id));
            Tell(kind);
        }
    }
}
