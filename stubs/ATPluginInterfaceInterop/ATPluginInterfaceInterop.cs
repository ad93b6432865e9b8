// Stand-in for the platform's trading-plugin type library (the MTPA_* host interop), which is not
// available here: only the types and members that the plug-ins and the host stand-in use. Some
// enumerations carry two sets of member names for the same values, as the plug-ins spell them.
using System;

namespace ATPluginInterfaceInterop
{
    public enum MTPA_OrdrActn { MTPA_BUY = 0, eMTPA_OA_Buy = MTPA_BUY, eMTPA_OA_Sell = 1 }

    public enum MTPA_OrdrCtgry
    {
        eMTPA_OC_Market = 0, eMTPA_OC_Limit = 1, eMTPA_OC_Stop = 2, eMTPA_OC_StopLimit = 3, eMTPA_OC_MarketRange = 4,
        MTPA_LIMIT = eMTPA_OC_Limit
    }

    public enum MTPA_OrdrType { eMTPA_OT_Entry = 0 }

    public enum MTPA_OrdrTimeInForce
    {
        eMTPA_TIF_Unsupported = -1, eMTPA_TIF_DAY = 1, eMTPA_TIF_GTC = 2, eMTPA_TIF_GTD = 3, eMTPA_TIF_IOC = 4,
        eMTPA_TIF_FOK = 5, eMTPA_TIF_AON = 6
    }

    public enum MTPA_OrdrsStatus
    {
        eMTPA_OS_PreSubmitted = 0, eMTPA_OS_Submitted = 1, eMTPA_OS_PartiallyFilled = 2, eMTPA_OS_Filled = 3,
        eMTPA_OS_Cancelled = 4, eMTPA_OS_Rejected = 5,
        MTPA_ORDRSTATUS_WORKING = eMTPA_OS_Submitted, MTPA_ORDRSTATUS_PARTFILLED = eMTPA_OS_PartiallyFilled,
        MTPA_ORDRSTATUS_FILLED = eMTPA_OS_Filled, MTPA_ORDRSTATUS_CANCEL = eMTPA_OS_Cancelled,
        MTPA_ORDRSTATUS_REJECTED = eMTPA_OS_Rejected, MTPA_ORDRSTATUS_PENDING = 6
    }

    [Flags]
    public enum MTPA_ModifiableOrderFields
    {
        fPrice = 1, fQty = 2,
        MTPA_ORDER_FIELD_PRICE = fPrice, MTPA_ORDER_FIELD_QUANTITY = fQty
    }

    public enum MTPA_OrdrsProcessingBasis { MTPA_OrdrsProcessingBasis_Account = 0, eMTPA_OPB_PerPositionBasis = 1 }

    public enum MTPA_ConnectionState
    {
        eMTPA_CS_Disconnected = 0, eMTPA_CS_Connecting = 1, eMTPA_CS_Connected = 2,
        CS_Loggedin = eMTPA_CS_Connected, CS_Loggedout = eMTPA_CS_Disconnected
    }

    public enum MTPA_AccountAttribites { eMTPA_AA_None = 0, AA_Balance = 1, AA_Equity = 2, AA_OpenPositions = 3 }

    public enum MTPA_PositionAttribites
    {
        eMTPA_PA_AvgEntryPrice = 0, eMTPA_PA_MarketPositionValue = 1, eMTPA_PA_OpenPL = 2, PA_RealizedProfitLoss = 3,
        PA_UnrealizedProfitLoss = eMTPA_PA_OpenPL
    }

    public enum MTPA_RTPriceType
    {
        RTP_Trade = 0, RTP_Bid = 1, RTP_Ask = 2,
        eMTPA_RTPT_Trade = RTP_Trade, eMTPA_RTPT_Bid = RTP_Bid, eMTPA_RTPT_Ask = RTP_Ask
    }

    /// <summary>Same numbers as the data feeds' symbol categories.</summary>
    public enum MTPA_MCSymbolCategories { eMTPA_MCSC_FOREX = 6 }

    public enum MTPA_MCSymbolCurrency
    {
        cr_USD = 1, cr_EUR, cr_AUD, cr_GBP, cr_NZD, cr_CAD, cr_CHF, cr_HKD, cr_JPY, cr_NOK, cr_SEK, cr_SGD, cr_TRY, cr_ZAR
    }

