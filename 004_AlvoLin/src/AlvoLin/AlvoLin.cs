/*
 * Bridges a trading host and a broker data feed: the host calls in through the MTPA interfaces,
 * and a LannoViaFeedEngine calls back with connection status, quotes, positions and orders.
 * Initialize stores the host callbacks and creates the engine and a background order thread.
 * Connect starts the feed, and on the first CS_CONNECTED status the plugin loads accounts and
 * requests the portfolio and the order list. PlaceOrder only validates and enqueues; LoopOrder
 * dequeues each order and sends it through IWCommands. Broker order ids are recorded in shared
 * concurrent maps, so later order updates in OnRtData can be translated back to host order ids and
 * accounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using System.Windows.Forms;

using System.Threading;

using IxteTo;
using IxteTo.DataFeeds;

using PluginCommon;
using ATPluginInterfaceInterop;

using MiroNo;

using System.Collections.Concurrent;

namespace AlvoLin
{
    /// <summary>
    /// COM-visible plugin class; the host creates it through this ProgId and Guid, and AutoDual
    /// exposes its public members to late-bound callers as well.
    /// </summary>
    [ProgId("AlvoLin.CSharp.1")]
    [Guid("60e8db01-db1f-404c-897e-e52f34f14054")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public sealed class AlvoLin : MTPA_ITradingPlugin, MTPA_ITradingPluginInfo, MTPA_ITradingPluginSymbology,
        MTPA_ITradingPluginSymbology3, MTPA_ITPSerializable, MTPA_ITradingPluginInfo2, MTPA_ITradingPluginInfo3, MTPA_ITradingPlugin3,
        MTPA_ITradingPluginOrdersModify, MTPA_ITradingPluginOrders2Modify, MTPA_ITraderPropertiesInfo, IDisposable
    {
        private const string PropWndGUID = "CC95B91D-7308-45C8-9258-FA44A4939FB2";

        /// <summary>
        /// Created in OnInitialize and set to null in OnUninitialize, so SubscribeToRT, Connect,
        /// Disconnect and the real-time requests all need Initialize to have run first.
        /// </summary>
        private LannoViaFeedEngine engine;

        /// <summary>
        /// Last feed status passed on to the host; OnFeedStatus ignores repeats of this value, so
        /// each transition is reported once.
        /// </summary>
        private ConnectionStatus m_status = ConnectionStatus.CS_DISCONNECTED;

        /// <summary>
        /// The same dictionary instance is handed to the engine in OnInitialize, and its keys are
        /// the symbols treated as subscribed when deciding whether to forward quotes or request a
        /// subscription.
        /// </summary>
        private ConcurrentDictionary<string, List<RealTimeRequest>> m_real_time_map;

        /// <summary>
        /// Positions keyed first by account display name, as built by IWUtils.CreateAccountName, or
        /// by the raw account when it is unknown, and then by symbol; OnRtData fills and reads it.
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<string, MCPositionItem>> portfolio;

        /// <summary>
        /// The four maps below are keyed by the broker order id. ExecuteOrder writes all of them
        /// together when a placement succeeds, and the order branch of OnRtData writes them
        /// together when it adopts an order it did not place.
        /// </summary>
        private ConcurrentDictionary<long, MTPA_SOrder3> m_executed_orders;
        private ConcurrentDictionary<long, int> m_broker_orderid_to_mc_orderid;
        private ConcurrentDictionary<long, string> m_order_to_account_map;
        private ConcurrentDictionary<long, decimal> m_average_order_price_map;
 
        /// <summary>
        /// Broker accounts keyed by account number. It is filled on CS_CONNECTED and cleared on
        /// CS_DISCONNECTED.
        /// </summary>
        private ConcurrentDictionary<string, IWAccount> m_account_list;

        /// <summary>
        /// Host callback interface stored by Initialize and released in Uninitialize; most
        /// callbacks check it for null before reporting.
        /// </summary>
        private MTPA_HOST_ITradingPluginEvents m_adviser;

        private bool bDebug = false;

        /// <summary>
        /// Filled by IWUtils.ReadSettings in Initialize; program is passed with every order, cancel
        /// and stop command sent through IWCommands.
        /// </summary>
        string user = "";
        string program = "";

        /// <summary>
        /// Pre-increments the shared counter, so the first value returned is the seed plus one.
        /// </summary>
        internal static int NextOrderID
        {
            get { return ++s_orders_id; }
        }

        /// <summary>
        /// Seeded from Environment.TickCount when the type is first used.
        /// </summary>
        private static int s_orders_id = Environment.TickCount;

        /// <summary>
        /// Produces increasing integer ids from the wall clock. The same instance hands out the
        /// host order ids returned by PlaceOrder and the extra ids used for additional accounts.
        /// </summary>
        public class ReqId
        {
             public int GetNewId
             {
                 get
                 {
                     // The candidate id is the number of whole seconds elapsed since a fixed UTC
                     // reference instant.
                     var span = DateTime.UtcNow - new DateTime(2011, 8, 31);

                     int new_id = (int)span.TotalSeconds;
                     // Locking on the instance serializes the compare-and-bump, so concurrent
                     // callers never get the same id from one instance.
                     lock (this)
                     {
                         // When several ids are requested within one second, each is bumped past
                         // the last: calls at second 1000 return 1000, 1001, 1002, and a later
                         // call at second 1005 returns 1005.
                         if(new_id <= PreviousId)
                         {
                             PreviousId++;
                             new_id = PreviousId;
                         }
                         else
                         {
                             PreviousId = new_id;
                         }
                     }

                     return new_id; 
                 }
             }

             /// <summary>
             /// Highest id handed out so far; starts at 0, so the first call always takes the clock
             /// value.
             /// </summary>
             private int PreviousId = 0;
        };

        /// <summary>
        /// Allocates every shared map before any callback can arrive, then reads settings and
        /// initializes logging for this instance.
        /// </summary>
        public AlvoLin()
        {
            m_real_time_map = new ConcurrentDictionary<string, List<RealTimeRequest>>();

            portfolio = new ConcurrentDictionary<string, ConcurrentDictionary<string, MCPositionItem>>();

            m_executed_orders = new ConcurrentDictionary<long, MTPA_SOrder3>();
            m_broker_orderid_to_mc_orderid = new ConcurrentDictionary<long, int>();
            m_order_to_account_map = new ConcurrentDictionary<long, string>();
            m_average_order_price_map = new ConcurrentDictionary<long, decimal>();

            m_account_list = new ConcurrentDictionary<string, IWAccount>();

            string log_name, path;

            IWUtils.ReadSettings(out bDebug, out log_name, out path);

            SiLogHelper.TryInitializeLog("AlvoLin", log_name, bDebug);
            SiAuto.Main.LogDebug("path= {0}", path);
            SiAuto.Main.LogDebug("SYMBOLS COUNT= {0}", IWUtils.fixed_symbol_cache.Count);
            decimal _pv = 1;

            // Looks up one symbol in the fixed symbol cache and writes its point value to the
            // debug log.
            var _sym = get_MCSymbolInfo("FGBLM3");
            _pv = (decimal)_sym.BigPointValue;
            SiAuto.Main.LogDebug("PV FGBLM3= {0}", _pv);

            // Each construction adds another AssemblyResolve handler from a new ResolveAssembly
            // instance.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(new ResolveAssembly().MyResolveEventHandler);
        }

        /// <summary>
        /// Tells the host to process orders per position.
        /// </summary>
        public MTPA_OrdrsProcessingBasis OrdresProcessingBasis
        {
            get { return MTPA_OrdrsProcessingBasis.eMTPA_OPB_PerPositionBasis; }
        }

        /// <summary>
        /// Matches the Guid attribute on MCTP_PluginPropertiesWindow, which is how the host finds
        /// the properties dialog class.
        /// </summary>
        public string PropertyWindowCLSID
        {
            get { return "{3036d70f-fbd3-48b3-aebc-bf2331157d69}"; }
        }

        /// <summary>
        /// Does nothing; position data arrives through the portfolio request sent on connect.
        /// </summary>
        public void RequestMarketPosition(string BrokerSymbolName)
        {
        }

        /// <summary>
        /// Subscribes to trades for one symbol, with category and exchange taken from
        /// get_MCSymbolInfo.
        /// </summary>
        public void SubscribeToRT(string BrokerSymbolName)
        {
            if (bDebug)
                OnFeedLogMessage(String.Format("SubscribeToRT {0}", BrokerSymbolName));

            var symbol_info = get_MCSymbolInfo(BrokerSymbolName);

            // Request id 0, and a window running from now to one day ahead.
            RealTimeRequest request = new RealTimeRequest(0, BrokerSymbolName,
                (SymbolCategory)symbol_info.SymbolCategory, symbol_info.SymbolExchange, Field.REALTIME,
                DateTime.UtcNow, DateTime.UtcNow + new TimeSpan(1, 0, 0, 0));

            engine.Request(request);
        }

        /// <summary>
        /// Unsubscribes only when no account still holds a position in the symbol, because OnRtData
        /// needs quotes for those positions to recompute open P/L.
        /// </summary>
        public void UnsubscribeFromRT(string BrokerSymbolName)
        {
            if (bDebug)
                OnFeedLogMessage(String.Format("UnsubscribeToRT {0}", BrokerSymbolName));

            // Only symbols already in the real-time map are unsubscribed, and only when no account
            // in portfolio holds the symbol.
            if (m_real_time_map.ContainsKey(BrokerSymbolName) && !portfolio.Values.Any(p => p.ContainsKey(BrokerSymbolName)))
            {
                // Category and exchange are placeholders here; setting bAdvise to false is what
                // marks this as an unsubscribe.
                RealTimeRequest request = new RealTimeRequest(0, BrokerSymbolName,
                    SymbolCategory.UNDEFINED, "UNDEF", Field.REALTIME,
                    DateTime.UtcNow, DateTime.UtcNow);

                request.bAdvise = false;

                engine.Request(request);
            }
        }

        /// <summary>
        /// Converts the older symbol struct and delegates, so both overloads return the same name.
        /// </summary>
        public string get_BrokerSymbolName(MTPA_MCSymbolInfo MCSymbolInfo)
        {
            if (bDebug)
                OnFeedLogMessage(String.Format("get_BrokerSymbolName {0} {1} {2}", MCSymbolInfo.SymbolName,
                    MCSymbolInfo.SymbolCategory, MCSymbolInfo.SymbolExchange));

            return get_BrokerSymbolName(_convert2(MCSymbolInfo));
        }

        /// <summary>
        /// Copies the identifying fields and fills fixed numeric defaults: point value 1.0, min
        /// move 1, price scale 0.01, no strike and no put/call.
        /// </summary>
        private static MTPA_MCSymbolInfo2 _convert2(MTPA_MCSymbolInfo _1)
        {
            return new MTPA_MCSymbolInfo2
            {
                SymbolName = _1.SymbolName,
                SymbolCategory = _1.SymbolCategory,
                SymbolDescription = _1.SymbolDescription,
                SymbolExchange = _1.SymbolExchange,
                SymbolExpiry = _1.SymbolExpiry,
                SymbolRoot = _1.SymbolRoot,

                BigPointValue = 1.0,
                MinMove = 1, //min move
                PriceScale = 0.01,
                PutOrCall = 0,
                StrikePrice = 0
            };
        }

        /// <summary>
        /// The broker symbol name is the host symbol name unchanged.
        /// </summary>
        public string get_BrokerSymbolName(MTPA_MCSymbolInfo2 MCSymbolInfo)
        {
            if (bDebug)
                SiAuto.Main.LogMessage(String.Format("get_BrokerSymbolName2 {0} {1} {2}", MCSymbolInfo.SymbolName,
                MCSymbolInfo.SymbolCategory, MCSymbolInfo.SymbolExchange));

            return MCSymbolInfo.SymbolName;
        }

        /// <summary>
        /// Resolves a broker symbol to host symbol info using IWUtils.fixed_symbol_cache.
        /// </summary>
        public MTPA_MCSymbolInfo2 get_MCSymbolInfo(string BrokerSymbolName)
        {
            if (bDebug)
                SiAuto.Main.LogMessage(String.Format("get_MCSymbolInfo {0} start {1}", BrokerSymbolName, DateTime.UtcNow));

            MTPA_MCSymbolInfo2 symbol_info;
            LannoViaSymbolEx iw_symbol;

            // If the exact name is missing, the last two characters are stripped and the root is
            // tried, so "FGBLM3" falls back to the "FGBL" entry.
            if (!IWUtils.fixed_symbol_cache.TryGetValue(BrokerSymbolName, out iw_symbol))
            {
                try
                {
                    // Substring throws for names shorter than two characters; the catch leaves
                    // iw_symbol null, and the minimal branch below is used.
                    string BrokerRootSymbol = BrokerSymbolName.Substring(0, BrokerSymbolName.Length - 2);
                    IWUtils.fixed_symbol_cache.TryGetValue(BrokerRootSymbol, out iw_symbol);
                }
                catch (Exception ex)
                { }
            }

            if (iw_symbol != null)
            {
                if (bDebug)
                    SiAuto.Main.LogDebug("Symbol {0} found in fixed symbols list", BrokerSymbolName);

                // Category, exchange and root are translated by IWUtils, and price scale is
                // converted from its code by PriceScaleConvertor.
                symbol_info = new MTPA_MCSymbolInfo2
                {
                    SymbolName = BrokerSymbolName,
                    SymbolCategory = (MTPA_MCSymbolCategories)IWUtils.GetTsCategory(iw_symbol.category),
                    SymbolDescription = iw_symbol.description,
                    SymbolExchange = IWUtils.GetTsExchange(iw_symbol.exchange),
                    SymbolExpiry = iw_symbol.expiration,
                    SymbolRoot = IWUtils.GetRoot(iw_symbol.symbol, iw_symbol.category),

                    BigPointValue = (double)iw_symbol.point_value,
                    MinMove = (int)iw_symbol.min_movement,
                    PriceScale = PriceScaleConvertor.GetNumberFromCode(iw_symbol.price_scale),
                    PutOrCall = 0,
                    StrikePrice = 0
                };
            }
            else
            {
                // Unknown symbols get only their name, with every other field left at its default.
                symbol_info = new MTPA_MCSymbolInfo2
                {
                    SymbolName = BrokerSymbolName,
                };
            }

            // Set on both branches, so every returned info reports all fields as unsupported.
            symbol_info.UnsupportedFields = MTPA_SymbolFields.eMTPA_SF_ALL;

            return symbol_info;
        }

        /// <summary>
        /// Returns 0 without sending anything; real placement goes through the MTPA_SOrder3
        /// overload.
        /// </summary>
        public int PlaceOrder(int TraderId, string BrokerSymbolName, object AdditionalParams, MTPA_SOrder Order)
        {
            return 0; 
        }

        /// <summary>
        /// Cancels by finding the broker id that ExecuteOrder or OnRtData stored against this host
        /// order id, then sends OrderCancel for it.
        /// </summary>
        public void CancelOrder(int TraderID, int orderID)
        {
            SiAuto.Main.LogDebug("Cancel ored MC ID {0}, Trader ID {1} isn't found", orderID, TraderID);

            try
            {
                // A reverse lookup over the whole map; if several broker ids share the host id,
                // only the first one found is cancelled.
                var items = m_broker_orderid_to_mc_orderid.Where(pair => pair.Value == orderID).ToList();

                if (items != null && items.Count > 0)
                {
                    IWCommands _actions = new IWCommands();

                    _actions.OrderCancel(items.FirstOrDefault().Key, program, false);
                }
                else
                {
                    SiAuto.Main.LogDebug("Order with MC ID {0} isn't found", orderID);
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
        }

        /// <summary>
        /// Starts the engine; the outcome comes back asynchronously through OnFeedStatus.
        /// </summary>
        public void Connect(object ConnectionParams)
        {
            if (bDebug)
                OnFeedLogMessage(String.Format("Connecting..."));

            engine.Start();
        }

        /// <summary>
        /// CreateTrader and DeleteTrader keep no per-trader state and only write to the debug log.
        /// </summary>
        public void CreateTrader(string BrokerSymbolName, int _TraderID)
        {
            if (bDebug)
                OnFeedLogMessage(String.Format("Trader create {0}, {1}", BrokerSymbolName, _TraderID));
        }

        public void DeleteTrader(int _TraderID)
        {
            if (bDebug)
                OnFeedLogMessage(String.Format("Trader delete {0}", _TraderID));
        }

        /// <summary>
        /// Stops the engine; the resulting status change comes back through OnFeedStatus.
        /// </summary>
        public void Disconnect()
        {
            if (bDebug)
                OnFeedLogMessage(String.Format("Disconnecting from broker"));

            engine.Stop();

            if (bDebug)
                OnFeedLogMessage(String.Format("Disconnected."));
        }

        /// <summary>
        /// Passed to the engine as its log callback; messages are written to SiAuto.Main only once
        /// a host is attached.
        /// </summary>
        public void OnFeedLogMessage(String message)
        {
            if (m_adviser != null)
            {
                SiAuto.Main.LogMessage(message);
            }
        }

        /// <summary>
        /// Forwards the text to the host as an error message with the success code.
        /// </summary>
        public void OnError(String message)
        {
            if (m_adviser != null)
            {
                m_adviser.OnMessage(MTPA_MessageType.eMTPA_MT_Error, MTPA_ErrorCodes.eMTPA_EC_Success, message);
            }
        }

        /// <summary>
        /// Engine status callback. It runs only while a host is attached and only when the status
        /// differs from m_status, and m_status is updated before the switch.
        /// </summary>
        public void OnFeedStatus(ConnectionStatus status)
        {
            if (m_adviser != null && status != m_status)
            {
                m_status = status;

                switch (status)
                {
                    case ConnectionStatus.CS_DISCONNECTED:
                        // Accounts are reloaded on every new CS_CONNECTED state, so stale entries
                        // must not survive a disconnect.
                        m_account_list.Clear(); // Prepare for the next portion
                        ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnConnectionState(MTPA_ConnectionState.eMTPA_CS_Disconnected, "Disconnected");
                        break;
                    case ConnectionStatus.CS_CONNECTING:
                        ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnConnectionState(MTPA_ConnectionState.eMTPA_CS_Connecting, "Connecting...");
                        break;
                    // Accounts must be loaded before Connected is reported and before the
                    // portfolio request, because position handling maps account numbers to display
                    // names through m_account_list.
                    case ConnectionStatus.CS_CONNECTED:
                        if (bDebug)
                            OnFeedLogMessage(String.Format("Trying to get accounts"));

                        // Fetches accounts synchronously; a null or empty result with a message is
                        // shown to the host as an error, and the connection still proceeds.
                        IWCommands _actioner = new IWCommands();
                        string message = null;
                        var accounts = _actioner.GetAccounts(out message);

                        if (accounts != null)
                        {
                            if (accounts.Count > 0)
                            {
                                // Entries are keyed by account number, so a repeated number keeps
                                // the last account received.
                                accounts.ForEach(item => {
                                    m_account_list[item.number] = item;
                                });
                            }
                            else
                            {
                                if (message != null)
                                    m_adviser.OnMessage(MTPA_MessageType.eMTPA_MT_Error, MTPA_ErrorCodes.eMTPA_EC_Success, message);
                            }
                        }
                        else
                        {
                            if (message != null)
                                m_adviser.OnMessage(MTPA_MessageType.eMTPA_MT_Error, MTPA_ErrorCodes.eMTPA_EC_Success, message);
                        }

                        string acc_list = "";

                        // Builds "alias,number;" pairs for the debug log only.
                        m_account_list.ToList().ForEach(acc => { acc_list += acc.Value.alias + "," + acc.Value.number + ';'; });

                        if (bDebug)
                            OnFeedLogMessage(String.Format("Accounts received {0}", acc_list));

                        ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnConnectionState(MTPA_ConnectionState.eMTPA_CS_Connected, "Connected");

                        // The portfolio and order requests are sent only after the host knows it
                        // is connected; their results come back through OnRtData.
                        PortfolioRequest ptf_requester = new PortfolioRequest();
                        engine.Request(ptf_requester);

                        OrderRequest ord_requester = new OrderRequest();
                        engine.Request(ord_requester);
                        break;
                }
            }
        }

        /// <summary>
        /// Maps a broker order status code to host statuses. An unknown code yields an empty list,
        /// so callers report nothing for it.
        /// </summary>
        private List<MTPA_OrdrsStatus> GetOrderStatus(string status)
        {
            List<MTPA_OrdrsStatus> ord_status = new List<MTPA_OrdrsStatus>();

            if (status == "WAI") // order is approved
            {
                ord_status.Add(MTPA_OrdrsStatus.eMTPA_OS_Submitted);
            }
            else if (status == "RJB") // order is rejected
            {
                ord_status.Add(MTPA_OrdrsStatus.eMTPA_OS_Rejected);
            }
            else if (status == "ACS") // order has new status
            {
                ord_status.Add(MTPA_OrdrsStatus.eMTPA_OS_PreSubmitted);
            }
            else if (status == "RJM") // order is rejected by platform
            {
                ord_status.Add(MTPA_OrdrsStatus.eMTPA_OS_Rejected);
            }
            else if (status == "ACM") // order has new status
            {
                ord_status.Add(MTPA_OrdrsStatus.eMTPA_OS_Submitted);
            }
            else if (status == "NEX") // order is cancelled
            {
                ord_status.Add(MTPA_OrdrsStatus.eMTPA_OS_Cancelled);
            }            
            else if (status == "TEX") // order is executed
            {
                ord_status.Add(MTPA_OrdrsStatus.eMTPA_OS_Filled);
            }            
            else if (status == "PND") // order is partially executed and pending
            {
                ord_status.Add(MTPA_OrdrsStatus.eMTPA_OS_PartiallyFilled);
            }
            else if (status == "PEX") // order is partially executed and cancelled
            {
                // The only code that produces two statuses; callers report them in list order,
                // partial fill first and then cancel.
                ord_status.Add(MTPA_OrdrsStatus.eMTPA_OS_PartiallyFilled);
                ord_status.Add(MTPA_OrdrsStatus.eMTPA_OS_Cancelled);
            }

            return ord_status;
        }

        /// <summary>
        /// Engine data callback that dispatches on the exact runtime type of the list; other list
        /// types, including subclasses, are ignored. Any exception is logged and, in debug mode,
        /// shown to the host.
        /// </summary>
        public void OnRtData(object list)
        {
            if (list != null && m_adviser != null)
            {
                try
                {
                    if (list.GetType() == typeof(List<RealTimeData>))
                    {
                        var larr = list as List<RealTimeData>;

                        if (larr != null)
                        {
                            foreach (RealTimeData data in larr)
                            {
                                if (data.symbol != null)
                                {
                                    MTPA_RTPriceType rt_type;

                                    // BID and ASK map to their own price types; REALTIME and any
                                    // other field map to trade.
                                    switch (data.field)
                                    {
                                        case Field.BID:
                                            rt_type = MTPA_RTPriceType.eMTPA_RTPT_Bid;
                                            break;
                                        case Field.ASK:
                                            rt_type = MTPA_RTPriceType.eMTPA_RTPT_Ask;
                                            break;
                                        case Field.REALTIME:
                                        default:
                                            rt_type = MTPA_RTPriceType.eMTPA_RTPT_Trade;
                                            break;
                                    }

                                    // Quotes reach the host only for subscribed symbols, and
                                    // REALTIME ticks are never forwarded here.
                                    if (m_real_time_map.ContainsKey(data.symbol) && data.field != Field.REALTIME)
                                    {
                                        m_adviser.OnRealTime(data.symbol, rt_type, (double)data.price);
                                    }

                                    // Recomputes open P/L of every account holding this symbol
                                    // from the incoming quote.
                                    foreach (var acc_map in portfolio)
                                    {
                                        if (portfolio.ContainsKey(acc_map.Key) && acc_map.Value.ContainsKey(data.symbol))
                                        {
                                            try
                                            {
                                                // A long position (quantity > 0) is revalued on bids
                                                // and a short one (quantity < 0) on asks; a flat
                                                // position or other fields cause no update.
                                                if ((acc_map.Value[data.symbol].iw_position.quantity > 0 && data.field == Field.BID) ||
                                                    (acc_map.Value[data.symbol].iw_position.quantity < 0 && data.field == Field.ASK))
                                                {
                                                    // The point value comes from get_MCSymbolInfo, which
                                                    // is 0 for symbols missing from the cache, since
                                                    // only the name is filled for them.
                                                    decimal _pv = 1;

                                                    var _sym = get_MCSymbolInfo(data.symbol);
                                                    _pv = (decimal)_sym.BigPointValue;

                                                    ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnPositionUpdates(data.symbol, acc_map.Key, MTPA_PositionAttribites.eMTPA_PA_OpenPL,
                                                        (double)acc_map.Value[data.symbol].CalculatePL(data.price, _pv));
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Caught per position, so one failing position does
                                                // not stop the others or the remaining quotes.
                                                SiAuto.Main.LogException(ex);

                                                if (bDebug)
                                                    m_adviser.OnMessage(MTPA_MessageType.eMTPA_MT_Error, MTPA_ErrorCodes.eMTPA_EC_Success, ex.Message + " (" + ex.StackTrace + ")");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (list.GetType() == typeof(List<LannoViaFeedEngine.AccountListRefresh>))
                    {
                        // Sleeps 100 ms on the callback thread, then sends one empty update for
                        // each known account, using its display name.
                        Thread.Sleep(100);

                        var acc_arr = m_account_list.Select(a => IWUtils.CreateAccountName(a.Value)).ToArray();

                        foreach (string acc in acc_arr)
                        {
                            ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnAccountUpdates(acc, MTPA_AccountAttribites.eMTPA_AA_None, 0.0);
                        }
                    }
                    else if (list.GetType() == typeof(List<IWPositionItem>))
                    {
                        var larr = list as List<IWPositionItem>;

                        if (bDebug)
                            OnFeedLogMessage(String.Format("Received {0} position data", larr.Count));

                        if (larr != null)
                        {
                            foreach (IWPositionItem item in larr)
                            {
                                if (bDebug)
                                    OnFeedLogMessage(String.Format("Position data {0}, {1}, {2}, {3}, {4}", 
                                    item.symbol, item.account, item.average_price, item.quantity, item.intraday_pl));

                                // Positions are stored under the account display name when the
                                // account number is known, or under the raw account value
                                // otherwise.
                                string account_name = item.account;
                                IWAccount _account;

                                if(m_account_list.TryGetValue(account_name, out _account))
                                {
                                    account_name = IWUtils.CreateAccountName(_account);
                                }

                                // Replaces any earlier entry for the same account and symbol, so
                                // the latest snapshot wins.
                                MCPositionItem mc_item = new MCPositionItem(item);

                                if (!portfolio.ContainsKey(account_name))
                                {
                                    portfolio[account_name] = new ConcurrentDictionary<string, MCPositionItem>();
                                }

                                // The inner key is the symbol held inside the wrapped position.
                                portfolio[account_name][mc_item.iw_position.symbol] = mc_item;

                                ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnPositionUpdates(item.symbol, account_name, MTPA_PositionAttribites.eMTPA_PA_AvgEntryPrice, (double)item.average_price);
                                ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnPositionUpdates(item.symbol, account_name, MTPA_PositionAttribites.eMTPA_PA_MarketPositionValue, (int)item.quantity);
                                ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnPositionUpdates(item.symbol, account_name, MTPA_PositionAttribites.eMTPA_PA_OpenPL, (double)item.intraday_pl);

                                // Subscribes to quotes for any position symbol not yet in
                                // m_real_time_map, so open P/L can be recomputed; the request
                                // carries placeholder category and exchange with an empty time
                                // window.
                                if (!m_real_time_map.ContainsKey(item.symbol))
                                {
                                    RealTimeRequest request = new RealTimeRequest(0, item.symbol,
                                    SymbolCategory.UNDEFINED, "UNDEF", Field.REALTIME,
                                    DateTime.UtcNow, DateTime.UtcNow);

                                    engine.Request(request);
                                }
                            }
                        }
                    }
                    else if (list.GetType() == typeof(List<IWOrder>))
                    {
                        // Order updates. Each broker order is either matched to a host order id
                        // or, if new and still live, adopted as a new host order.
                        var larr = list as List<IWOrder>;

                        if (bDebug)
                            SiAuto.Main.LogDebug(String.Format("Received {0} order data", larr.Count));

                        foreach (IWOrder ord in larr)
                        {
                            if (bDebug)
                                SiAuto.Main.LogDebug(String.Format("Order data {0}, {1}, {2}, {3}, {4}, {5}, {6}",
                                ord.symbol, ord.order_id, ord.order_number, ord.place_time, ord.executed_price, ord.executed_quantity, ord.status));

                            var list_ord_status = GetOrderStatus(ord.status);

                            // ExecuteOrder takes this same lock while placing and recording an
                            // order, so an update cannot be handled between the broker returning
                            // an id and the id being stored.
                            lock (m_executed_orders)
                            {
                                int mc_id;

                                // Known broker id: report the mapped host id, with the stored
                                // order and account.
                                if (m_broker_orderid_to_mc_orderid.TryGetValue(ord.order_id, out mc_id))
                                {
                                    MTPA_SOrder3 order;

                                    SiAuto.Main.LogDebug("Order found in the map: MultiCharts ID: {0}; Broker ID: {1}", mc_id, ord.order_id);

                                    // An id present in the id map but missing from
                                    // m_executed_orders is skipped silently.
                                    if (m_executed_orders.TryGetValue(ord.order_id, out order))
                                    {
                                        try
                                        {
                                            string acc = "";

                                            // Locks are always taken in the order
                                            // m_executed_orders, then m_order_to_account_map,
                                            // matching ExecuteOrder.
                                            lock (m_order_to_account_map)
                                            {
                                                try
                                                {
                                                    // A missing account entry is reported as an empty
                                                    // string.
                                                    if (!m_order_to_account_map.TryGetValue(ord.order_id, out acc))
                                                    {
                                                        acc = "";
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    SiAuto.Main.LogException(ex);
                                                }
                                            }

                                            // One OnOrderState per mapped status; executed price
                                            // is passed for both price arguments and the broker
                                            // order number as the order text.
                                            list_ord_status.ForEach(status => {
                                                ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnOrderState(ord.symbol, acc, mc_id, order, status, (int)ord.executed_quantity,
                                                    (double)(ord.executed_price), (double)(ord.executed_price), ord.order_number.ToString(), string.Empty);
                                            });
                                        }
                                        catch (Exception ex)
                                        {
                                            SiAuto.Main.LogException(ex);

                                            if (bDebug)
                                                m_adviser.OnMessage(MTPA_MessageType.eMTPA_MT_Error, MTPA_ErrorCodes.eMTPA_EC_Success, ex.Message + " (" + ex.StackTrace + ")");
                                        }
                                    }
                                }
                                else
                                {
                                    // Unknown orders that are already cancelled, filled or
                                    // rejected are not adopted, so past orders are not reported as
                                    // new ones.
                                    bool bIgnore = list_ord_status.Contains(MTPA_OrdrsStatus.eMTPA_OS_Cancelled) ||
                                                    list_ord_status.Contains(MTPA_OrdrsStatus.eMTPA_OS_Filled) ||
                                                    list_ord_status.Contains(MTPA_OrdrsStatus.eMTPA_OS_Rejected);

                                    if (!bIgnore)
                                    {
                                        // Rebuilt from broker fields: sign "C" becomes buy and any
                                        // other sign sell, a positive order price makes it a
                                        // limit, otherwise market, always GTC entry.
                                        MTPA_SOrder3 order = new MTPA_SOrder3
                                        {
                                            Action = (ord.sign == "C") ? MTPA_OrdrActn.eMTPA_OA_Buy : MTPA_OrdrActn.eMTPA_OA_Sell,
                                            Category = (ord.order_price > 0) ? MTPA_OrdrCtgry.eMTPA_OC_Limit : MTPA_OrdrCtgry.eMTPA_OC_Market,
                                            FromEntryID = -1,
                                            Quantity = (int)ord.order_quantity,
                                            TIFType = MTPA_OrdrTimeInForce.eMTPA_TIF_GTC,
                                            Type = MTPA_OrdrType.eMTPA_OT_Entry,
                                            LimitPrice = (double)ord.order_price
                                        };

                                        // An adopted order is assigned to the first account in the
                                        // list, under its display name. If the list is empty, the
                                        // account is reported as an empty string.
                                        var first_acc = m_account_list.FirstOrDefault();
                                        string acc = first_acc.Value != null ? IWUtils.CreateAccountName(first_acc.Value) : "";
                                        // The adopted order's host id is its broker order number,
                                        // cast to int.
                                        int mc_orderid = (int)ord.order_number;

                                        // All three maps are written before reporting, so later
                                        // updates for this broker id take the known-order branch.
                                        m_order_to_account_map[ord.order_id] = acc;
                                        m_executed_orders[ord.order_id] = order;
                                        m_broker_orderid_to_mc_orderid[ord.order_id] = mc_orderid;

                                        list_ord_status.ForEach(status =>
                                        {
                                            ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnOrderState(ord.symbol, acc, mc_orderid, order, status, (int)ord.executed_quantity,
                                                (double)(ord.executed_price), (double)(ord.executed_price), ord.order_number.ToString(), string.Empty);
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    SiAuto.Main.LogException(ex);

                    if (bDebug)
                        m_adviser.OnMessage(MTPA_MessageType.eMTPA_MT_Error, MTPA_ErrorCodes.eMTPA_EC_Success, ex.Message + " (" + ex.StackTrace + ")");
                }
            }
        }

        /// <summary>
        /// OnTransactionStatus, SendNoData and OnHistoryData are engine callbacks that do nothing
        /// here.
        /// </summary>
        void OnTransactionStatus(int id, RequestMode Mode, IxteTo.DataFeeds.ConnectionStatus status)
        {
        }

        void SendNoData(int id)
        {
        }

        public void OnHistoryData(HistoryData data)
        {
        }

        /// <summary>
        /// Creates a fresh engine wired to this object's callbacks and the shared subscription map,
        /// then makes sure exactly one order thread is running.
        /// </summary>
        void OnInitialize()
        {
            engine = new LannoViaFeedEngine(
                new OnLogMessageDelegate(OnFeedLogMessage),
                new OnFeedStatusDelegate(OnFeedStatus),
                new OnRtDelegate(OnRtData),
                new OnHistoryDataDelegate(OnHistoryData),
                new OnNoDataDelegate(SendNoData),
                new OnTransactionStatusDelegate(OnTransactionStatus),
                m_real_time_map);

            // An order thread left running is stopped first: clearing bActive and enqueuing null
            // wakes the blocking Dequeue, and Join waits for it to exit.
            if (OrderThread != null && OrderThread.IsAlive)
            {
                bActive = false;
                SiAuto.Main.LogDebug("Order loop is still running. Closing it");
                m_OrderQueue.Enqueue(null);
                OrderThread.Join();
            }

            SiAuto.Main.LogDebug("Create new order queue thread");
            // bActive must be true before the thread starts, or LoopOrder would exit after its
            // first dequeued order.
            bActive = true;
            OrderThread = new Thread(LoopOrder);
            // A background thread does not keep the process alive if Uninitialize is never called.
            OrderThread.IsBackground = true;
            SiAuto.Main.LogDebug("Start new order queue thread");
            OrderThread.Start();
        }

        /// <summary>
        /// Host entry point. m_adviser is stored before OnInitialize, because the engine callbacks
        /// check it.
        /// </summary>
        public void Initialize(MTPA_HOST_ITradingPluginEvents Host)
        {
            SiAuto.Main.LogDebug("Initialize AT");

            m_adviser = Host;

            // Overwrites user, program and bDebug from settings before the engine is created.
            IWUtils.ReadSettings(out user, out program, out bDebug);

            OnInitialize();
        }

        /// <summary>
        /// Shuts the engine down first, then stops the order thread with the same null-sentinel
        /// handshake used in OnInitialize.
        /// </summary>
        void OnUninitialize()
        {
            SiAuto.Main.LogDebug("Uninitialize AT");

            engine.Shutdown();
            SiAuto.Main.LogDebug("Engine is closed down");
            engine = null;

            if (OrderThread != null && OrderThread.IsAlive)
            {
                SiAuto.Main.LogDebug("Closing order queue thread");
                bActive = false;
                m_OrderQueue.Enqueue(null);
                SiAuto.Main.LogDebug("Waiting for order queue thread");
                OrderThread.Join();
                SiAuto.Main.LogDebug("Order queue thread closed");
                OrderThread = null;
            }
        }

        /// <summary>
        /// Runs OnUninitialize before releasing the host, so nothing is still calling into
        /// m_adviser when it goes away.
        /// </summary>
        public void Uninitialize()
        {
            OnUninitialize();

            SiAuto.Main.LogDebug("Closing COM references");

            // Releases the host reference only when it is a COM object; m_adviser is then nulled,
            // so later callbacks skip reporting.
            if (!Object.ReferenceEquals(null, m_adviser) && Marshal.IsComObject(m_adviser))
            {
                Marshal.FinalReleaseComObject(m_adviser);
            }

            SiAuto.Main.LogDebug("COM references are closed");

            m_adviser = null;
        }

        public bool IsConnected
        {
            get {
                // Connected means the engine reached CS_CONNECTED, not just CS_CONNECTING.
                return m_status == ConnectionStatus.CS_CONNECTED;
            }
        }

        /// <summary>
        /// Decouples PlaceOrder from broker calls: PlaceOrder enqueues a QueuedOrder, LoopOrder
        /// dequeues it, and a null item tells the loop to stop.
        /// </summary>
        BlockingQueue m_OrderQueue = new BlockingQueue(10000);
        /// <summary>
        /// Single id source for host order ids, including the extra ids used for additional
        /// accounts.
        /// </summary>
        ReqId m_request_id = new ReqId();

        /// <summary>
        /// One pending placement: the host order id already returned to the caller, the target
        /// accounts and the order with its TIF.
        /// </summary>
        public class QueuedOrder
        {
            public int multicharts_order_id;

            public int TraderID;
            public String BrokerSymbolName;
            public String Account;

            public MTPA_SOrder3 Order;

            // TIF properties
            public MTPA_OrdrTimeInForce tif = MTPA_OrdrTimeInForce.eMTPA_TIF_DAY;
            public DateTime time_time = DateTime.UtcNow;

            /// <summary>
            /// Accounts beyond the primary one; ExecuteOrder places the same order on each of them
            /// after the primary succeeds.
            /// </summary>
            public List<String> additional_accounts_list = new List<string>();
        }

        /// <summary>
        /// The order thread and its run flag; the flag is volatile because OnInitialize and
        /// OnUninitialize clear it from other threads.
        /// </summary>
        Thread OrderThread;
        volatile bool bActive;

        /// <summary>
        /// Order thread body. It blocks on the queue, executes each QueuedOrder, and logs any
        /// exception per item so one failure does not end the loop.
        /// </summary>
        public void LoopOrder()
        {
            SiAuto.Main.LogDebug("Entering order queue loop");

            try
            {
                object obj = null;

                do
                {
                    try
                    {
                        // A null item is the stop sentinel; the loop condition ends on it, or on
                        // bActive being false after the current item.
                        obj = m_OrderQueue.Dequeue();

                        if (obj != null)
                        {
                            QueuedOrder Order = (QueuedOrder)obj;

                            Order.Order.TIFGTDDate = Order.time_time;
                            Order.Order.TIFType = Order.tif;

                            string additional_accounts = "";

                            Order.additional_accounts_list.ForEach(s => { additional_accounts += s + "; "; });

                            SiAuto.Main.LogDebug("Place order for {0}, Trader ID {1}, Account {2}, Additional accounts {3}",
                                Order.BrokerSymbolName, Order.TraderID, Order.Account, additional_accounts);

                            SiAuto.Main.LogDebug(String.Format("Place order3 {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}",
                                Order.Order.Action, Order.Order.Category, Order.Order.FromEntryID, Order.Order.LimitPrice, Order.Order.Quantity,
                                Order.Order.ReplacedOrderID, Order.Order.StopPrice, Order.Order.tag, Order.Order.TIFGTDDate, Order.Order.TIFType, Order.Order.Type));

                            if (ExecuteOrder(Order.multicharts_order_id, Order.TraderID, Order.BrokerSymbolName, Order.Account, Order.additional_accounts_list, Order.Order))
                            {
                                SiAuto.Main.LogDebug("Executed successfully");
                            }
                            else
                            {
                                SiAuto.Main.LogDebug("Executed with error");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        SiAuto.Main.LogException(e);
                    }
                }
                while (obj != null && bActive == true);

                // Orders still queued at shutdown are dropped.
                m_OrderQueue.Clear();
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }

            SiAuto.Main.LogDebug("Leaving order queue loop");
        }

        /// <summary>
        /// Sends one order to the broker for one account. Success needs a positive broker id, which
        /// is then recorded in the three order maps; failure is reported as rejected. Categories
        /// other than those handled return false and report nothing.
        /// </summary>
        private bool ExecuteOrder(int mc_orderid, int TraderID, String BrokerSymbolName, String acc, MTPA_SOrder3 Order)
        {
            bool retval = false;

            // Symbol info is used only to flag forex symbols to the broker call.
            var symbol_info = get_MCSymbolInfo(BrokerSymbolName);

            switch (Order.Category)
            {
                case MTPA_OrdrCtgry.eMTPA_OC_Limit:
                case MTPA_OrdrCtgry.eMTPA_OC_Market:
                case MTPA_OrdrCtgry.eMTPA_OC_MarketRange:
                    {
                        string _err;

                        IWCommands _actions = new IWCommands();
                        long num;
                        
                        // START thread block
                        lock (m_executed_orders)
                        {
                            lock (m_order_to_account_map)
                            {
                                // Buy is sent as "C", otherwise "V". Market orders send price 0;
                                // the limit price is passed again in the next argument. GTD sends
                                // its date, the account display name is reduced to its number, and
                                // AON, FOK and IOC share one flag.
                                num = _actions.OrderExecute(BrokerSymbolName, Order.Action == MTPA_OrdrActn.eMTPA_OA_Buy ? "C" : "V", Order.Quantity,
                                Order.Category == MTPA_OrdrCtgry.eMTPA_OC_Market ? 0 : (decimal)Order.LimitPrice, (decimal)Order.LimitPrice,
                                Order.TIFType == MTPA_OrdrTimeInForce.eMTPA_TIF_GTD, Order.TIFGTDDate, IWUtils.GetAccountNumber(acc), program, out _err,

                                (symbol_info.SymbolCategory == MTPA_MCSymbolCategories.eMTPA_MCSC_FOREX),
                                (Order.TIFType == MTPA_OrdrTimeInForce.eMTPA_TIF_AON || Order.TIFType == MTPA_OrdrTimeInForce.eMTPA_TIF_FOK || Order.TIFType == MTPA_OrdrTimeInForce.eMTPA_TIF_IOC)
                                );

                                // The maps are filled inside the locks, so OnRtData sees either
                                // nothing or all three entries.
                                if (num > 0)
                                {
                                    m_executed_orders[num] = Order;
                                    m_broker_orderid_to_mc_orderid[num] = mc_orderid;
                                    m_order_to_account_map[num] = acc;
                                }

                                SiAuto.Main.LogDebug("Execution result: MS ID {0}; Broker ID {1}", mc_orderid, num);
                            }
                        }
                        // END thread block

                        if (num < 1)
                        {
                            ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnOrderState(BrokerSymbolName, acc, mc_orderid, Order, 
                                MTPA_OrdrsStatus.eMTPA_OS_Rejected, 0, 0, 0, num.ToString(), "Order is rejected by platform or user");

                            m_adviser.OnMessage(MTPA_MessageType.eMTPA_MT_Error,
                                MTPA_ErrorCodes.eMTPA_EC_Success, String.Format("Execution error {0}, {1}", num, _err != null ? _err : string.Empty));
                        }

                        // An id of 0 or below is a failure, and is reported to the host as
                        // rejected with the broker's error text.
                        retval = num > 0;
                    }
                    break;

                // Stop orders always send their stop price; the limit price is sent only for
                // stop-limit, and 0 otherwise.
                case MTPA_OrdrCtgry.eMTPA_OC_Stop:
                case MTPA_OrdrCtgry.eMTPA_OC_StopLimit:
                    {
                        string _err;

                        IWCommands _actions = new IWCommands();
                        long num;

                        // START thread block
                        lock (m_executed_orders)
                        {
                            lock (m_order_to_account_map)
                            {
                                num = _actions.OrderStopExecute(BrokerSymbolName, Order.Action == MTPA_OrdrActn.eMTPA_OA_Buy ? "C" : "V", Order.Quantity,
                                (Order.Category == MTPA_OrdrCtgry.eMTPA_OC_StopLimit) ? (decimal)Order.LimitPrice : 0, (decimal)Order.StopPrice,
                                Order.TIFType == MTPA_OrdrTimeInForce.eMTPA_TIF_GTD, Order.TIFGTDDate, IWUtils.GetAccountNumber(acc), program, out _err,

                                (symbol_info.SymbolCategory == MTPA_MCSymbolCategories.eMTPA_MCSC_FOREX),
                                (Order.TIFType == MTPA_OrdrTimeInForce.eMTPA_TIF_AON || Order.TIFType == MTPA_OrdrTimeInForce.eMTPA_TIF_FOK || Order.TIFType == MTPA_OrdrTimeInForce.eMTPA_TIF_IOC)
                                );

                                if (num > 0)
                                {
                                    m_executed_orders[num] = Order;
                                    m_broker_orderid_to_mc_orderid[num] = mc_orderid;
                                    m_order_to_account_map[num] = acc;
                                }

                                SiAuto.Main.LogDebug("Execution result: MS ID {0}; Broker ID {1}", mc_orderid, num);
                            }
                        }
                        // END thread block

                        if (num < 1)
                        {
                            ((MTPA_HOST_ITradingPluginEvents3)m_adviser).OnOrderState(BrokerSymbolName, acc, mc_orderid, Order, 
                                MTPA_OrdrsStatus.eMTPA_OS_Rejected, 0, 0, 0, num.ToString(), "Order is rejected by platform or user");

                            m_adviser.OnMessage(MTPA_MessageType.eMTPA_MT_Error,
                                MTPA_ErrorCodes.eMTPA_EC_Success, String.Format("Execution error {0}, {1}", num, _err != null ? _err : string.Empty));
                        }

                        retval = num > 0;
                    }
                    break;
            }

            return retval;
        }

        /// <summary>
        /// Places the order on the primary account first. Additional accounts are tried only if
        /// that succeeds, each under a fresh id, and their results do not change the return value.
        /// </summary>
        private bool ExecuteOrder(int mc_orderid, int TraderID, String BrokerSymbolName, String acc, List<String> additional_accounts, MTPA_SOrder3 Order)
        {
            bool retval = false;

            if (ExecuteOrder(mc_orderid, TraderID, BrokerSymbolName, acc, Order))
            {
                if (additional_accounts != null)
                {
                    additional_accounts.ForEach(a => ExecuteOrder(m_request_id.GetNewId, TraderID, BrokerSymbolName, a, Order));
                }

                retval = true;
            }

            return retval;
        }

        /// <summary>
        /// Resolves account, TIF and GTD date, enqueues the order and returns its host id at once;
        /// a later rejection arrives through OnOrderState, not through this return value.
        /// </summary>
        public int PlaceOrder(int TraderID, string BrokerSymbolName, string Account, object AddParams, MTPA_SOrder3 Order)
        {
            int retval;

            try
            {
                // Optional parameters
                SAdditionalParams AP = new SAdditionalParams();

                // The trader's stored parameters arrive as a byte array; AddParams that is not a
                // byte[] is passed as null.
                AP.Deserialize(AddParams as Byte[]);

                // Additional accounts
                List<String> additional = new List<String>();

                String act;

                // An empty or null Account falls back to the stored account, or to "" when none is
                // stored.
                if (Account == null || (Account != null && Account.Length == 0))
                {
                    if (AP.Account == null)
                        AP.Account = "";
                    act = AP.Account;
                }
                else
                {
                    act = Account;
                }

                // Additional accounts exclude the primary and empty names: with act "A1" and
                // stored ["A1", "", "A2"], only "A2" is kept.
                if (AP.GetAdditionalAccounts() != null)
                {
                    foreach (string ad in AP.GetAdditionalAccounts())
                    {
                        if (ad != act && ad != "")
                        {
                            additional.Add(ad);
                        }
                    }
                }

                // Set TIF from Additional Parameters
                if (Order.TIFType == 0 ||
                    Order.TIFType == MTPA_OrdrTimeInForce.eMTPA_TIF_Unsupported)
                {
                    // A missing TIF takes the stored TimeInForce when the parameters carry an
                    // additional-accounts list, and DAY otherwise.
                    if (AP.GetAdditionalAccounts() != null)
                    {
                        Order.TIFType = (MTPA_OrdrTimeInForce)AP.TimeInForce;
                    }
                    else
                    {
                        Order.TIFType = MTPA_OrdrTimeInForce.eMTPA_TIF_DAY;
                    }
                }

                // A GTD date already in the past is replaced by the stored date; if that is also
                // past or cannot be decoded, the current time is used.
                if (Order.TIFType == MTPA_OrdrTimeInForce.eMTPA_TIF_GTD &&
                    Order.TIFGTDDate < DateTime.UtcNow)
                {
                    try
                    {
                        Order.TIFGTDDate = DateTime.FromBinary(AP.time);

                        if (Order.TIFGTDDate < DateTime.UtcNow)
                        {
                            Order.TIFGTDDate = DateTime.UtcNow;
                        }
                    }
                    catch (Exception e)
                    {
                        SiAuto.Main.LogException(e);
                        Order.TIFGTDDate = DateTime.UtcNow;
                    }
                }

                if (bDebug)
                {
                    OnFeedLogMessage(String.Format("Trying to place order3 {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}",
                    Order.Action, Order.Category, Order.FromEntryID, Order.LimitPrice, Order.Quantity, Order.ReplacedOrderID, Order.StopPrice, Order.tag,
                    Order.TIFGTDDate, Order.TIFType, Order.Type));

                    if (additional.Count > 0)
                    {
                        string additional_accounts = "";

                        additional.ForEach(s => { additional_accounts += s + "; "; });

                        SiAuto.Main.LogDebug("Additional accounts: {0}", additional_accounts);
                    }
                }

                QueuedOrder queued_order = new QueuedOrder();

                queued_order.Account = act;
                queued_order.BrokerSymbolName = BrokerSymbolName;
                // The same id is later passed to ExecuteOrder as the host order id and becomes the
                // key in m_broker_orderid_to_mc_orderid, which lets CancelOrder and OnRtData find
                // the order.
                queued_order.multicharts_order_id = m_request_id.GetNewId;
                queued_order.Order = Order;
                queued_order.tif = Order.TIFType;
                queued_order.time_time = Order.TIFGTDDate;
                queued_order.TraderID = TraderID;

                if(additional != null && additional.Count > 0)
                    queued_order.additional_accounts_list.AddRange( additional );

                // After this point the order is handled only on the order thread.
                m_OrderQueue.Enqueue(queued_order);

                retval = queued_order.multicharts_order_id;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);

                m_adviser.OnMessage(MTPA_MessageType.eMTPA_MT_Error, MTPA_ErrorCodes.eMTPA_EC_Success, String.Format(
                                    "Execution exception: {0}", ex.Message));

                // -1 tells the host the order was not queued; the exception text has already been
                // sent as an error message.
                retval = -1;
            }

            return retval;
        }

        #region MTPA_ITPSerializable

        /// <summary>
        /// Connection and trader parameters are kept as opaque byte arrays; each method returns a
        /// fresh copy of the input.
        /// </summary>
        public object DeSerializeConnectionParams(byte[] Stream)
        {
            byte[] copy_params = new byte[Stream.Length];
            Stream.CopyTo(copy_params, 0);
            return copy_params;
        }

        public object DeSerializeTraderAdditionalParams(byte[] Stream)
        {
            SiAuto.Main.LogDebug("Deserialize additional params from {0} stream", Stream.Length);

            byte[] copy_params = new byte[Stream.Length];
            Stream.CopyTo(copy_params, 0);
            return copy_params;
        }

        public byte[] SerializeConnectionParams(object Val)
        {
            try
            {
                // If Val is not a byte array the cast yields null, the length access throws, and
                // the catch makes the method return null.
                byte[] copy_params = new byte[(Val as byte[]).Length];
                (Val as byte[]).CopyTo(copy_params, 0);
                return copy_params;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        public byte[] SerializeTraderAdditionalParams(object Val)
        {
            try
            {
                byte[] copy_params = new byte[(Val as byte[]).Length];
                (Val as byte[]).CopyTo(copy_params, 0);
                return copy_params;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Account display names built by IWUtils.CreateAccountName; these are the names positions
        /// and orders are reported under.
        /// </summary>
        public string[] Accounts
        {
            get {
                if (bDebug)
                    OnFeedLogMessage(String.Format("Accounts"));

                return m_account_list.Select(a => IWUtils.CreateAccountName(a.Value)).ToArray();
            }
        }

        /// <summary>
        /// Account aliases, one per entry of m_account_list.
        /// </summary>
        public string[] AccountNames
        {
            get
            {
                if (bDebug)
                    OnFeedLogMessage(String.Format("AccountNames"));

                return m_account_list.Select(a => a.Value.alias).ToArray();
            }
        }

        /// <summary>
        /// DAY and GTD are offered for every order category.
        /// </summary>
        public int[] get_SupportedTIFs(MTPA_OrdrCtgry OrderCategory)
        {
            int[] TifList = { (int)MTPA_OrdrTimeInForce.eMTPA_TIF_DAY, (int)MTPA_OrdrTimeInForce.eMTPA_TIF_GTD };
            return TifList;
        }

        public void RequestUpdates(MTPA_UpdatableItems _update_cat)
        {
            if (bDebug)
                OnFeedLogMessage(String.Format("RequestUpdates"));
        }

        /// <summary>
        /// Only sets the disposed flag; repeated calls return early.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;

            disposed = true;
        }

        volatile bool disposed;

        /// <summary>
        /// Both ModifyOrder overloads throw, and ModifiableFields reports no modifiable fields.
        /// </summary>
        public void ModifyOrder(int TraderId, int OrderID, string BrokerSymbolName, string Account, object AdditionalParams, MTPA_SOrder Order, MTPA_ModifiableOrderFields fFields)
        {
            throw new NotSupportedException("Order modification is not supported");
        }

        public MTPA_ModifiableOrderFields ModifiableFields
        {
            get { return 0; }
        }

        public void ModifyOrder(int TraderId, int OrderID, string BrokerSymbolName, string Account, object AdditionalParams, MTPA_SOrder2 Order, MTPA_ModifiableOrderFields fFields)
        {
            throw new NotSupportedException("Order modification is not supported");
        }

       /// <summary>
       /// Properties dialog class registered under the GUID returned by PropertyWindowCLSID; it
       /// reads and writes the trader's additional parameters through the host.
       /// </summary>
       [Guid("3036d70f-fbd3-48b3-aebc-bf2331157d69")]
       [ClassInterface(ClassInterfaceType.AutoDual)]
       public class MCTP_PluginPropertiesWindow : MTPA_ITradingPluginPropertiesWindow
       {
           /// <summary>
           /// Sets the engine's header-parsing option, initializes logging from settings and
           /// registers this class's assembly resolver; a failed registration is logged.
           /// </summary>
           public MCTP_PluginPropertiesWindow()
           {
               LannoViaFeedEngine.SetAllowUnsafeHeaderParsing();

               bool bDebug;
               String user, password;

               IWUtils.ReadSettings(out bDebug, out user, out password);

               SiLogHelper.TryInitializeLog("AlvoLin", user, bDebug);

               try
               {
                   AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);
               }
               catch (Exception ex)
               {
                   SiAuto.Main.LogException(ex);
               }
           }

           /// <summary>
           /// Stores default parameters only when the host has none. It returns true when defaults
           /// were attempted, even if authentication or the account fetch failed and was only
           /// logged, and false otherwise.
           /// </summary>
           public bool SetDefaultProperties(MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo MCSymbolInfo)
           {
               if (Host.TraderAdditionalParams == null)
               {
                   SiAuto.Main.LogDebug("Set default parameters");

                   try
                   {
                       String user, password;
                       bool bDebug;

                       IWUtils.ReadSettings(out user, out password, out bDebug);

                       IWCommands _actioner = new IWCommands();

                       _actioner.CallAuthenficate(user, password);

                       String error;

                       var accounts = _actioner.GetAccounts(out error);

                       // The first account returned becomes the default, with DAY and the current
                       // time; with no accounts the account is stored as "".
                       if (accounts.Count > 0)
                           set_conn_params(Host, IWUtils.CreateAccountName(accounts[0]), null, MTPA_OrdrTimeInForce.eMTPA_TIF_DAY, DateTime.UtcNow);
                       else
                           set_conn_params(Host, "", null, MTPA_OrdrTimeInForce.eMTPA_TIF_DAY, DateTime.UtcNow);
                   }
                   catch (Exception ex)
                   {
                       SiAuto.Main.LogException(ex);
                   }

                   return true;
               }

               return false;
           }

           /// <summary>
           /// Shows the settings dialog prefilled from stored parameters and saves the choices on
           /// OK. Cancel or any error ends in a COMException rather than a false return.
           /// </summary>
           public bool ShowProperties(ulong ParentHWND, MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo MCSymbolInfo)
           {
               bool retval = false;

               try
               {
                   String sOA = "";
                   String[] sAOAA = null;
                   int tif = (int)MTPA_OrdrTimeInForce.eMTPA_TIF_DAY;
                   DateTime tif_time = DateTime.UtcNow;

                   Boolean bDebugLogging;
                   String iw_log_path, iw_safe_ini_file_path;

                   IWUtils.ReadSettings(out iw_log_path, out iw_safe_ini_file_path, out bDebugLogging);

                   IWCommands _actioner = new IWCommands();

                   String errorString;
                   List<IWAccount> acc_list = null;

                   // Login or account fetch failures are ignored, which leaves the dialog's
                   // account list empty.
                   try
                   {
                       _actioner.CallAuthenficate(iw_log_path, iw_safe_ini_file_path);
                       acc_list = _actioner.GetAccounts(out errorString);
                   }
                   catch (Exception ex)
                   {
                   }

                   if (Host.TraderAdditionalParams != null)
                   {
                       SAdditionalParams AP = new SAdditionalParams();

                       if (Host.TraderAdditionalParams != null)
                           AP.Deserialize(Host.TraderAdditionalParams as Byte[]);

                       sOA = AP.Account;
                       if (AP.GetAdditionalAccounts() != null)
                           sAOAA = AP.GetAdditionalAccounts().ToArray();
                       else
                           sAOAA = null;
                       // A stored TimeInForce of 0 is shown as DAY.
                       tif = AP.TimeInForce == 0 ? (int)MTPA_OrdrTimeInForce.eMTPA_TIF_DAY : AP.TimeInForce;

                       try
                       {
                           // A stored time that cannot be decoded from its binary form falls back
                           // to now.
                           tif_time = DateTime.FromBinary(AP.time);
                       }
                       catch (Exception ex)
                       {
                           tif_time = DateTime.UtcNow;
                       }
                   }
                   else
                   {
                       sOA = "";
                       sAOAA = null;
                       tif = (int)MTPA_OrdrTimeInForce.eMTPA_TIF_DAY;
                       tif_time = DateTime.UtcNow;
                   }

                   SiAuto.Main.LogDebug("{0}", tif_time);

                   Settings SettDlg = new Settings(
                       sOA,
                       sAOAA,
                       tif,
                       acc_list != null ? acc_list.Select(a => IWUtils.CreateAccountName(a)).ToList<string>() : new List<string>(),
                       tif_time
                       );

                   if (SettDlg.ShowDialog(NativeWindow.FromHandle((IntPtr)ParentHWND)) == DialogResult.OK)
                   {
                       SiAuto.Main.LogDebug("{0}", SettDlg.date);

                       set_conn_params(Host, SettDlg.acc, SettDlg.add_acc, (MTPA_OrdrTimeInForce)SettDlg.tif, SettDlg.date);

                       retval = true;
                   }
               }
               catch (Exception ex)
               {
                   SiAuto.Main.LogException(ex);
               }

               // Cancel and caught errors both reach here with retval false and are raised to the
               // host as a COM exception.
               if (!retval)
                   throw new System.Runtime.InteropServices.COMException(String.Empty, 1);

               return retval;
           }

           /// <summary>
           /// Writes both parameter blocks to the host. The connection block carries only port 0;
           /// the trader block carries account, additional accounts, TIF and date.
           /// </summary>
           static void set_conn_params(MTPA_HOST_ITradingPlugin Host, String Account, String[] AdditionalAccounts, MTPA_OrdrTimeInForce TimeInForce, DateTime tif_time)
           {
               SAdditionalParams AP = new SAdditionalParams();

               SConnectionParams CP = new SConnectionParams();

               CP.port = 0;

               // A null or empty account is stored as "", and null or empty additional accounts as
               // an empty array.
               AP.Account = (!Object.ReferenceEquals(null, Account) && 0 < Account.Length) ? Account : "";
               if (AdditionalAccounts == null || (AdditionalAccounts != null && AdditionalAccounts.Length == 0))
                   AP.SetAdditionalAccounts(new String[] { });
               else
                   AP.SetAdditionalAccounts(AdditionalAccounts);

               AP.TimeInForce = (int)TimeInForce;

               try
               {
                   // A past date is clamped to now before being stored with ToBinary, so a stored
                   // GTD date is never earlier than the moment it was saved.
                   if (tif_time < DateTime.UtcNow)
                       tif_time = DateTime.UtcNow;

                   AP.time = tif_time.ToBinary();
               }
               catch (Exception ex)
               {
                   tif_time = DateTime.UtcNow;
               }

               SiAuto.Main.LogDebug("Assigning additional params: {0}, {1} (underlying {4}), {2}, {3}", AP.Account,
               AP.GetAdditionalAccounts(), AP.TimeInForce, AP.time, AdditionalAccounts != null ? AP._AdditionalAccounts : "NULL");

               try
               {
                   // Serialization or host assignment errors are logged and leave the host's
                   // earlier values in place.
                   Host.TraderAdditionalParams = AP.Serialize();
                   Host.ConnectionParams = CP.Serialize();
               }
               catch (Exception ex)
               {
                   SiAuto.Main.LogException(ex);
               }
           }

           /// <summary>
           /// Resolves assemblies from the folder of the executing assembly: a name without a dot
           /// maps to that folder plus the name and ".dll", and any dotted name returns null.
           /// </summary>
           public static System.Reflection.Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
           {
               System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

               string appPath = executingAssembly.Location;
               string folderPath = System.IO.Path.GetDirectoryName(appPath);

               System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName(args.Name);

               string path = "";

               if (!assemblyName.Name.Contains('.'))
               {
                   if (assemblyName.Name != args.Name)
                   {
                       path = System.IO.Path.Combine(folderPath, assemblyName.Name + ".dll");
                   }
                   else
                   {
                       path = System.IO.Path.Combine(folderPath, args.Name + ".dll");
                   }
               }

               SiAuto.Main.LogDebug("Resolving assembly {0}: Resolved as {1}", args.Name, path);

               // Returning null lets other resolvers or the default load failure take over.
               if (path.Length == 0)
                   return null;

               System.Reflection.Assembly myDll = System.Reflection.Assembly.LoadFile(path);

               return myDll;
           }
       };

       #region MTPA_ITraderPropertiesInfo

        /// <summary>
        /// Reads a trader property from the serialized additional parameters; only the account is
        /// supported, and any other property throws NotSupportedException.
        /// </summary>
        public object get_Property(int TraderId, object _additional_params, MTPA_TraderProperties _property)
        {
            if (bDebug)
                OnFeedLogMessage(String.Format("get_Property"));

            SAdditionalParams AP = new SAdditionalParams();

            AP.Deserialize(_additional_params as Byte[]);

            switch (_property)
            {
                case MTPA_TraderProperties.eMTPA_TP_Account:
                    return AP.Account;
                default:
                    throw new NotSupportedException("Unsupported property " + _property);
            }
        }

        #endregion
    }
}
