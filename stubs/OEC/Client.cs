// Stand-in for the broker's client library (OEC.API), which is not available here: the client
// with its own small in-process market, read from market.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using OEC.Data;

namespace OEC.API
{
    /// <summary>
    /// The client and its small market: logins, accounts and contracts from market.txt beside
    /// the library; prices that move twice a second and are recorded as trades, from which ticks,
    /// bars and the order book come; orders that go through their states and fill against the
    /// prices, OCO pairs, positions and balances. Events reach the thread that created the client.
    /// </summary>
    public class OECClient
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static OECClient s_global;

        readonly object m_lock = new object();
        readonly SynchronizationContext m_context;
        readonly Dictionary<string, Tuple<string, string[]>> m_logins = new Dictionary<string, Tuple<string, string[]>>();
        readonly List<Account> m_all_accounts = new List<Account>();
        readonly Dictionary<string, Contract> m_contracts = new Dictionary<string, Contract>();
        readonly List<ContractGroup> m_groups = new List<ContractGroup>();
        readonly HashSet<Contract> m_prices = new HashSet<Contract>();
        readonly HashSet<Contract> m_dom = new HashSet<Contract>();
        readonly List<Subscription> m_live = new List<Subscription>();
        Timer m_timer;
        int m_next_order = 1;

        public string UUID { get; set; }
        public bool RemoteHostingEnabled { get { return false; } }
        public bool ConnectionClosed { get; private set; } = true;
        public bool CompleteConnected { get; private set; }
        public AccountList Accounts { get; } = new AccountList();
        public OrderList Orders { get; } = new OrderList();
        public List<ContractGroup> ContractGroups { get; } = new List<ContractGroup>();

        public event OnLoginCompleteEvent OnLoginComplete;
        public event OnDisconnectedEvent OnDisconnected;
        public event OnLoginFailedEvent OnLoginFailed;
        public event OnPriceChangedEvent OnPriceChanged;
        public event OnTicksReceivedEvent OnTicksReceived;
        public event OnBarsReceivedEvent OnBarsReceived;
        public event OnHistoryReceivedEvent OnHistoryReceived;
        public event OnErrorEvent OnError;
        public event OnContractsChangedEvent OnContractsChanged;
        public event OnSymbolLookupEvent OnSymbolLookupReceived;
        public event OnOrderFilledEvent OnOrderFilled;
        public event OnOrderStateChangedEvent OnOrderStateChanged;
        public event OnCommandUpdatedEvent OnCommandUpdated;
        public event OnPositionChangedEvent OnAvgPositionChanged;
        public event OnBalanceChangedEvent OnBalanceChanged;
        public event OnDOMChangedEvent OnDOMChanged;
        public event OnUserMessageEvent OnUserMessage;
        public event OnUserStatusChangedEvent OnUserStatusChanged;

        OECClient()
        {
            m_context = SynchronizationContext.Current;
            Load(Path.Combine(Path.GetDirectoryName(typeof(OECClient).Assembly.Location), "market.txt"));
        }

        public static OECClient CreateInstance(bool remote)
        {
            return new OECClient();
        }

        /// <summary>The process-wide client, for settings such as logging.</summary>
        public static OECClient Global { get { return s_global ?? (s_global = new OECClient()); } }

        /// <summary>
        /// The logging configuration is ignored in this stub and nothing is logged, whereas the
        /// real client applies the configuration to its logging.
        /// </summary>
        public void SetLoggingConfig(LoggingConfiguration config)
        {
        }

        #region market
        void Load(string file)
        {
            foreach (var line in File.ReadAllLines(file).Where(l => l.Length > 0 && l[0] != '#'))
            {
                var f = line.Split(';');
                if (f[0] == "login")
                    m_logins[f[1]] = Tuple.Create(f[2], f[3].Split(','));
                else if (f[0] == "account")
                {
                    var balance = new Balance { Currency = new Currency { Name = f[2] }, Cash = double.Parse(f[3], Inv) };
                    var account = new Account { Name = f[1], TotalBalance = balance };
                    account.Balances.Items.Add(balance);
                    m_all_accounts.Add(account);
                }
                else if (f[0] == "contract")
                    AddContract(f);
            }
        }