    [Flags]
    public enum MTPA_SymbolFields
    {
        MTPA_SMF_BIG_POINT_VALUE = 1, MTPA_SMF_MIN_MOVE = 2, MTPA_SMF_PRICE_SCALE = 4, MTPA_SMF_ALL_FIELDS = 0xFF,
        eMTPA_SF_ALL = MTPA_SMF_ALL_FIELDS
    }

    public enum MTPA_PluginProperties { PluginProp_DataFeed = 0 }

    public enum MTPA_TraderProperties
    {
        PluginTraderProp_AccountName = 0, MTPA_MAX_LOT_SIZE = 1,
        eMTPA_TP_Account = PluginTraderProp_AccountName
    }

    public enum MTPA_UpdatableItems { UI_Accounts = 0, UI_OpenPositions = 1, UI_WorkingOrders = 2, UI_PositionStrategies = 3 }

    public enum MTPA_OCOGroupType { MTPA_OCO_Cancel = 0 }

    public enum MTPA_MessageType { eMTPA_MT_Error = 0 }

    public enum MTPA_ErrorCodes { eMTPA_EC_Success = 0 }

    public struct MTPA_MCSymbolInfo
    {
        public string SymbolName;
        public MTPA_MCSymbolCategories SymbolCategory;
        public string SymbolDescription;
        public string SymbolExchange;
        public DateTime SymbolExpiry;
        public string SymbolRoot;
    }

    public struct MTPA_MCSymbolInfo2
    {
        public string SymbolName;
        public MTPA_MCSymbolCategories SymbolCategory;
        public string SymbolDescription;
        public string SymbolExchange;
        public DateTime SymbolExpiry;
        public string SymbolRoot;
        public double BigPointValue;
        public int MinMove;
        public double PriceScale;
        public int PutOrCall;
        public double StrikePrice;
        public MTPA_MCSymbolCurrency SymbolCurrency;
        public MTPA_SymbolFields UnsupportedFields;
    }

    public struct MTPA_SOrder { }

    public struct MTPA_SOrder2 { }

    public struct MTPA_SOrder3
    {
        public MTPA_OrdrActn Action;
        public MTPA_OrdrCtgry Category;
        public MTPA_OrdrType Type;
        public int Quantity;
        public double LimitPrice;
        public double StopPrice;
        public MTPA_OrdrTimeInForce TIFType;
        public DateTime TIFGTDDate;
        public int FromEntryID;
        public int ReplacedOrderID;
        public long tag;
    }

    public interface MTPA_HOST_ITradingPluginEvents
    {
        void OnRealTime(string BrokerSymbolName, MTPA_RTPriceType PriceType, double Price);
        void OnMessage(MTPA_MessageType Type, MTPA_ErrorCodes Code, string Message);
    }

    public interface MTPA_HOST_ITradingPluginEvents3 : MTPA_HOST_ITradingPluginEvents
    {
        void OnConnectionState(MTPA_ConnectionState State, string Text);
        void OnAccountUpdates(string Account, MTPA_AccountAttribites Attribute, double Value);
        void OnAccountUpdatesEx(string Account, string Attribute, string Value);
        void OnPositionUpdates(string BrokerSymbolName, string Account, MTPA_PositionAttribites Attribute, double Value);
        void OnPositionUpdates2(string BrokerSymbolName, string Account, MTPA_PositionAttribites Attribute, double Value, string Currency);
        void OnMarketPosition(string BrokerSymbolName, string Account, int MarketPosition, double AvgPrice);
        void OnOrderState(string BrokerSymbolName, string Account, int OrderID, MTPA_SOrder3 Order, MTPA_OrdrsStatus Status,
            int Filled, double AvgFillPrice, double LastFillPrice, string BrokerOrderID, string Report);
    }

    /// <summary>The host's side of a trading plug-in, as its property window sees it.</summary>
    public interface MTPA_HOST_ITradingPlugin
    {
        object ConnectionParams { get; set; }
        object TraderAdditionalParams { get; set; }
        object Plugin { get; }
    }

