// Part of the stand-in for the trading platform (the host; see Program.cs): its side of a trading
// plug-in, and the trading center's profile that trades through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ATCenterProxy.interop;
using ATPluginInterfaceInterop;

namespace Host
{
    /// <summary>
    /// The host's side of a trading plug-in: its events, its parameters store for the property
    /// window, and the commands that make the host's calls.
    /// </summary>
    public class TradingHost : ParamsSession, MTPA_HOST_ITradingPluginEvents3, ITC_ProfileBroker
    {
        /// <summary>The host's quotes, under the data feed name the paper trading plug-in uses by default.</summary>
        public static readonly QuoteFeed Quotes = new QuoteFeed();

        static TradingHost()
        {
            PaperTrading.Engine.Factory.DataFeeds["IQFeed"] = Quotes;
        }

        readonly MTPA_ITradingPlugin m_plugin;

        readonly string m_profile;

        /// <summary>The name of the trading profile that trades through this plug-in.</summary>
        public string Profile { get { return m_profile; } }
        readonly Dictionary<string, double[]> m_quotes = new Dictionary<string, double[]>();

        public TradingHost(MTPA_ITradingPlugin plugin, TextWriter output) : base(output)
        {
            m_plugin = plugin;
            m_plugin.Initialize(this);
            // The host's trading center gets a trading profile that trades through this plug-in.
            var prog_id = (ProgIdAttribute)Attribute.GetCustomAttribute(plugin.GetType(), typeof(ProgIdAttribute));
            var modify = plugin as MTPA_ITradingPluginOrdersModify;
            m_profile = TradingCenter.AddProfile(prog_id != null ? prog_id.Value : plugin.GetType().Name, plugin.GetType().FullName, modify != null ? modify.ModifiableFields : 0, this);
        }

        public override void Close()
        {
            TradingCenter.RemoveProfile(m_profile);
            m_plugin.Uninitialize();
        }

        #region ITC_ProfileBroker: the trading center's manual trading and commands
        public int PlaceOrder(string symbol, string account, MTPA_SOrder3 order)
        {
            return ((MTPA_ITradingPlugin3)m_plugin).PlaceOrder(0, symbol, account, TraderAdditionalParams, order);
        }

        public void ModifyOrder(int id, MTPA_SOrder3 order, MTPA_ModifiableOrderFields fields)
        {
            ((MTPA_ITradingPluginOrders3Modify)m_plugin).ModifyOrder(0, id, null, null, TraderAdditionalParams, order, fields);
        }

        public void CancelOrder(int id)
        {
            m_plugin.CancelOrder(0, id);
        }
        #endregion

        protected override bool Run(string command, string[] a)
        {
            var plugin3 = m_plugin as MTPA_ITradingPlugin3;
            switch (command)
            {
                case "props":
                    Print("ShowProperties -> " + ShowProperties(true));
                    break;
                case "defaults":
                    ShowProperties(false);
                    break;
                case "connect":
                    m_plugin.Connect(ConnectionParams);
                    break;
                case "disconnect":
                    m_plugin.Disconnect();
                    break;
                case "accounts":
                    var info = (MTPA_ITradingPluginInfo2)m_plugin;
                    Print("Accounts " + Show(info.Accounts) + " AccountNames " + Show(info.AccountNames));
                    break;
                case "quote":
                    Quotes.Quote(a[0], Number(a[1]), Number(a[2]), Number(a[3]));
                    break;
                case "subscribe":
                    ((MTPA_ITradingPluginSymbology)m_plugin).SubscribeToRT(a[0]);
                    break;
                case "unsubscribe":
                    ((MTPA_ITradingPluginSymbology)m_plugin).UnsubscribeFromRT(a[0]);
                    break;
                case "place":
                    Print("PlaceOrder -> " + plugin3.PlaceOrder(0, a[3], Option(a, "account"), TraderAdditionalParams, Order(a)));
                    break;
                case "modify":
                    var order = new MTPA_SOrder3 { Quantity = int.Parse(a[1]), LimitPrice = Number(Option(a, "limit", "0")), StopPrice = Number(Option(a, "stop", "0")) };
                    ((MTPA_ITradingPluginOrders3Modify)m_plugin).ModifyOrder(0, int.Parse(a[0]), Option(a, "symbol"), Option(a, "account"), TraderAdditionalParams, order,
                        MTPA_ModifiableOrderFields.fQty | MTPA_ModifiableOrderFields.fPrice);
                    break;
                case "cancel":
                    m_plugin.CancelOrder(0, int.Parse(a[0]));
                    break;
                case "position":
                    plugin3.RequestMarketPosition(a[0]);
                    break;
                case "update":
                    plugin3.RequestUpdates(a[0] == "accounts" ? MTPA_UpdatableItems.UI_Accounts
                        : a[0] == "positions" ? MTPA_UpdatableItems.UI_OpenPositions : MTPA_UpdatableItems.UI_WorkingOrders);
                    break;
                case "trademanager":
                    // The trading center's trade manager window, as the platform shows it.
                    var form = new Form { Text = "Trade Manager", Width = 960, Height = 420 };
                    form.Controls.Add(new ZendeDor.TradeManager.Binding.TradeManagerControl { Dock = DockStyle.Fill });
                    form.Show();
                    TradeManagerWindow = form;
                    break;
                case "info":
                    var symbology = (MTPA_ITradingPluginSymbology3)m_plugin;
                    var symbol_info = symbology.get_MCSymbolInfo(a[0]);
                    Print("get_MCSymbolInfo -> " + Show(symbol_info));
                    Print("get_BrokerSymbolName -> " + symbology.get_BrokerSymbolName(symbol_info));
                    break;
                default:
                    return base.Run(command, a);
            }
            return true;
        }

