// Part of the stand-in for the trading platform (the host; see Program.cs): the native plug-in's
// side of the PRILEDEX API server.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PRILEDEX;

namespace Host
{
    /// <summary>
    /// The caller's side of the PRILEDEX API server: it handles every event the server raises by
    /// printing it, and the commands make the calls of ITS_APIInterface.
    /// </summary>
    public class ApiHost : Session
    {
        readonly ITS_APIInterface m_api;
        /// <summary>The server's timer and its library's events belong to this thread's window messages.</summary>
        readonly SynchronizationContext m_context = new WindowsFormsSynchronizationContext();

        public ApiHost(ITS_APIInterface api, TextWriter output) : base(output)
        {
            m_api = api;
            foreach (var e in api.GetType().GetEvents())
                e.AddEventHandler(api, Delegate.CreateDelegate(e.EventHandlerType, this, GetType().GetMethod(e.Name)));
        }

        static TORLAFENSubscrType Subscription(string kind)
        {
            return kind == "tick" ? TORLAFENSubscrType.SubscrType_Tick : kind == "minute" ? TORLAFENSubscrType.SubscrType_Minute
                : kind == "dom" ? TORLAFENSubscrType.SubscrType_DOM : TORLAFENSubscrType.SubscrType_Status;
        }

        /// <summary>ID buy|sell market|limit|stop|stoplimit QTY [price=P] [price2=P] [account=A]</summary>
        static TORLAFENOrderParams Order(string[] a, bool modify)
        {
            return new TORLAFENOrderParams
            {
                m_IntOrderID = int.Parse(a[0]), m_bBuy = a[1] == "buy", m_Quantity = int.Parse(a[3]), m_bEntry = true, m_bModify = modify,
                m_Type = a[2] == "limit" ? TORLAFENOrderType.LimitOrder : a[2] == "stop" ? TORLAFENOrderType.StopOrder
                    : a[2] == "stoplimit" ? TORLAFENOrderType.StopLimitOrder : TORLAFENOrderType.MarketOrder,
                m_Price1 = Number(Option(a, "price", "0")), m_Price2 = Number(Option(a, "price2", "0")),
                m_AddParams = new TORLAFENOrderAddParams { m_Account = Option(a, "account", null), m_Flags = TORLAFENOrderTIF.OrderDAY }
            };
        }

        protected override bool Run(string command, string[] a)
        {
            var caller = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(m_context);
            try
            {
                return Dispatch(command, a);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(caller);
            }
        }

        bool Dispatch(string command, string[] a)
        {
            int res;
            switch (command)
            {
                case "init":
                    // init SERVER PORT LOGIN PASSWORD
                    res = m_api.Initialize(new TORLAFENConnectParams { m_Server = a[0], m_numPort = int.Parse(a[1]), m_Login = a[2], m_Password = a[3], m_bNativeStopPrice = a.Contains("nativestop") });
                    break;
                case "connect": res = m_api.Connect(); break;
                case "disconnect": res = m_api.Disconnect(); break;
                case "accounts": res = m_api.RequestAccountList(); break;
                case "position": res = m_api.RequestPositionInfo(a[0]); break;
                case "subscribe":
                case "unsubscribe":
                    // subscribe CONTRACT status|tick|minute|dom
                    var info = new TORLAFENDataInfo { m_Contract = a[0], m_SubscrType = Subscription(a[1]), m_Interv = a[1] == "minute" ? 1 : 0 };
                    res = command == "subscribe" ? m_api.Subscribe(info) : m_api.Unsubscribe(info);
                    break;
                case "prices": res = m_api.SendCurrentPrices(); break;
                case "history":
                    // history ID CONTRACT tick|asktick|bidtick|minute|day FROM TO
                    var type = a[2] == "day" ? TORLAFENHistoryType.DayHistory : a[2] == "minute" ? TORLAFENHistoryType.MinuteHistory
                        : a[2] == "asktick" ? TORLAFENHistoryType.AskTickHistory : a[2] == "bidtick" ? TORLAFENHistoryType.BidTickHistory : TORLAFENHistoryType.TickHistory;
                    res = m_api.RequestHistory(new TORLAFENHistoryRequestParams { m_ID = int.Parse(a[0]), m_Contract = a[1], m_Type = type, m_StartTime = Time(a[3]), m_FinishTime = Time(a[4]) });
                    break;
                case "symbols": res = m_api.RequestSymbolList(); break;
                case "contracts":
                    // contracts future|option|forex|equity|index|base TEXT
                    var kind = (TORLAFENContractType)Enum.Parse(typeof(TORLAFENContractType), a[0] + "Contract", true);
                    res = m_api.RequestContractList(new TORLAFENContractData { m_Type = kind, m_Symbol = a[1] });
                    break;
                case "ready": res = m_api.IsContractReady(a[0]); break;
                case "order": res = m_api.PlaceOrder(a[4], Order(a, false)); break;
                case "modify": res = m_api.PlaceOrder(a[4], Order(a, true)); break;
                case "oco":
                    // oco CONTRACT ID,buy|sell,TYPE,QTY,PRICE ID,... [account=A]: one fill cancels the others
                    var orders = a.Skip(1).Where(w => !w.StartsWith("account=")).Select(w => w.Split(','))
                        .Select(f => Order(new[] { f[0], f[1], f[2], f[3], a[0], "price=" + f[4], "account=" + Option(a, "account", "") }, false)).ToArray();
                    res = m_api.PlaceOrderColl(a[0], new TORLAFENOrderCollParams { m_CollType = TORLAFENOrderCollType.OCOBatch, m_Params = orders });
                    break;
                case "cancel": res = m_api.CancelOrder(int.Parse(a[0])); break;
                case "replay":
                    res = m_api.StartReplay(a[0] == "pnl" ? TORLAFENReplayType.ReplayType_PnL : a[0] == "orders" ? TORLAFENReplayType.ReplayType_Orders : TORLAFENReplayType.ReplayType_All);
                    break;
                default:
                    return false;
            }
            Print(command + " -> " + res);
            return true;
        }