        void AddContract(string[] f)
        {
            var kind = (ContractKind)Enum.Parse(typeof(ContractKind), f[3]);
            var group = m_groups.FirstOrDefault(g => g.Name == f[4]);
            if (group == null)
                m_groups.Add(group = new ContractGroup { Name = f[4] });
            var bc = group.BaseContracts.FirstOrDefault(b => b.Symbol == f[2] && b.ContractKind == kind);
            if (bc == null)
                group.BaseContracts.Add(bc = new BaseContract { Symbol = f[2], ContractKind = kind });
            var c = new Contract
            {
                Symbol = f[1], BaseContract = bc, Exchange = new Exchange { Name = f[4] }, Name = f[5], TickSize = double.Parse(f[6], Inv),
                ContractSize = double.Parse(f[7], Inv), Currency = new Currency { Name = f[8] },
                ExpirationDate = f[10].Length > 0 ? DateTime.Parse(f[10], Inv) : DateTime.MaxValue.Date,
                Strike = f[11].Length > 0 ? float.Parse(f[11], Inv) : 0, Put = f[12] == "P", Walk = new Random(f[1].GetHashCode())
            };
            // Trades of the last ten days, one a minute, as recorded history.
            double price = double.Parse(f[9], Inv);
            var now = DateTime.UtcNow;
            for (var t = now.AddDays(-10); t < now; t = t.AddMinutes(1))
            {
                price = Math.Max(c.TickSize, Round(c, price + c.TickSize * c.Walk.Next(-3, 4)));
                c.Trades.Add(Tuple.Create(t, price, c.Walk.Next(1, 20), Round(c, price - c.TickSize), Round(c, price + c.TickSize)));
            }
            var p = c.CurrentPrice;
            p.LastPrice = p.OpenPrice = p.HighPrice = p.LowPrice = price;
            p.BidPrice = Round(c, price - c.TickSize);
            p.AskPrice = Round(c, price + c.TickSize);
            p.LastDateTime = now;
            bc.Contracts[c.Symbol] = c;
            m_contracts[c.Symbol] = c;
        }

        static double Round(Contract c, double price)
        {
            return Math.Round(Math.Round(price / c.TickSize) * c.TickSize, 8);
        }

        /// <summary>Each contract's price moves by up to a tick either way; the move is a trade.</summary>
        void Move()
        {
            lock (m_lock)
            {
                if (!CompleteConnected) return;
                foreach (var c in m_contracts.Values)
                    Trade(c, Round(c, c.CurrentPrice.LastPrice + c.TickSize * c.Walk.Next(-1, 2)), c.Walk.Next(1, 10));
            }
        }