        /// <summary>The trade manager window that the trademanager command opened.</summary>
        public Form TradeManagerWindow { get; private set; }

        /// <summary>
        /// As the host does: creates the property window by the CLSID the plug-in reports, sets the
        /// defaults, then shows it. A cancelled window comes back as a COM error.
        /// </summary>
        public bool ShowProperties(bool show = true)
        {
            var window = Program.CreateObject(((MTPA_ITradingPluginInfo)m_plugin).PropertyWindowCLSID.Trim('{', '}'));
            try
            {
                var window2 = window as MTPA_ITradingPluginPropertiesWindow2;
                if (window2 != null)
                {
                    Print("SetDefaultProperties -> " + window2.SetDefaultProperties(this, new MTPA_MCSymbolInfo2()));
                    return show && window2.ShowProperties(0, this, new MTPA_MCSymbolInfo2());
                }
                var window1 = (MTPA_ITradingPluginPropertiesWindow)window;
                Print("SetDefaultProperties -> " + window1.SetDefaultProperties(this, new MTPA_MCSymbolInfo()));
                return show && window1.ShowProperties(0, this, new MTPA_MCSymbolInfo());
            }
            catch (COMException ex)
            {
                Print("ShowProperties cancelled, HRESULT " + ex.ErrorCode);
                return false;
            }
        }

        /// <summary>place buy|sell market|limit|stop|stoplimit QTY SYMBOL [limit=P] [stop=P] [account=A]</summary>
        static MTPA_SOrder3 Order(string[] a)
        {
            return new MTPA_SOrder3
            {
                Action = a[0] == "buy" ? MTPA_OrdrActn.eMTPA_OA_Buy : MTPA_OrdrActn.eMTPA_OA_Sell,
                Category = a[1] == "limit" ? MTPA_OrdrCtgry.eMTPA_OC_Limit : a[1] == "stop" ? MTPA_OrdrCtgry.eMTPA_OC_Stop
                    : a[1] == "stoplimit" ? MTPA_OrdrCtgry.eMTPA_OC_StopLimit : MTPA_OrdrCtgry.eMTPA_OC_Market,
                Type = MTPA_OrdrType.eMTPA_OT_Entry,
                Quantity = int.Parse(a[2]),
                LimitPrice = Number(Option(a, "limit", "0")),
                StopPrice = Number(Option(a, "stop", "0")),
                TIFType = MTPA_OrdrTimeInForce.eMTPA_TIF_DAY,
                FromEntryID = -1
            };
        }

        public override object Plugin { get { return m_plugin; } }

        #region MTPA_HOST_ITradingPluginEvents3: printed, and told to the trading center
        static ETM_OrderState State(MTPA_OrdrsStatus status)
        {
            switch (status)
            {
                case MTPA_OrdrsStatus.eMTPA_OS_PreSubmitted: return ETM_OrderState.ETM_OS_PreOrder;
                case MTPA_OrdrsStatus.eMTPA_OS_Submitted: return ETM_OrderState.ETM_OS_Working;
                case MTPA_OrdrsStatus.eMTPA_OS_PartiallyFilled: return ETM_OrderState.ETM_OS_PartFilled;
                case MTPA_OrdrsStatus.eMTPA_OS_Filled: return ETM_OrderState.ETM_OS_Filled;
                case MTPA_OrdrsStatus.eMTPA_OS_Cancelled: return ETM_OrderState.ETM_OS_Cancelled;
                case MTPA_OrdrsStatus.eMTPA_OS_Rejected: return ETM_OrderState.ETM_OS_Rejected;
                default: return ETM_OrderState.ETM_OS_Sending;
            }
        }

        public void OnRealTime(string BrokerSymbolName, MTPA_RTPriceType PriceType, double Price)
        {
            Call("OnRealTime", BrokerSymbolName, PriceType, Price);
            double[] quote;
            if (!m_quotes.TryGetValue(BrokerSymbolName, out quote)) m_quotes[BrokerSymbolName] = quote = new double[2];
            if (PriceType == MTPA_RTPriceType.RTP_Bid) quote[0] = Price;
            if (PriceType == MTPA_RTPriceType.RTP_Ask) quote[1] = Price;
            TradingCenter.RealTime(m_profile, BrokerSymbolName, quote[0], quote[1]);
        }