        public override void Close()
        {
            m_api.Disconnect();
            m_api.UnInitialize();
        }

        #region ITS_APIEvents
        public void OnConnected() { Call("OnConnected"); }
        public void OnConnectFailed(string strReason) { Call("OnConnectFailed", strReason); }
        public void OnDisconnected(bool Unexpected) { Call("OnDisconnected", Unexpected); }
        public void OnAccountList(string[] Accounts, string[] AccountNames) { Call("OnAccountList", Accounts, AccountNames); }
        public void OnError(string strMessage) { Call("OnError", strMessage); }
        public void OnContractData(TORLAFENContractData ContractData) { Call("OnContractData", ContractData.m_Type, ContractData.m_Symbol, ContractData.m_BaseSymbol, ContractData.m_Description, ContractData.m_Exchange, ContractData.m_TickSize, ContractData.m_ID); }
        public void OnContractStatus(string Contr, string FullName, bool bReady) { Call("OnContractStatus", Contr, FullName, bReady); }
        public void OnOrderState(TORLAFENOrderStateEvent e) { Call("OnOrderState", e.m_BaseData.m_IntOrderID, e.m_BaseData.m_Contract, e.m_BaseData.m_Account, e.m_OldOrderState, e.m_OrderState, e.m_BaseData.m_FilledQuantity, e.m_BaseData.m_TotalQuantity, e.m_BaseData.m_AvgPrice, e.m_Text); }
        public void OnOrderFilled(TORLAFENOrderFilledEvent e) { Call("OnOrderFilled", e.m_BaseData.m_IntOrderID, e.m_BaseData.m_Contract, e.m_BaseData.m_Account, e.m_OrderFill.m_Quantity, e.m_OrderFill.m_Price); }
        public void OnAvgPositionChanged(TORLAFENAvgPositionChangedEvent e) { Call("OnAvgPositionChanged", e.m_Account, e.m_Contract, e.m_Size, e.m_AvgOpenFillPrice, e.m_OpenPL, e.m_RealizedPL, e.m_AccountCash, e.m_Currency); }

        public void OnPriceChanged(OECRTDataArr d)
        {
            for (int i = 0; i < d.m_ContractID.Length && !string.IsNullOrEmpty(d.m_ContractID[i]); i++)
                Call("OnPriceChanged", d.m_ContractID[i], (TORLAFENSubscrType)d.m_SubscrType[i], d.m_Bid[i], d.m_Ask[i], d.m_Last[i], d.m_LastVol[i]);
        }

        public void OnDOMChanged(string Contr, OECDOMRowArr d)
        {
            Call("OnDOMChanged", Contr, d.Id.Length + " rows");
            for (int i = 0; i < d.Id.Length; i++)
                Print(string.Format(CultureInfo.InvariantCulture, "   {0} {1} bid {2} x {3} ask {4} x {5}", d.Id[i], d.Operation[i], d.Bid[i], d.BidSize[i], d.Ask[i], d.AskSize[i]));
        }

        public void OnTicksReceived(TORLAFENDataInfo info, TORLAFENTickData d)
        {
            Call("OnTicksReceived", info.m_ID, info.m_Contract, d.m_Time.Length + " ticks");
            for (int i = 0; i < d.m_Time.Length; i++)
                Print(string.Format(CultureInfo.InvariantCulture, "   tick {0:yyyy-MM-dd HH:mm:ss} {1} x {2}", d.m_Time[i], d.m_Price[i], d.m_Size[i]));
        }

        public void OnBarsReceived(TORLAFENDataInfo info, TORLAFENBarData d)
        {
            Call("OnBarsReceived", info.m_ID, info.m_Contract, info.m_Type, d.m_Time.Length + " bars");
            for (int i = 0; i < d.m_Time.Length; i++)
                Print(string.Format(CultureInfo.InvariantCulture, "   bar {0:yyyy-MM-dd HH:mm} O={1} H={2} L={3} C={4} V={5}", d.m_Time[i], d.m_Open[i], d.m_High[i], d.m_Low[i], d.m_Close[i], d.m_Volume[i]));
        }
        #endregion
    }
}
