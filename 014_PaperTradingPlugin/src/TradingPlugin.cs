/*
 * Connects a host's COM trading-plugin interfaces to a paper-trading broker created through
 * EngineWrapper. Initialize must run first: it stores the host callbacks and creates the broker
 * and the persistence proxy, which later calls use. Connect parses the connection string, connects
 * the broker and attaches handlers for its price, order, position and account events. Those
 * handlers forward each change to the host, and Disconnect detaches them. Place, modify and cancel
 * calls go straight to the broker. When no account is given, one comes from the additional params,
 * or else the first stored account is used.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ATPluginInterfaceInterop;
using MTPA_Helper;
using PaperTrading;
using Utils = PaperTrading.Utils;

namespace PaperTrading.Plugin
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("3B804379-F133-473c-8153-647ACACD0FE2")]
    [ProgId("MC.PaperTradingPlugin.1")]
    public partial class TradingPlugin : MTPA_ITradingPlugin3,
        MTPA_ITradingPluginOrders3Modify,
        MTPA_ITradingPluginInfo3,
        MTPA_ITradingPluginSymbology3,
        MTPA_IPluginPropertiesInfo,
        MTPA_ITraderPropertiesInfo,
        IPluginNativeChannel,
        IDataFeedProvider
    {
        public object TraderAdditionalParams { get; set; }

        /// <summary>
        /// Holds the last market position sent to the host for each account and symbol.
        /// Positions_Changed compares against it to tell a reduced or reversed position from a new
        /// or grown one. Disconnect empties it.
        /// </summary>
        private readonly Dictionary<PositionKey, long> m_positions = new Dictionary<PositionKey, long>();

        // HOST events handlers
        private MTPA_HOST_ITradingPluginEvents m_adviser;
        /// <summary>
        /// Set with an 'as' cast, so it is null when the host does not implement the version-3
        /// interface. Account, position, order and connection callbacks go through it; the
        /// real-time price handlers use m_adviser instead.
        /// </summary>
        private MTPA_HOST_ITradingPluginEvents3 m_adviser3;

        // real broker implementor
        private IBroker m_broker;
        /// <summary>
        /// Set through PluginConnectionParams. Connect reads DataID from it and DataFeed reads
        /// DataSource.
        /// </summary>
        private ConnectionParams m_conn_params;

        /// <summary>
        /// Created in Initialize. Until then Accounts returns an empty array.
        /// </summary>
        private PersistantDataProxy m_persist_data = null;

        public TradingPlugin()
        {
            IsConnected = false;
        }
        #region MTPA_ITradingPlugin members
        public void Initialize(MTPA_HOST_ITradingPluginEvents Host)
        {
            BugSlayerClientNET.BSClientNET.Activate();

            // Both host references are kept so that Uninitialize can release each of them.
            m_adviser = Host;
            m_adviser3 = Host as MTPA_HOST_ITradingPluginEvents3;
            // create underlying broker
            m_broker = EngineWrapper.CreateBroker(this);

            // create persitency proxy
            m_persist_data = new PersistantDataProxy(m_broker);

            // set modifiable fields flag
            ModifiableFields = MTPA_ModifiableOrderFields.fPrice | MTPA_ModifiableOrderFields.fQty;
            }

        /// <summary>
        /// Releases both host COM references and disposes the broker. m_broker is null afterwards,
        /// so any broker call made after this throws NullReferenceException.
        /// </summary>
        public void Uninitialize()
        {
            Utils.FinalReleaseComRef(ref m_adviser);
            Utils.FinalReleaseComRef(ref m_adviser3);

            m_broker.Dispose();
            m_broker = null;
        }
        public void Connect(object Params)
        {
            // Stores the connection params first, because the broker connect below reads
            // m_conn_params. Null params give ConnectionParams.DEFAULT.
            PluginConnectionParams = Params;

            // connect broker
            m_broker.Connect(m_conn_params.DataID);

            // Disconnect removes exactly these handlers. Calling Connect twice without a
            // Disconnect in between attaches every handler twice, and the host then gets each
            // event twice.
            m_broker.SymbolDataProvider.OnAsk += SymbolDataProvider_OnAsk;
            m_broker.SymbolDataProvider.OnBid += SymbolDataProvider_OnBid;
            m_broker.SymbolDataProvider.OnTrade += SymbolDataProvider_OnTrade;

            m_broker.Orders.Changed += Orders_Changed;
            m_broker.Positions.Changed += Positions_Changed;
            m_broker.Accounts.Changed += Accounts_Changed;

            IsConnected = true;

            // The logged-in state is reported only after all handlers are attached and IsConnected
            // is set.
            m_adviser3.OnConnectionState(MTPA_ConnectionState.CS_Loggedin, "Connected to Paper Trading");
        }
        /// <summary>
        /// Handle account changes events
        /// </summary>
        /// <param name="_items"></param>
        private void Accounts_Changed(params Account[] _items)
        {
            // Balance, equity and open P/L go as numeric attributes. Currency and a hidden
            // simulation flag go as named string attributes.
            foreach (var acc in _items)
            {
                m_adviser3.OnAccountUpdates(acc.ID, MTPA_AccountAttribites.AA_Balance, acc.Balance);
                m_adviser3.OnAccountUpdates(acc.ID, MTPA_AccountAttribites.AA_Equity, acc.Equity);
                m_adviser3.OnAccountUpdates(acc.ID, MTPA_AccountAttribites.AA_OpenPositions, acc.OpenPL);
                // update currency
                m_adviser3.OnAccountUpdatesEx(acc.ID, "Currency", acc.Currency);
                m_adviser3.OnAccountUpdatesEx(acc.ID, "#hidden:isSim", "true");
            }
        }
        /// <summary>
        /// Handle position changes
        /// </summary>
        /// <param name="_items"></param>
        private void Positions_Changed(params Position[] _items)
        {
            foreach (var pos in _items)
            {
                // The same string is both the symbol name sent to the host and half of the map
                // key.
                var symbol = SymbolInfo.asString(pos.Symbol.Info);

                var pkey = new PositionKey
                               {
                                   Account = pos.AccountName,
                                   Symbol = symbol
                               };
                long last_mp;
                // A known key means an update was already sent. Realized P/L is sent when the
                // position shrank or flipped sign, e.g. 5 to 2 (|5| > |2|) or 5 to -3 (signs
                // differ). A position that grew or kept its size sends 0 instead, e.g. 2 to 5 or 5
                // to 5, and so does a change from 0 to 3.
                if (m_positions.TryGetValue(pkey, out last_mp))
                {
                    // MP was updated, send realized PnL
                    if (Math.Abs(last_mp) > Math.Abs(pos.MP) ||
                        last_mp != 0 && Math.Sign(last_mp) != Math.Sign(pos.MP))
                    {
                        m_adviser3.OnPositionUpdates2(symbol, pos.AccountName, MTPA_PositionAttribites.PA_RealizedProfitLoss,
                                                      pos.RealizedPL, CurrencyCodeToString(pos.Symbol.Info.SymbolCurrency));
                    }
                    else
                    {
                        // clear realized pnl for new position
                        m_adviser3.OnPositionUpdates2(symbol, pos.AccountName, MTPA_PositionAttribites.PA_RealizedProfitLoss,
                                                      0d, CurrencyCodeToString(pos.Symbol.Info.SymbolCurrency));
                    }
                    // Market position is re-sent only when its size changed. A key seen for the
                    // first time always sends it in the else branch below.
                    if (last_mp != pos.MP)
                    {
                        m_adviser3.OnMarketPosition(symbol, pos.AccountName, pos.MP, pos.AvgPrice);
                        System.Diagnostics.Trace.TraceInformation("Positions_Changed symbol={0}, Acc={1}, MP={2}, Avg={3}", symbol, pos.AccountName, pos.MP, pos.AvgPrice);
                    }
                }
                else
                {
                    m_adviser3.OnMarketPosition(symbol, pos.AccountName, pos.MP, pos.AvgPrice);
                    System.Diagnostics.Trace.TraceInformation("Positions_Changed symbol={0}, Acc={1}, MP={2}, Avg={3}", symbol, pos.AccountName, pos.MP, pos.AvgPrice);
                    }

                // update unrealized PL 
                m_adviser3.OnPositionUpdates2(symbol, pos.AccountName, MTPA_PositionAttribites.PA_UnrealizedProfitLoss, pos.OpenPL, CurrencyCodeToString(pos.Symbol.Info.SymbolCurrency));

                // store MP
                m_positions[pkey] = pos.MP;
            }
        }
        /// <summary>
        /// Helper method. Converts a currency code to its string name
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string CurrencyCodeToString(MTPA_MCSymbolCurrency code)
        {
            // Any code not listed here gives "None".
            switch (code)
            {
                case MTPA_MCSymbolCurrency.cr_USD:
                    return "USD";
                case MTPA_MCSymbolCurrency.cr_EUR:
                    return "EUR";
                case MTPA_MCSymbolCurrency.cr_AUD:
                    return "AUD";
                case MTPA_MCSymbolCurrency.cr_GBP:
                    return "GBP";
                case MTPA_MCSymbolCurrency.cr_NZD:
                    return "NZD";
                case MTPA_MCSymbolCurrency.cr_CAD:
                    return "CAD";
                case MTPA_MCSymbolCurrency.cr_CHF:
                    return "CHF";
                case MTPA_MCSymbolCurrency.cr_HKD:
                    return "HKD";
                case MTPA_MCSymbolCurrency.cr_JPY:
                    return "JPY";
                case MTPA_MCSymbolCurrency.cr_NOK:
                    return "NOK";
                case MTPA_MCSymbolCurrency.cr_SEK:
                    return "SEK";
                case MTPA_MCSymbolCurrency.cr_SGD:
                    return "SGD";
                case MTPA_MCSymbolCurrency.cr_TRY:
                    return "TRY";
                case MTPA_MCSymbolCurrency.cr_ZAR:
                    return "ZAR";
                default:
                    return "None";
            }
        }
        /// <summary>
        /// Handle order state changes
        /// </summary>
        /// <param name="_items"></param>
        private void Orders_Changed(params Order[] _items)
        {
            foreach (var order in _items)
            {
                // Each changed order is sent with its current status, filled count and average and
                // last fill prices, with an empty report string, and then written to the trace.
                m_adviser3.OnOrderState(SymbolInfo.asString(order.Symbol.Info), order.AccountName, order.OrderID, order.Info, order.Status,
                    order.FilledContracts, order.AvgFillPrice, order.LastFillPrice, order.ID, "" /*report*/);
                System.Diagnostics.Trace.TraceInformation("Orders_Changed Sym={0} Acc={1} OrderId={2} Order={3} Status={4} Filled={5} Avg={6} Last={7} ID={8}",
                                        SymbolInfo.asString(order.Symbol.Info), order.AccountName, order.OrderID, order.Info.Type.ToString() + order.Info.Action.ToString() + " " + order.Info.Category.ToString(), order.Status,
                    order.FilledContracts, order.AvgFillPrice, order.LastFillPrice, order.ID);
            }
        }

        /// <summary>
        /// Undoes Connect. Clearing the map makes the next position update for every key count as
        /// new. Each handler Connect added is removed before the broker disconnects, and the host
        /// is then told it is logged out.
        /// </summary>
        public void Disconnect()
        {
            // clear map
            m_positions.Clear();

            // de-attach events handlers
            m_broker.Accounts.Changed -= Accounts_Changed;
            m_broker.Positions.Changed -= Positions_Changed;
            m_broker.Orders.Changed -= Orders_Changed;

            m_broker.SymbolDataProvider.OnAsk -= SymbolDataProvider_OnAsk;
            m_broker.SymbolDataProvider.OnBid -= SymbolDataProvider_OnBid;
            m_broker.SymbolDataProvider.OnTrade -= SymbolDataProvider_OnTrade;

            // disconnect from broker
            m_broker.Disconnect();
            IsConnected = false;
            
            m_adviser3.OnConnectionState(MTPA_ConnectionState.CS_Loggedout, "Disconnected from Paper Trading");
        }

        /// <summary>
        /// This method not used in my plugin
        /// </summary>
        /// <param name="BrokerSymbolName"></param>
        /// <param name="_TraderID"></param>
        public void CreateTrader(string BrokerSymbolName, int _TraderID)
        {
            // Nothing do do, no traders
        }

        /// <summary>
        /// This method not used in my plugin
        /// </summary>
        /// <param name="_TraderID"></param>
        public void DeleteTrader(int _TraderID)
        {
            // Nothing do do, no traders
        }

        public void CancelOrder(int TraderId, int OrderID)
        {
            // TraderId is ignored; the broker cancels by order ID alone.
            m_broker.CancelOrder(OrderID);
        }

        public bool IsConnected { get; private set; }
        #endregion

        #region MTPA_ITradingPlugin3 implementation
        /// <summary>
        /// A null value, or params without a default account, gives the first stored account.
        /// Accounts[0] throws when no account data is stored.
        /// </summary>
        private string AccountFromAddParams(object _add_params)
        {
            if (_add_params != null)
            {
                // The params are cast to string, as DeSerializeTraderAdditionalParams produces
                // them. Any other type throws InvalidCastException.
                var ap = AdditionalParams.FromString((string)_add_params);
                if (!string.IsNullOrEmpty(ap.DefaultAccount))
                    return ap.DefaultAccount;
            } 
            return Accounts[0];
        }
        public int PlaceOrder(int TraderId, string BrokerSymbolName, string Account, object _add_params, MTPA_SOrder3 Order)
        {
            var account = Account;
            // Only a null or empty Account triggers the fallback. Otherwise the host's account is
            // used as given.
            if (string.IsNullOrEmpty(Account))
            {
                account = AccountFromAddParams(_add_params);
            }

            // The symbol string is parsed into the host symbol struct and wrapped in an
            // Instrument. The order ID the broker returns goes back to the host.
            var orderid = m_broker.PlaceOrder(new Instrument(SymbolInfo.asStruct(BrokerSymbolName)), account, Order);
            // This logs the Account argument, so the line shows an empty account whenever the
            // fallback chose one.
            System.Diagnostics.Trace.TraceInformation("PlaceOrder Sym={0} Acc={1} Order={2}, Res={3}",
                BrokerSymbolName, Account, Order.Type.ToString() + Order.Action.ToString() + " " + Order.Category.ToString(), orderid);
            return orderid;
        }
        /// <summary>
        /// Plugin request initial update of particular updatebale item
        /// </summary>
        /// <param name="_update_cat"></param>
        public void RequestUpdates(MTPA_UpdatableItems _update_cat)
        {
            // Each handled category asks the matching broker collection to re-send its updates.
            // Position strategies, and any category not listed, only write the trace line.
            switch (_update_cat)
            {
                case MTPA_UpdatableItems.UI_Accounts:
                    m_broker.Accounts.RequestUpdates();
                    break;
                case MTPA_UpdatableItems.UI_OpenPositions:
                    m_broker.Positions.RequestUpdates();
                    break;
                case MTPA_UpdatableItems.UI_WorkingOrders:
                    m_broker.Orders.RequestUpdates();
                    break;
                case MTPA_UpdatableItems.UI_PositionStrategies:
                    break;
            }
            System.Diagnostics.Trace.TraceInformation("RequestUpdates {0}", _update_cat);
        }
        #endregion

        #region MTPA_ITradingPluginOrdersModify members
        /// <summary>
        /// Set in Initialize to price and quantity.
        /// </summary>
        public MTPA_ModifiableOrderFields ModifiableFields { get; private set; }
        #endregion

        #region MTPA_ITradingPluginOrders3Modify implementation
        public void ModifyOrder(int TraderId, int OrderID, string BrokerSymbolName, string Account, object AdditionalParams, MTPA_SOrder3 Order, MTPA_ModifiableOrderFields fFields)
        {
            System.Diagnostics.Trace.TraceInformation("ModifyOrder Sym={0} Acc={1} Order={2}, OrderID={3}",
                BrokerSymbolName, Account, Order.Type.ToString() + Order.Action.ToString() + " " + Order.Category.ToString(), OrderID);
            // The broker gets only the order ID, the new order values and the fields flag.
            // TraderId and the additional params are ignored, and the symbol and account only
            // appear in the trace.
            m_broker.ModifyOrder(OrderID, Order, fFields);
        }
        #endregion

        #region MTPA_ITradingPluginInfo implementation
        public MTPA_OrdrsProcessingBasis OrdresProcessingBasis
        {
            get { return MTPA_OrdrsProcessingBasis.MTPA_OrdrsProcessingBasis_Account; }
        }
        #endregion

        
        public string PropertyWindowCLSID
        {
            get { return "{853C77AE-21BD-4205-AF76-A3FC8BC738DF}"; }
        }

        public void RequestMarketPosition(string BrokerSymbolName)
        {
        }

        #region MTPA_ITradingPluginSymbology2 implementation
        public void SubscribeToRT(string BrokerSymbolName)
        {
            // Prices for subscribed symbols reach the host through the three handlers below, which
            // are attached only between Connect and Disconnect.
            m_broker.SymbolDataProvider.Subscribe(BrokerSymbolName);
        }
        /// <summary>
        /// These handlers forward through m_adviser, the base host interface, so real-time prices
        /// work even when the version-3 cast gave null.
        /// </summary>
        private void SymbolDataProvider_OnTrade(string symbol, double value)
        {
            m_adviser.OnRealTime(symbol, MTPA_RTPriceType.RTP_Trade, value);
        }
        private void SymbolDataProvider_OnBid(string symbol, double value)
        {
            m_adviser.OnRealTime(symbol, MTPA_RTPriceType.RTP_Bid, value);
        }
        private void SymbolDataProvider_OnAsk(string symbol, double value)
        {
            m_adviser.OnRealTime(symbol, MTPA_RTPriceType.RTP_Ask, value);
        }
        public void UnsubscribeFromRT(string BrokerSymbolName)
        {
            m_broker.SymbolDataProvider.Unsubscribe(BrokerSymbolName);
        }
        #endregion

        #region MTPA_ITradingPluginSymbology implementation
        public MTPA_MCSymbolCategories get_SymbolCategory(string BrokerSymbolName)
        {
            // The symbol string is parsed again on each call.
            return SymbolInfo.asStruct(BrokerSymbolName).SymbolCategory;
        }

        #endregion

        #region MTPA_ITradingPluginSymbology3 implementation
        public MTPA_MCSymbolInfo2 get_MCSymbolInfo(string BrokerSymbolName)
        {
            return SymbolInfo.asStruct(BrokerSymbolName);
        }

        public string get_BrokerSymbolName(MTPA_MCSymbolInfo2 MCSymbolName)
        {
            return SymbolInfo.asString(MCSymbolName);
        }

        #endregion

        #region MTPA_ITPSerializable
        public byte[] SerializeConnectionParams(object Val)
        {
            // Connection and trader params cross the host boundary as UTF-16 bytes made from
            // ToString(), and the deserializers below return plain strings. A null Val throws
            // NullReferenceException.
            return System.Text.Encoding.Unicode.GetBytes(Val.ToString());
        }

        public object DeSerializeConnectionParams(byte[] Stream)
        {
            return System.Text.Encoding.Unicode.GetString(Stream);
        }

        public byte[] SerializeTraderAdditionalParams(object Val)
        {
            return System.Text.Encoding.Unicode.GetBytes(Val.ToString());
        }

        public object DeSerializeTraderAdditionalParams(byte[] Stream)
        {
            return System.Text.Encoding.Unicode.GetString(Stream);
        }
        #endregion

        #region MTPA_ITradingPluginInfo2 implementation
        /// <summary>
        /// Each read deserializes the stored account data again and returns the names in stored
        /// order.
        /// </summary>
        public string[] Accounts
        {
            get
            {
                var accs = new List<string>();
                if (m_persist_data != null)
                {
                    var info = AccountsInfoSerializer.Deserialize(m_persist_data.AccountData);
                    foreach (var acc in info)
                    {
                        accs.Add(acc.Name);
                    }
                }
                return accs.ToArray();
            }
        }
        public string[] AccountNames
        {
            get { return Accounts; }
        }
        #endregion

        public object get_Property(MTPA_PluginProperties _property)
        {
            // Only the data feed property is answered; every other property gives null.
            if (_property == MTPA_PluginProperties.PluginProp_DataFeed)
            {
                return DataFeed;
            }
            return null;
        }
        /// <summary>
        /// Write-only. Null gives ConnectionParams.DEFAULT with a new random data ID; any other
        /// value's ToString() is parsed as "source|id".
        /// </summary>
        public object PluginConnectionParams
        {
            set
            {
                if (value == null)
                {
                    m_conn_params = ConnectionParams.DEFAULT;
                }
                else
                {
                    m_conn_params = ConnectionParams.FromString(value.ToString());                    
                }
            }
        }

        #region IPluginNativeChannel
        public IPersistentDataProxy getPersistentData(string DataID)
        {
            // Returns the same proxy object every time, reconnecting the one broker with the new
            // ID. It needs Initialize to have run, or m_persist_data is null.
            m_persist_data.Open(DataID);
            return m_persist_data;
        }

        /// <summary>
        /// Retrieves the datasource name
        /// </summary>
        public string DataFeed
        {
            get
            {
                // Throws NullReferenceException until PluginConnectionParams has been set once.
                return m_conn_params.DataSource;
            }
        }

        public object get_Property(int TraderId, object _additional_params, MTPA_TraderProperties _property)
        {
            // Chooses the account the same way as AccountFromAddParams: a non-empty default
            // account from the params, else the first stored account. Any other property gives
            // null.
            if (_property == MTPA_TraderProperties.PluginTraderProp_AccountName)
            {
                if (_additional_params != null)
                {
                    var ap = AdditionalParams.FromString((string)_additional_params);
                    var acc = ap.DefaultAccount;
                    return (string.IsNullOrEmpty(acc)) ? (Accounts[0]) : acc;
                }
                else
                {
                    return Accounts[0];
                }
            }
            return null;
        }

        public int[] get_SupportedTIFs(MTPA_OrdrCtgry OrderCategory)
        {
            // Day-only is the only time-in-force offered, whatever the order category.
            return new[] {(int) MTPA_Tif.TIF_DAY_ONLY};
        }
        #endregion

        /// <summary>
        /// Both fields are strings, so the struct's default equality compares Symbol and Account by
        /// value, which is what lets it serve as a dictionary key.
        /// </summary>
        private struct PositionKey
        {
            public string Symbol;
            public string Account;
        }
    }
}