        /// <summary>Records a trade at the price, quotes a tick either side, and tells the subscribers.</summary>
        internal void Trade(Contract c, double price, int volume)
        {
            var p = c.CurrentPrice;
            double prev = p.LastPrice - p.Change;
            p.LastPrice = price;
            p.LastVol = volume;
            p.BidPrice = Round(c, price - c.TickSize);
            p.AskPrice = Round(c, price + c.TickSize);
            p.AskVol = p.BidVol = 10;
            p.HighPrice = Math.Max(p.HighPrice, price);
            p.LowPrice = Math.Min(p.LowPrice, price);
            p.TotalVol += volume;
            p.Change = price - prev;
            p.ChangePercent = prev == 0 ? 0 : Math.Round(100 * p.Change / prev, 4);
            p.LastDateTime = DateTime.UtcNow;
            c.Trades.Add(Tuple.Create(p.LastDateTime, price, volume, p.BidPrice, p.AskPrice));
            c.DOM = new DOMData
            {
                AskLevels = Enumerable.Range(0, 5).Select(i => Round(c, p.AskPrice + i * c.TickSize)).ToArray(),
                BidLevels = Enumerable.Range(0, 5).Select(i => Round(c, p.BidPrice - i * c.TickSize)).ToArray(),
                AskSizes = Enumerable.Range(0, 5).Select(i => 10 * (i + 1)).ToArray(),
                BidSizes = Enumerable.Range(0, 5).Select(i => 10 * (i + 1)).ToArray(),
                AskExchanges = new string[5], BidExchanges = new string[5], LastUpdate = p.LastDateTime
            };
            if (m_prices.Contains(c)) Raise(() => OnPriceChanged, h => h(c, p));
            if (m_dom.Contains(c)) Raise(() => OnDOMChanged, h => h(c));
            foreach (var s in m_live.Where(s => s.Contract == c))
            {
                if (s.Type == SubscriptionType.Minute)
                {
                    var bars = MakeBars(c, s.Interval, DateTime.UtcNow.AddTicks(-(DateTime.UtcNow.Ticks % s.Interval.Ticks)), DateTime.UtcNow);
                    Raise(() => OnBarsReceived, h => h(s, bars));
                }
                else
                {
                    var ticks = MakeTicks(c.Trades.Skip(c.Trades.Count - 1));
                    Raise(() => OnTicksReceived, h => h(s, ticks));
                }
            }
            foreach (var order in Orders.Values.Where(o => o.Contract == c && o.CurrentState == OrderState.Working))
                TryFill(order);
            foreach (var account in Accounts)
                if (account.AvgPositions[c] != null) Value(account);
        }

        void Raise<T>(Func<T> handler, Action<T> call) where T : class
        {
            SendOrPostCallback run = _ => { var h = handler(); if (h != null) call(h); };
            try
            {
                if (m_context != null) m_context.Post(run, null);
                else ThreadPool.QueueUserWorkItem(_ => run(null));
            }
            catch (InvalidOperationException)
            {
                // The thread the events went to has no window any more: nobody is left to tell.
            }
        }
        #endregion

        #region connection
        /// <summary>
        /// No connection is opened in this stub. The server and port are only checked for being
        /// set, the login and password are matched against the logins read from market.txt, and the
        /// remote flag is ignored. The real client instead connects to the given server, which
        /// checks the login.
        /// </summary>
        public void Connect(string server, int port, string login, string password, bool remote)
        {
            lock (m_lock)
            {
                Tuple<string, string[]> known = null;
                FailReason reason = string.IsNullOrEmpty(server) || port <= 0 ? FailReason.ConnectionFailed
                    : !m_logins.TryGetValue(login ?? "", out known) ? FailReason.UnknownUser
                    : known.Item1 != password ? FailReason.BadPassword : FailReason.LoginSucceeded;
                if (reason != FailReason.LoginSucceeded)
                {
                    Raise(() => OnLoginFailed, h => h(reason));
                    return;
                }
                Accounts.Items.Clear();
                Accounts.Items.AddRange(m_all_accounts.Where(a => known.Item2.Contains(a.Name)));
                ContractGroups.Clear();
                ContractGroups.AddRange(m_groups);
                ConnectionClosed = false;
                CompleteConnected = true;
                m_timer = new Timer(_ => Move(), null, 500, 500);
                Raise(() => OnLoginComplete, h => h());
            }
        }

        public void Disconnect()
        {
            lock (m_lock)
            {
                if (m_timer != null) m_timer.Dispose();
                ConnectionClosed = true;
                CompleteConnected = false;
                m_prices.Clear();
                m_dom.Clear();
                m_live.Clear();
                Raise(() => OnDisconnected, h => h(false));
            }
        }
        #endregion

        #region contracts
        public void SymbolLookup(SymbolLookupCriteria criteria)
        {
            var result = new ContractList();
            lock (m_lock)
                foreach (var c in m_contracts.Values.Where(c => c.Symbol.StartsWith(criteria.SearchText ?? "", StringComparison.OrdinalIgnoreCase)
                    && (criteria.ContractKinds.Has(ContractKind.ContractKind_Unknown) || criteria.ContractKinds.Has(c.BaseContract.ContractKind)))
                    .Take(criteria.DesiredResultCount > 0 ? criteria.DesiredResultCount : int.MaxValue))
                    result.Items[c.Symbol] = c;
            Raise(() => OnSymbolLookupReceived, h => h(criteria, result));
        }

