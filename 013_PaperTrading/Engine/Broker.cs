/*
 * Simulates a broker for a plug-in. It keeps accounts, orders and positions per data ID and saves
 * them to one file per ID. Connect attaches to a named real-time feed from Factory.DataFeeds, and
 * each bid, ask or trade tick updates a per-symbol quote. The tick is relayed to the broker
 * symbols the plug-in subscribed, and Evaluate then fills eligible orders and revalues positions
 * and accounts. A new order becomes fillable only after a timer fires following a random
 * communication delay. All state is guarded by one lock shared with the collections, and change
 * events are raised after the lock is released.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using ATPluginInterfaceInterop;
using PaperTrading.Plugin;

namespace PaperTrading.Engine
{
    /// <summary>
    /// Simulated broker: keeps accounts, orders and positions per data ID in a file, fills orders
    /// against the quotes of the plug-in's data feed after a delay within the execution settings,
    /// and relays those quotes to the plug-in.
    /// </summary>
    class Broker : IBroker, ISymbolsProviderProxy
    {
        /// <summary>
        /// Holds the latest bid, ask and last trade per feed symbol. A field stays 0 until the feed
        /// sends that side, and FillPrice and Evaluate treat 0 as unknown.
        /// </summary>
        class Quote
        {
            public double Bid, Ask, Last;
        }

        /// <summary>
        /// The broker and its three collections share this one lock, so broker state and collection
        /// contents change together.
        /// </summary>
        readonly object m_lock = new object();
        readonly IDataFeedProvider m_provider;
        readonly Accounts m_accounts;
        readonly Orders m_orders;
        readonly Positions m_positions;
        readonly Random m_random = new Random();
        /// <summary>
        /// Keyed by feed symbol name and written only by the feed callbacks.
        /// </summary>
        readonly Dictionary<string, Quote> m_quotes = new Dictionary<string, Quote>();
        /// <summary>Broker symbol names the plug-in subscribed, by feed symbol name.</summary>
        readonly Dictionary<string, HashSet<string>> m_rt_symbols = new Dictionary<string, HashSet<string>>();
        /// <summary>Orders whose communication delay has passed, and stop-limit orders whose stop was hit.</summary>
        readonly HashSet<int> m_active = new HashSet<int>();
        readonly HashSet<int> m_triggered = new HashSet<int>();
        /// <summary>
        /// Holds the activation timers that have not fired yet, so Dispose can stop them.
        /// </summary>
        readonly List<Timer> m_timers = new List<Timer>();
        ExecutionSettings m_settings;
        ISymbolsProviderProxy m_feed;
        string m_data_id;
        /// <summary>
        /// Counts Connect calls not yet matched by Disconnect; the feed is detached when the count
        /// drops to 0.
        /// </summary>
        int m_connections;
        /// <summary>
        /// Load resets this to one more than the highest stored order ID.
        /// </summary>
        int m_next_id = 1;

        public Broker(IDataFeedProvider Provider)
        {
            m_provider = Provider;
            m_accounts = new Accounts(m_lock);
            m_orders = new Orders(m_lock);
            m_positions = new Positions(m_lock);
            // Starts with the default account and a null data ID, so Save writes nothing until
            // Connect names an ID.
            Load(null);
        }

        public IAccounts Accounts { get { return m_accounts; } }
        public IPositions Positions { get { return m_positions; } }
        public IOrders Orders { get { return m_orders; } }
        public ISymbolsProviderProxy SymbolDataProvider { get { return this; } }
        /// <summary>
        /// The snapshot holds the arrays that the collections' Items return under the lock.
        /// </summary>
        public IPersistentData PersistentData { get { lock (m_lock) return Snapshot(); } }

        public event RTTick OnTrade;
        public event RTTick OnAsk;
        public event RTTick OnBid;

        #region storage
        static string FileOf(string dataID)
        {
            // For example, data ID "X" maps to X.dat in a PaperTrading folder under the user's
            // application data folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PaperTrading", dataID + ".dat");
        }

        Storage Snapshot()
        {
            return new Storage { Accounts = m_accounts.Items, Positions = m_positions.Items, Orders = m_orders.Items, Settings = m_settings };
        }

        /// <summary>
        /// Replaces all state with the file for the data ID, or with one default account and a 100
        /// to 300 ms delay when the ID is null or has no file. Missing arrays load as empty. Every
        /// stored order is marked active at once, so reloaded orders skip the communication delay.
        /// </summary>
        void Load(string dataID)
        {
            Storage data = null;
            if (dataID != null && File.Exists(FileOf(dataID)))
            {
                using (var file = File.OpenRead(FileOf(dataID)))
                    data = (Storage)new BinaryFormatter().Deserialize(file);
            }
            if (data == null)
            {
                data = new Storage
                {
                    Accounts = new[] { new Account { Name = "SIM 001", Balance = Utils.DEFAULT_BALANCE_VALUE, Equity = Utils.DEFAULT_BALANCE_VALUE, Currency = "USD" } },
                    Settings = new ExecutionSettings { MinCommunicationDelay = 100, MaxCommunicationDelay = 300 }
                };
            }
            m_data_id = dataID;
            m_accounts.RemoveAll();
            m_orders.RemoveAll();
            m_positions.RemoveAll();
            m_accounts.Set(data.Accounts ?? new Account[0]);
            m_orders.Set(data.Orders ?? new Order[0]);
            m_positions.Set(data.Positions ?? new Position[0]);
            m_settings = data.Settings ?? new ExecutionSettings();
            // For example, stored IDs 3 and 7 give 8, and no orders give 0 + 1 = 1.
            m_next_id = m_orders.Items.Select(o => o.OrderID).DefaultIfEmpty(0).Max() + 1;
            m_active.Clear();
            foreach (var order in m_orders.Items) m_active.Add(order.OrderID);
        }

        void Save()
        {
            // Without a data ID nothing is written, so the default state is never stored.
            if (m_data_id == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(FileOf(m_data_id)));
            using (var file = File.Create(FileOf(m_data_id)))
                new BinaryFormatter().Serialize(file, Snapshot());
        }
        #endregion

        #region connection
        public void Connect(string dataID)
        {
            Connect(dataID, false);
        }

        public void Connect(string dataID, bool bNative)
        {
            lock (m_lock)
            {
                // Switching to another data ID saves the current file first and then loads the new
                // one; connecting again with the same ID keeps the state in memory.
                if (m_data_id != dataID)
                {
                    Save();
                    Load(dataID);
                }
                ++m_connections;
                // Native connections and repeat connections are only counted. The feed is attached
                // by the first non-native Connect that finds the provider's feed registered in
                // Factory.DataFeeds.
                if (bNative || m_feed != null)
                    return;
                ISymbolsProviderProxy feed;
                if (!Factory.DataFeeds.TryGetValue(m_provider.DataFeed ?? "", out feed))
                    return;
                m_feed = feed;
                m_feed.OnBid += Feed_OnBid;
                m_feed.OnAsk += Feed_OnAsk;
                m_feed.OnTrade += Feed_OnTrade;
                // Subscribes each name the broker still needs, once each: names the plug-in
                // subscribed, names with working orders and names with non-flat positions.
                foreach (var name in m_rt_symbols.Keys.Concat(m_orders.Items.Where(o => !o.IsFinalState).Select(o => o.Symbol.Info.SymbolName))
                    .Concat(m_positions.Items.Where(p => !p.IsFlat).Select(p => p.Symbol.Info.SymbolName)).Distinct())
                    m_feed.Subscribe(name);
            }
        }

        public void Disconnect()
        {
            lock (m_lock)
            {
                Save();
                // Save runs on every call. A count above 1 only decrements. A count of 1, or one
                // already at 0, goes on to detach the feed if one is attached.
                if (m_connections > 0 && --m_connections > 0 || m_feed == null)
                    return;
                m_feed.OnBid -= Feed_OnBid;
                m_feed.OnAsk -= Feed_OnAsk;
                m_feed.OnTrade -= Feed_OnTrade;
                m_feed = null;
            }
        }

        public void Dispose()
        {
            lock (m_lock)
            {
                // Forcing the count to 1 makes Disconnect detach the feed whatever the number of
                // outstanding connections.
                m_connections = 1;
                Disconnect();
                m_timers.ForEach(t => t.Dispose());
                m_timers.Clear();
            }
        }
        #endregion

        #region settings
        public string AccountInfo
        {
            // Returns the name, currency and balance of every account as serializer text.
            get
            {
                lock (m_lock)
                    return AccountsInfoSerializer.Serialize(m_accounts.Items.Select(a => new AccountInfo { Name = a.Name, Currency = a.Currency, Balance = a.Balance }).ToArray());
            }
            set
            {
                // Calls Clear with each account name missing from the text, then updates or adds
                // the listed accounts, recomputing equity from the new balance and the current
                // open P/L.
                Account[] changed;
                lock (m_lock)
                {
                    var infos = AccountsInfoSerializer.Deserialize(value) ?? new AccountInfo[0];
                    // On Accounts, Clear compares the name with each account's own ID through the
                    // base AccountOf, so orders and positions of that account stay.
                    foreach (var gone in m_accounts.Items.Where(a => !infos.Any(i => i.Name == a.Name)))
                        m_accounts.Clear(gone.Name);
                    foreach (var info in infos)
                    {
                        var acc = m_accounts.Get(info.Name) ?? new Account { Name = info.Name };
                        acc.Balance = info.Balance;
                        acc.Currency = info.Currency;
                        acc.Equity = acc.Balance + acc.OpenPL;
                        m_accounts.Set(acc);
                    }
                    changed = m_accounts.Items;
                    Save();
                }
                // Every account is raised, including unchanged ones, after the lock is released.
                m_accounts.Raise(changed);
            }
        }

        public string ExecutionSettings
        {
            get { lock (m_lock) return ExecutionSettingsSerializer.Serialize(m_settings); }
            set
            {
                lock (m_lock)
                {
                    // A null result from the serializer resets the settings to a default
                    // ExecutionSettings.
                    m_settings = ExecutionSettingsSerializer.Deserialize(value) ?? new ExecutionSettings();
                    Save();
                }
            }
        }
        #endregion

        #region orders
        public int PlaceOrder(Instrument Symbol, string Account, MTPA_SOrder3 _order)
        {
            return PlaceOrder(Symbol, Account, _order, false);
        }

        /// <summary>
        /// Records the order at once. It is rejected when the account is unknown or the quantity is
        /// not positive. A working order subscribes its symbol and is activated by a one-shot timer
        /// after the random delay, and until then FillPrice ignores it. The new ID is returned even
        /// for a rejected order.
        /// </summary>
        public int PlaceOrder(Instrument Symbol, string Account, MTPA_SOrder3 _order, bool bNative)
        {
            Order order;
            lock (m_lock)
            {
                order = new Order(Symbol, _order, m_next_id++, Account);
                // The ?? "" is needed because a Dictionary lookup throws on a null key.
                if (m_accounts.Get(Account ?? "") == null || _order.Quantity <= 0)
                    order.Status = MTPA_OrdrsStatus.MTPA_ORDRSTATUS_REJECTED;
                m_orders.Set(order);
                if (!order.IsFinalState)
                {
                    if (m_feed != null)
                        m_feed.Subscribe(Symbol.Info.SymbolName);
                    // Random.Next excludes its upper bound, hence the +1, and Min/Max accept
                    // swapped settings. For example, 100 and 300 give 100 to 300 ms, and 300 and
                    // 100 give the same range.
                    int delay = m_random.Next(Math.Min(m_settings.MinCommunicationDelay, m_settings.MaxCommunicationDelay),
                        Math.Max(m_settings.MinCommunicationDelay, m_settings.MaxCommunicationDelay) + 1);
                    Timer timer = null;
                    // The timer is created stopped and started only after it is listed, so the
                    // callback cannot run before the timer variable is assigned.
                    timer = new Timer(_ => Activate(order, timer), null, Timeout.Infinite, Timeout.Infinite);
                    m_timers.Add(timer);
                    timer.Change(delay, Timeout.Infinite);
                }
            }
            m_orders.Raise(order);
            return order.OrderID;
        }

        /// <summary>
        /// Runs on a timer thread. It drops and disposes its timer, marks the order active, then
        /// tries to fill the order against the latest quote through Evaluate, which takes the lock
        /// itself.
        /// </summary>
        void Activate(Order order, Timer timer)
        {
            lock (m_lock)
            {
                m_timers.Remove(timer);
                timer.Dispose();
                m_active.Add(order.OrderID);
            }
            Evaluate(order.Symbol.Info.SymbolName);
        }

        public void ModifyOrder(int id, MTPA_SOrder3 _order, MTPA_ModifiableOrderFields fFields)
        {
            Order order;
            lock (m_lock)
            {
                // Orders are keyed by the invariant-culture text of their ID.
                order = m_orders.Get(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                if (order == null || order.IsFinalState)
                    return;
                order.Update(_order, fFields);
            }
            m_orders.Raise(order);
            // The order is re-evaluated because the changed prices may now fill it at the current
            // quote.
            Evaluate(order.Symbol.Info.SymbolName);
        }

        public void CancelOrder(int id)
        {
            Order order;
            lock (m_lock)
            {
                order = m_orders.Get(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                if (order == null || order.IsFinalState)
                    return;
                // The cancel takes effect at once; the order stays in the collection in its final
                // state.
                order.Status = MTPA_OrdrsStatus.MTPA_ORDRSTATUS_CANCEL;
            }
            m_orders.Raise(order);
        }

        /// <summary>
        /// The fill price of an active order at the quote, or 0 while it must wait: buys fill at the
        /// ask and sells at the bid; a limit waits until the price is at or better than its limit, a
        /// stop until the price reaches its stop.
        /// </summary>
        double FillPrice(Order order, Quote q)
        {
            double price = order.IsBuy ? q.Ask : q.Bid;
            // Falls back to the last trade when this side's quote is unknown. For example, a buy
            // with ask 0 and last 50.2 uses 50.2.
            if (price <= 0) price = q.Last;
            if (price <= 0 || !m_active.Contains(order.OrderID)) return 0;
            var info = order.Info;
            // For example, a buy limit at 100 with the ask at 99.5 has limit_ok true and fills at
            // 99.5.
            bool stop_hit = order.IsBuy ? price >= info.StopPrice : price <= info.StopPrice;
            bool limit_ok = order.IsBuy ? price <= info.LimitPrice : price >= info.LimitPrice;
            switch (info.Category)
            {
                case MTPA_OrdrCtgry.eMTPA_OC_Limit:
                    return limit_ok ? price : 0;
                case MTPA_OrdrCtgry.eMTPA_OC_Stop:
                    return stop_hit ? price : 0;
                case MTPA_OrdrCtgry.eMTPA_OC_StopLimit:
                    // The trigger is kept once hit, so the order later fills whenever the limit
                    // allows, even if the price has moved back past the stop.
                    if (stop_hit) m_triggered.Add(order.OrderID);
                    return m_triggered.Contains(order.OrderID) && limit_ok ? price : 0;
                // Other categories, such as market orders, fill at the price straight away.
                default:
                    return price;
            }
        }

        /// <summary>
        /// Fills the active orders on a symbol that its quote allows, then values its positions.
        /// </summary>
        void Evaluate(string name)
        {
            var orders = new List<Order>();
            var positions = new List<Position>();
            var accounts = new List<Account>();
            lock (m_lock)
            {
                Quote q;
                // With no quote yet, nothing on the symbol can fill or be valued.
                if (!m_quotes.TryGetValue(name, out q))
                    return;
                foreach (var order in m_orders.Items.Where(o => !o.IsFinalState && o.Symbol.Info.SymbolName == name))
                {
                    double price = FillPrice(order, q);
                    if (price <= 0) continue;
                    // The whole remaining quantity fills at once, at one price.
                    int qty = order.RemainQty;
                    order.SetFilled(order.FilledContracts + qty, price, qty, price);
                    orders.Add(order);
                    Fill(order, qty, price);
                }
                foreach (var pos in m_positions.Items.Where(p => p.Symbol.Info.SymbolName == name))
                {
                    // Positions with IsLong true are marked at the bid, others at the ask. For
                    // example, avg 100, MP 2, bid 101 and point value 50 give (101 - 100) * 2 * 50
                    // = 100.
                    double mark = pos.IsLong ? q.Bid : q.Ask;
                    double open_pl = pos.IsFlat || mark <= 0 ? 0 : (mark - pos.AvgPrice) * pos.MP * PointValue(pos.Symbol);
                    // A position is reported only when its open P/L changed or an order of the
                    // same account and symbol filled in this pass.
                    if (open_pl == pos.OpenPL && !orders.Any(o => o.AccountName == pos.AccountName && o.Symbol == pos.Symbol)) continue;
                    pos.OpenPL = open_pl;
                    positions.Add(pos);
                }
                // Only accounts with a reported position are recomputed, each from the open P/L of
                // all its positions.
                foreach (var acc in m_accounts.Items.Where(a => positions.Any(p => p.AccountName == a.Name)))
                {
                    acc.OpenPL = m_positions.Items.Where(p => p.AccountName == acc.Name).Sum(p => p.OpenPL);
                    acc.Equity = acc.Balance + acc.OpenPL;
                    accounts.Add(acc);
                }
                // Fills are saved to the file; changes caused only by quotes are not.
                if (orders.Count > 0) Save();
            }
            // The events are raised outside the lock.
            m_orders.Raise(orders.ToArray());
            m_positions.Raise(positions.ToArray());
            m_accounts.Raise(accounts.ToArray());
        }

        static double PointValue(Instrument symbol)
        {
            // A big point value of zero or less counts as 1.
            return symbol.Info.BigPointValue > 0 ? symbol.Info.BigPointValue : 1;
        }

        /// <summary>
        /// Moves the order's position by the filled quantity: adding to it averages the price,
        /// reducing it realizes profit into the account's balance, and a reversal opens the rest at
        /// the fill price.
        /// </summary>
        void Fill(Order order, int qty, double price)
        {
            string id = Position.MakeID(order.AccountName, order.Symbol.ID);
            var pos = m_positions.Get(id) ?? new Position(order.Symbol, order.AccountName);
            int signed = order.IsBuy ? qty : -qty;
            double profit = 0;
            // A flat position starts over, so its realized P/L restarts at 0.
            if (pos.IsFlat)
                pos.RealizedPL = 0;
            if (pos.IsFlat || Math.Sign(pos.MP) == Math.Sign(signed))
            {
                // When opening or adding, the average is weighted by size. For example, Contracts
                // 2 at 100 plus 3 at 110 gives (200 + 330) / 5 = 106.
                pos.AvgPrice = (pos.AvgPrice * pos.Contracts + price * qty) / (pos.Contracts + qty);
            }
            else
            {
                // When reducing, only the closed part makes profit. For example, Contracts 2 at
                // avg 100 with positive MP, selling 3 at 105 with point value 1: closed is 2,
                // profit is (105 - 100) * 2 = 10, and since 3 > 2 the average becomes 105 for the
                // reversed remainder.
                int closed = Math.Min(pos.Contracts, qty);
                profit = (price - pos.AvgPrice) * closed * Math.Sign(pos.MP) * PointValue(order.Symbol);
                pos.RealizedPL += profit;
                if (qty > pos.Contracts) pos.AvgPrice = price;
                else if (qty == pos.Contracts) pos.AvgPrice = 0;
            }
            pos.MP += signed;
            m_positions.Set(pos);
            var acc = m_accounts.Get(order.AccountName);
            // Realized profit goes into the balance, and only non-zero profit fires the positions'
            // OnTrade.
            if (acc != null) acc.Balance += profit;
            if (profit != 0) m_positions.Trade(profit, order.AccountName);
        }
        #endregion

        #region real time
        /// <summary>
        /// The caller holds m_lock; an empty quote is created the first time a name is seen.
        /// </summary>
        Quote QuoteOf(string name)
        {
            Quote q;
            if (!m_quotes.TryGetValue(name, out q))
                m_quotes[name] = q = new Quote();
            return q;
        }

        /// <summary>
        /// Copies the broker symbols for the feed name under the lock and calls the handler for
        /// each outside it. It then evaluates the name, so ticks for names the plug-in did not
        /// subscribe still drive fills.
        /// </summary>
        void Relay(RTTick handler, string name, double value)
        {
            string[] symbols;
            lock (m_lock)
            {
                HashSet<string> set;
                symbols = m_rt_symbols.TryGetValue(name, out set) ? set.ToArray() : new string[0];
            }
            if (handler != null)
                foreach (var symbol in symbols)
                    handler(symbol, value);
            Evaluate(name);
        }

        void Feed_OnBid(string symbol, double value)
        {
            // Only the bid changes; the ask and last keep their earlier values.
            lock (m_lock) QuoteOf(symbol).Bid = value;
            Relay(OnBid, symbol, value);
        }

        void Feed_OnAsk(string symbol, double value)
        {
            lock (m_lock) QuoteOf(symbol).Ask = value;
            Relay(OnAsk, symbol, value);
        }

        void Feed_OnTrade(string symbol, double value)
        {
            lock (m_lock) QuoteOf(symbol).Last = value;
            Relay(OnTrade, symbol, value);
        }

        /// <summary>
        /// Takes the plug-in's broker symbol name and subscribes the feed to the symbol it names.
        /// </summary>
        public void Subscribe(string symbol)
        {
            // Several broker symbols may share one feed name. The set keeps each symbol once, and
            // the feed is asked to subscribe on every call.
            string name = SymbolInfo.asStruct(symbol).SymbolName;
            lock (m_lock)
            {
                HashSet<string> set;
                if (!m_rt_symbols.TryGetValue(name, out set))
                    m_rt_symbols[name] = set = new HashSet<string>();
                set.Add(symbol);
                if (m_feed != null)
                    m_feed.Subscribe(name);
            }
        }

        public void Unsubscribe(string symbol)
        {
            string name = SymbolInfo.asStruct(symbol).SymbolName;
            lock (m_lock)
            {
                HashSet<string> set;
                // The name is dropped only when its last broker symbol goes; a symbol not in the
                // set changes nothing.
                if (!m_rt_symbols.TryGetValue(name, out set) || !set.Remove(symbol) || set.Count > 0)
                    return;
                m_rt_symbols.Remove(name);
                // The feed keeps the name while working orders or non-flat positions still need
                // its quotes.
                bool needed = m_orders.Items.Any(o => !o.IsFinalState && o.Symbol.Info.SymbolName == name)
                    || m_positions.Items.Any(p => !p.IsFlat && p.Symbol.Info.SymbolName == name);
                if (m_feed != null && !needed)
                    m_feed.Unsubscribe(name);
            }
        }
        #endregion
    }
}