    public interface MTPA_ITPSerializable
    {
        byte[] SerializeConnectionParams(object Val);
        object DeSerializeConnectionParams(byte[] Stream);
        byte[] SerializeTraderAdditionalParams(object Val);
        object DeSerializeTraderAdditionalParams(byte[] Stream);
    }

    /// <summary>
    /// Unlike the interfaces a type-library import yields, these carry no ComImport or Guid
    /// attribute, so the host and plug-ins reach them only as plain .NET types and never through
    /// COM.
    /// </summary>
    public interface MTPA_ITradingPlugin
    {
        void Initialize(MTPA_HOST_ITradingPluginEvents Host);
        void Uninitialize();
        void Connect(object ConnectionParams);
        void Disconnect();
        void CreateTrader(string BrokerSymbolName, int TraderID);
        void DeleteTrader(int TraderID);
        void CancelOrder(int TraderID, int OrderID);
    }

    public interface MTPA_ITradingPlugin3 : MTPA_ITradingPlugin, MTPA_ITPSerializable
    {
        int PlaceOrder(int TraderID, string BrokerSymbolName, string Account, object AdditionalParams, MTPA_SOrder3 Order);
        void RequestUpdates(MTPA_UpdatableItems Items);
        void RequestMarketPosition(string BrokerSymbolName);
    }

    public interface MTPA_ITradingPluginInfo
    {
        MTPA_OrdrsProcessingBasis OrdresProcessingBasis { get; }
        string PropertyWindowCLSID { get; }
    }

    public interface MTPA_ITradingPluginInfo2 : MTPA_ITradingPluginInfo
    {
        string[] Accounts { get; }
        string[] AccountNames { get; }
    }

    public interface MTPA_ITradingPluginInfo3 : MTPA_ITradingPluginInfo2
    {
        int[] get_SupportedTIFs(MTPA_OrdrCtgry OrderCategory);
    }

    public interface MTPA_ITradingPluginSymbology
    {
        void SubscribeToRT(string BrokerSymbolName);
        void UnsubscribeFromRT(string BrokerSymbolName);
    }

    public interface MTPA_ITradingPluginSymbology3 : MTPA_ITradingPluginSymbology
    {
        MTPA_MCSymbolInfo2 get_MCSymbolInfo(string BrokerSymbolName);
        string get_BrokerSymbolName(MTPA_MCSymbolInfo2 MCSymbolInfo);
    }

    public interface MTPA_ITradingPluginOrdersModify
    {
        MTPA_ModifiableOrderFields ModifiableFields { get; }
    }

    public interface MTPA_ITradingPluginOrders2Modify : MTPA_ITradingPluginOrdersModify
    {
        void ModifyOrder(int TraderId, int OrderID, string BrokerSymbolName, string Account, object AdditionalParams, MTPA_SOrder2 Order, MTPA_ModifiableOrderFields fFields);
    }

    public interface MTPA_ITradingPluginOrders3Modify : MTPA_ITradingPluginOrdersModify
    {
        void ModifyOrder(int TraderId, int OrderID, string BrokerSymbolName, string Account, object AdditionalParams, MTPA_SOrder3 Order, MTPA_ModifiableOrderFields fFields);
    }

    public interface MTPA_IPluginPropertiesInfo
    {
        object get_Property(MTPA_PluginProperties Property);
    }

    public interface MTPA_ITraderPropertiesInfo
    {
        object get_Property(int TraderId, object AdditionalParams, MTPA_TraderProperties Property);
    }

    public interface MTPA_ITradingPluginPropertiesWindow
    {
        bool ShowProperties(ulong ParentHWND, MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo MCSymbolInfo);
        bool SetDefaultProperties(MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo MCSymbolInfo);
    }

    public interface MTPA_ITradingPluginPropertiesWindow2
    {
        bool ShowProperties(ulong ParentHWND, MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo2 MCSymbolInfo);
        bool SetDefaultProperties(MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo2 MCSymbolInfo);
    }
}

namespace MTPA_Helper
{
    /// <summary>Time-in-force values as the plug-ins report them in get_SupportedTIFs.</summary>
    public enum MTPA_Tif { TIF_DAY_ONLY = ATPluginInterfaceInterop.MTPA_OrdrTimeInForce.eMTPA_TIF_DAY }
}