        public void RequestContracts(BaseContract bc)
        {
            Raise(() => OnContractsChanged, h => h(bc));
        }
        #endregion

        #region prices
        public void Subscribe(Contract c) { lock (m_lock) m_prices.Add(c); }
        public void Unsubscribe(Contract c) { lock (m_lock) m_prices.Remove(c); }
        public void SubscribeDOM(Contract c) { lock (m_lock) m_dom.Add(c); }
        public void UnsubscribeDOM(Contract c) { lock (m_lock) m_dom.Remove(c); }

        public Subscription SubscribeTicks(Contract c, DateTime start)
        {
            var s = new Subscription { Contract = c, Type = SubscriptionType.AllTicks, Updatable = true, Start = start, End = DateTime.MaxValue };
            lock (m_lock) m_live.Add(s);
            return s;
        }

        public Subscription SubscribeBars(Contract c, DateTime start, TimeSpan interval)
        {
            var s = new Subscription { Contract = c, Type = SubscriptionType.Minute, Updatable = true, Start = start, End = DateTime.MaxValue, Interval = interval };
            lock (m_lock) m_live.Add(s);
            return s;
        }

        public void CancelSubscription(Subscription s)
        {
            lock (m_lock) m_live.Remove(s);
        }

        /// <summary>The given number of bars of so many ticks each, the last ending before the start.</summary>
        public Subscription RequestBars(Contract c, DateTime start, int amount, SubscriptionType type, int interval, bool unused)
        {
            var s = new Subscription { Contract = c, Type = type, Start = start, End = start, Amount = amount };
            Bar[] bars;
            lock (m_lock)
            {
                var before = c.Trades.Where(t => t.Item1 < start).ToList();
                bars = before.Skip(Math.Max(0, before.Count - amount * Math.Max(interval, 1))).Select((t, i) => new { t, i })
                    .GroupBy(x => x.i / Math.Max(interval, 1)).Select(g => MakeBar(g.Select(x => x.t).ToList())).ToArray();
            }
            Raise(() => OnBarsReceived, h => h(s, bars));
            return s;
        }

        /// <summary>Ticks (AllTicks), or bars of so many minutes (Minute) or of days (Day), between the times.</summary>
        public Subscription RequestBars(Contract c, DateTime start, DateTime end, SubscriptionType type, int interval)
        {
            var s = new Subscription { Contract = c, Type = type, Start = start, End = end, Interval = TimeSpan.FromMinutes(Math.Max(interval, 1)) };
            lock (m_lock)
            {
                if (type == SubscriptionType.AllTicks || type == SubscriptionType.Tick)
                {
                    var ticks = MakeTicks(c.Trades.Where(t => t.Item1 >= start && t.Item1 <= end));
                    Raise(() => OnTicksReceived, h => h(s, ticks));
                }
                else
                {
                    var bars = MakeBars(c, type == SubscriptionType.Day ? TimeSpan.FromDays(1) : s.Interval, start, end);
                    Raise(() => OnBarsReceived, h => h(s, bars));
                }
            }
            return s;
        }

        static Ticks MakeTicks(IEnumerable<Tuple<DateTime, double, int, double, double>> trades)
        {
            var list = trades.ToList();
            return new Ticks
            {
                Timestamps = list.Select(t => t.Item1).ToArray(), Prices = list.Select(t => (float)t.Item2).ToArray(), Volumes = list.Select(t => t.Item3).ToArray(),
                BidPrices = list.Select(t => (float)t.Item4).ToArray(), AskPrices = list.Select(t => (float)t.Item5).ToArray()
            };
        }