        public void OnMessage(MTPA_MessageType Type, MTPA_ErrorCodes Code, string Message)
        {
            Call("OnMessage", Type, Code, Message);
            TradingCenter.Log(m_profile, ETM_MessageCategory.ETM_MessageCategoory_Error, "Plug-in", "", Message);
        }

        public void OnConnectionState(MTPA_ConnectionState State, string Text)
        {
            Call("OnConnectionState", State, Text);
            TradingCenter.Connection(m_profile, State == MTPA_ConnectionState.eMTPA_CS_Connected ? ETM_ConnectionChanged.ETM_CC_Connected
                : State == MTPA_ConnectionState.eMTPA_CS_Connecting ? ETM_ConnectionChanged.ETM_CC_Connecting : ETM_ConnectionChanged.ETM_CC_Disconnected);
            TradingCenter.Log(m_profile, ETM_MessageCategory.ETM_MessageCategoory_Information, "Connection", "", Text);
        }

        public void OnAccountUpdates(string Account, MTPA_AccountAttribites Attribute, double Value)
        {
            Call("OnAccountUpdates", Account, Attribute, Value);
            TradingCenter.Account(m_profile, Account, a =>
            {
                if (Attribute == MTPA_AccountAttribites.AA_Balance) a.Balance = Value;
                if (Attribute == MTPA_AccountAttribites.AA_Equity) a.Equity = Value;
                if (Attribute == MTPA_AccountAttribites.AA_OpenPositions) a.OpenPL = Value;
            });
        }

        public void OnAccountUpdatesEx(string Account, string Attribute, string Value)
        {
            Call("OnAccountUpdatesEx", Account, Attribute, Value);
            if (Attribute == "Currency") TradingCenter.Account(m_profile, Account, a => a.Currency = Value);
        }

        public void OnPositionUpdates(string BrokerSymbolName, string Account, MTPA_PositionAttribites Attribute, double Value)
        {
            Call("OnPositionUpdates", BrokerSymbolName, Account, Attribute, Value);
            Position(BrokerSymbolName, Account, Attribute, Value);
        }

        public void OnPositionUpdates2(string BrokerSymbolName, string Account, MTPA_PositionAttribites Attribute, double Value, string Currency)
        {
            Call("OnPositionUpdates2", BrokerSymbolName, Account, Attribute, Value, Currency);
            Position(BrokerSymbolName, Account, Attribute, Value);
        }

        void Position(string symbol, string account, MTPA_PositionAttribites attribute, double value)
        {
            TradingCenter.Position(m_profile, account, symbol, p =>
            {
                if (attribute == MTPA_PositionAttribites.eMTPA_PA_OpenPL) p.OpenPL = value;
                if (attribute == MTPA_PositionAttribites.eMTPA_PA_AvgEntryPrice) p.AvgPrice = value;
                if (attribute == MTPA_PositionAttribites.eMTPA_PA_MarketPositionValue) p.Quantity = (int)value;
            });
        }

        public void OnMarketPosition(string BrokerSymbolName, string Account, int MarketPosition, double AvgPrice)
        {
            Call("OnMarketPosition", BrokerSymbolName, Account, MarketPosition, AvgPrice);
            TradingCenter.Position(m_profile, Account, BrokerSymbolName, p => { p.Quantity = MarketPosition; p.AvgPrice = AvgPrice; });
        }

        public void OnOrderState(string BrokerSymbolName, string Account, int OrderID, MTPA_SOrder3 Order, MTPA_OrdrsStatus Status,
            int Filled, double AvgFillPrice, double LastFillPrice, string BrokerOrderID, string Report)
        {
            Call("OnOrderState", BrokerSymbolName, Account, OrderID, Order.Action, Order.Category, Order.Quantity, Status, Filled, AvgFillPrice, LastFillPrice, BrokerOrderID, Report);
            TradingCenter.Order(m_profile, OrderID, BrokerOrderID, o =>
            {
                o.Account = Account; o.Symbol = BrokerSymbolName; o.Quantity = Order.Quantity; o.Filled = Filled; o.AvgFillPrice = AvgFillPrice;
                o.Action = Order.Action == MTPA_OrdrActn.eMTPA_OA_Buy ? ETM_OrderAction.ETM_OA_Buy : ETM_OrderAction.ETM_OA_Sell;
                o.Category = Order.Category == MTPA_OrdrCtgry.eMTPA_OC_Limit ? "Limit" : Order.Category == MTPA_OrdrCtgry.eMTPA_OC_Stop ? "Stop"
                    : Order.Category == MTPA_OrdrCtgry.eMTPA_OC_StopLimit ? "StopLimit" : "Market";
                o.LimitPrice = Order.LimitPrice; o.StopPrice = Order.StopPrice; o.State = State(Status);
            });
            TradingCenter.Log(m_profile, ETM_MessageCategory.ETM_MessageCategoory_Information, "Order", BrokerSymbolName, "Order #" + OrderID + " " + State(Status).ToString().Substring(7));
        }
        #endregion
    }
}