        static Bar[] MakeBars(Contract c, TimeSpan size, DateTime start, DateTime end)
        {
            return c.Trades.Where(t => t.Item1 >= start && t.Item1 <= end).GroupBy(t => t.Item1.AddTicks(-(t.Item1.Ticks % size.Ticks)))
                .Select(g => { var bar = MakeBar(g.ToList()); bar.Timestamp = g.Key; return bar; }).ToArray();
        }

        static Bar MakeBar(List<Tuple<DateTime, double, int, double, double>> trades)
        {
            var bar = new Bar { Timestamp = trades[0].Item1, Open = trades[0].Item2, High = trades.Max(t => t.Item2), Low = trades.Min(t => t.Item2), Close = trades.Last().Item2, Ticks = trades.Count };
            for (int i = 0; i < trades.Count; i++)
            {
                bar.Volume64 += trades[i].Item3;
                if (i > 0 && trades[i].Item2 > trades[i - 1].Item2) { bar.UpVolume += trades[i].Item3; bar.UpTicks++; }
                if (i > 0 && trades[i].Item2 < trades[i - 1].Item2) { bar.DownVolume += trades[i].Item3; bar.DownTicks++; }
            }
            return bar;
        }
        #endregion

        #region orders
        public OrderDraft CreateDraft()
        {
            return new OrderDraft();
        }

        public ModifyOrderDraft CreateDraft(Order order)
        {
            return new ModifyOrderDraft { Order = order, Account = order.Account, Contract = order.Contract, Side = order.Side, Quantity = order.Quantity, Type = order.Type, Price = order.Price, Price2 = order.Price2, Flags = order.Flags, Comments = order.Comments };
        }

        void SetState(Order order, OrderState state, string comments)
        {
            var old = order.CurrentState;
            order.States.Items.Add(new State { OrderState = state, Timestamp = DateTime.UtcNow, Comments = comments });
            Raise(() => OnOrderStateChanged, h => h(order, old));
        }

        Order Create(OrderDraft draft)
        {
            var order = new Order
            {
                ID = m_next_order++, Account = draft.Account, Contract = draft.Contract, Side = draft.Side, Type = draft.Type, Flags = draft.Flags,
                Quantity = draft.Quantity, Price = draft.Price, Price2 = draft.Price2, Comments = draft.Comments
            };
            Orders.Items[order.ID] = order;
            order.States.Items.Add(new State { OrderState = OrderState.Sent, Timestamp = DateTime.UtcNow, Comments = "" });
            var invalid = draft.GetInvalidParts();
            var command = new Command { Type = CommandType.Submit, State = invalid == 0 ? CommandState.Completed : CommandState.Rejected, ResultComments = invalid == 0 ? "" : "Invalid " + invalid };
            Raise(() => OnCommandUpdated, h => h(order, command));
            SetState(order, invalid == 0 ? OrderState.Working : OrderState.Rejected, command.ResultComments);
            return order;
        }

        public Order SendOrder(OrderDraft draft)
        {
            lock (m_lock)
            {
                var order = Create(draft);
                if (order.CurrentState == OrderState.Working) TryFill(order);
                return order;
            }
        }

        /// <summary>Orders of which the first to fill cancels the others.</summary>
        public Order[] SendOCOOrders(OrderDraft[] drafts)
        {
            lock (m_lock)
            {
                var orders = drafts.Select(Create).ToArray();
                for (int i = 0; i < orders.Length; i++) orders[i].Linked = orders[(i + 1) % orders.Length];
                foreach (var order in orders.Where(o => o.CurrentState == OrderState.Working)) TryFill(order);
                return orders;
            }
        }

        public Order ModifyOrder(ModifyOrderDraft draft)
        {
            lock (m_lock)
            {
                var order = draft.Order;
                if (order.IsFinalState || draft.GetInvalidParts() != 0) return null;
                order.Quantity = draft.Quantity;
                order.Type = draft.Type;
                order.Price = draft.Price;
                order.Price2 = draft.Price2;
                var command = new Command { Type = CommandType.Modify, State = CommandState.Completed, ResultComments = "" };
                Raise(() => OnCommandUpdated, h => h(order, command));
                TryFill(order);
                return order;
            }
        }

        public void CancelOrder(Order order)
        {
            lock (m_lock)
            {
                bool ok = !order.IsFinalState;
                var command = new Command { Type = CommandType.Cancel, State = ok ? CommandState.Completed : CommandState.Rejected, ResultComments = ok ? "" : "Order is " + order.CurrentState };
                Raise(() => OnCommandUpdated, h => h(order, command));
                if (ok) SetState(order, OrderState.Canceled, "Cancelled");
            }
        }

        /// <summary>
        /// Buys fill at the ask and sells at the bid: market orders at once, limit orders at or
        /// better than their price, stop orders once the price reaches the stop (a stop-limit then
        /// waits for its limit, the second price).
        /// </summary>
        void TryFill(Order order)
        {
            var p = order.Contract.CurrentPrice;
            bool buy = order.Side == OrderSide.Buy || order.Side == OrderSide.Cover;
            double price = buy ? p.AskPrice : p.BidPrice;
            if (price <= 0) return;
            double limit = order.Type == OrderType.Limit ? order.Price : order.Type == OrderType.StopLimit ? order.Price2 : 0;
            if (order.Type == OrderType.Stop || order.Type == OrderType.StopLimit)
            {
                if (!order.Triggered && (buy ? price < order.Price : price > order.Price)) return;
                order.Triggered = true;
            }
            if (limit > 0 && (buy ? price > limit : price < limit)) return;
            var fill = new Fill { Active = true, Comments = "", Price = price, Quantity = order.Quantity - order.Fills.TotalQuantity, Timestamp = DateTime.UtcNow };
            order.Fills.Items.Add(fill);
            Raise(() => OnOrderFilled, h => h(order, fill));
            SetState(order, OrderState.Completed, "Filled");
            Book(order.Account, order.Contract, buy ? fill.Quantity : -fill.Quantity, price);
            if (order.Linked != null && !order.Linked.IsFinalState)
                SetState(order.Linked, OrderState.Canceled, "OCO: #" + order.ID + " filled");
        }

        /// <summary>Moves the account's position by the fill; a reduction realizes profit into its cash.</summary>
        void Book(Account account, Contract c, int quantity, double price)
        {
            var pos = account.AvgPositions[c];
            if (pos == null)
                account.AvgPositions.Items[c] = pos = new Position { Contract = c };
            int net = pos.Net.Volume;
            if (net == 0 || Math.Sign(net) == Math.Sign(quantity))
                pos.Net.Price = (pos.Net.Price * Math.Abs(net) + price * Math.Abs(quantity)) / (Math.Abs(net) + Math.Abs(quantity));
            else
            {
                int closed = Math.Min(Math.Abs(net), Math.Abs(quantity));
                double profit = (price - pos.Net.Price) * closed * Math.Sign(net) * c.ContractSize;
                pos.Realized += profit;
                account.TotalBalance.Cash += profit;
                if (Math.Abs(quantity) > Math.Abs(net)) pos.Net.Price = price;
            }
            pos.Net.Volume = net + quantity;
            if (pos.Net.Volume == 0) pos.Net.Price = 0;
            (pos.Net.Volume > 0 ? pos.Long : pos.Short).Volume = Math.Abs(pos.Net.Volume);
            (pos.Net.Volume > 0 ? pos.Long : pos.Short).Price = pos.Net.Price;
            (pos.Net.Volume > 0 ? pos.Short : pos.Long).Volume = 0;
            (pos.Net.Volume > 0 ? pos.Short : pos.Long).Price = 0;
            Value(account);
            Raise(() => OnAvgPositionChanged, h => h(account, pos));
            Raise(() => OnBalanceChanged, h => h(account, account.TotalBalance.Currency));
        }

        static void Value(Account account)
        {
            account.TotalBalance.OpenPnL = account.AvgPositions.Sum(p => p.CurrencyOTE);
        }
        #endregion
    }
}
