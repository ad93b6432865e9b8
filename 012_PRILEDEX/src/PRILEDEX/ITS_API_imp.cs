using System;
using System.Runtime.InteropServices;

namespace PRILEDEX
{
/// <summary>
/// Each delegate mirrors one ITS_APIEvents method signature, so a change to one must be made to the
/// other.
/// </summary>
public delegate void OnConnectedDelegate();
public delegate void OnConnectFailedDelegate(string strReason);
public delegate void OnDisconnectedDelegate(bool Unexpected);
public delegate void OnAccountListDelegate(string[] Accounts, string[] AccountNames);
public delegate void OnPriceChangedDelegate(OECRTDataArr RTData);
public delegate void OnTicksReceivedDelegate(TORLAFENDataInfo DataInfo, TORLAFENTickData TickData);
public delegate void OnBarsReceivedDelegate(TORLAFENDataInfo DataInfo, TORLAFENBarData BarData);
public delegate void OnErrorDelegate(string strMessage);
public delegate void OnContractDataDelegate(TORLAFENContractData ContractData);
public delegate void OnOrderStateDelegate(TORLAFENOrderStateEvent OrderStateEvent);
public delegate void OnDOMChangedDelegate(String Contr, OECDOMRowArr DOMData);
public delegate void OnContractStatusDelegate(string Contr, string FullName, bool bReady);

//-------------------------------------
// Enums
//-------------------------------------
public enum E_DOMFlag
{
	DOMAsk=0x1,				//	The Ask price has changed
	DOMAskSize=0x2,			//	The Ask size has changed
	DOMAskTime=0x4,			//	The Ask timestamp has changed
	DOMBid=0x8,				//	The Bid price has changed
	DOMBidSize=0x10,			//	The Bid size has changed
	DOMBidTime=0x20,			//	The Bid timestamp has changed
	DOMRowID=0x40,			//	The Row Identifier has changed
	DOMBestAsk=0x80,			//	The best Ask row has changed
	DOMBestBid=0x100,			//	The best Bid row has changed
	DOMLast=0x200,			//	The Last price has changed
	DOMLastSize=0x400,		//	The Last size price has changed
}	

/// <summary>
/// Sequential values, not bit flags; DOMDelete is 0x3, so testing bits would wrongly match Insert
/// and Update.
/// </summary>
public enum E_DOMOperation
{
	DOMInsert=0x1,			//	A row has been inserted into the DOM
	DOMUpdate=0x2,			//	A row has been updated in the DOM
	DOMDelete=0x3,			//	A row has been deleted in the DOM
}

public enum E_PositionChanged_Type
{
	PosChangedAccount=0x1,				//	Position changed in account
}
//-------------------------------------
// Enums end
//-------------------------------------

//-------------------------------------
// Structs
//-------------------------------------
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENAvgPositionChangedEvent)]
[ ComVisible(true) ]
public struct	TORLAFENAvgPositionChangedEvent
{
	[ MarshalAs(UnmanagedType.BStr)]
    public string m_Contract;					//contract
    [ MarshalAs(UnmanagedType.BStr)]
    public string m_Account;					//account
    [ MarshalAs(UnmanagedType.I4)]
    public int m_Size;							//position size
    public Double m_OpenPL;						//open profit and loss
    public Double m_AvgOpenFillPrice;			//average fill price
    public Double m_AccountNetLiq;				//NetLiquidation
    public Double m_AccountCash;				//Cash
    public Double m_AccountOpenPL;				//Open P/L
    public Double m_PurchasingPower;			//Total Purchasing Power
    public Double m_TotalMargin;				//Total Margin
    [ MarshalAs(UnmanagedType.BStr)]
    public string m_Currency;					//Net liquidation currency
    public Double m_RealizedPL;					//Realized profit and loss
    [ MarshalAs(UnmanagedType.I4)]
    public int m_Flags;							//flags that were changed, combination of E_PositionChanged_Type
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENBarData)]
[ ComVisible(true) ]
public struct TORLAFENBarData
{
	public DateTime[]	m_Time;			//	Each array member is the Time of the bar
	public Double[]		m_Open;			//	Each array member is an Open price of the bar
	public Double[]		m_High;			//	Each array member is a High price of the bar
	public Double[]		m_Low;			//	Each array member is a Low price of the bar
	public Double[]		m_Close;		//	Each array member is an Close price of the bar
	public Double[]		m_Volume;		//	Each array member is the TotalVolume of the bar
	public Double[]		m_UpVolume;		//	Each array member is the Volume on UpTick	
	public Double[]		m_DownVolume;	//	Each array member is the Volume on DownTick
	public Int32[]		m_Ticks;		//	Each array member is the TotalTicks of the bar
	public Int32[]		m_UpTicks;		//	Each array member is the TotalTicks on UpTick
	public Int32[]		m_DownTicks;		//	Each array member is the TotalTicks on DownTick
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENConnectParams)]
[ ComVisible(true) ]
public struct TORLAFENConnectParams
{
    [ MarshalAs(UnmanagedType.BStr)]
    public string		m_Server;
    public Int32		m_numPort;
    [ MarshalAs(UnmanagedType.BStr)]
    public string		m_Login;
    [ MarshalAs(UnmanagedType.BStr)]
    public string		m_Password;
    /// <summary>
    /// Plain bool fields take the default marshalling for bool in a struct; change the type and the
    /// struct size and layout change with it.
    /// </summary>
    public bool			m_bAllowRemoting;
    public bool			m_bNativeStopPrice;
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENContractData)]
[ ComVisible(true) ]
public struct TORLAFENContractData
{
	public TORLAFENContractType	m_Type;				//	The type of the contract
	[ MarshalAs(UnmanagedType.BStr)]
    public string			m_Symbol;			//	Contract Symbol
	[ MarshalAs(UnmanagedType.BStr)]
    public string			m_BaseSymbol;		//  Base Contract Symbol (for Options - Underlying symbol)
	[ MarshalAs(UnmanagedType.BStr)]
    public string			m_Description;		//  Full Name of the Contract
	public DateTime			m_ExpDate;			//	Contract Expiration Date
	[ MarshalAs(UnmanagedType.BStr)]
    public string			m_Exchange;			//	Name of the exchange
	public Int32			m_PriceScale;		//	Number of significant digits after decimal point
	public Double			m_TickSize;			//	Minimum Price Increment
	public Double			m_ContrSize;		//	Contract Size
	/// <summary>
	/// float rather than Double, so strike prices keep only single precision.
	/// </summary>
	public float			m_Strike;			//	Strike Price (for Options only)
	public bool				m_bPut;				//  Is this option Call (FALSE) or Put (TRUE)?
	[ MarshalAs(UnmanagedType.I4)]
    public Int32			m_ID;				//  Internal Contract ID (set and used by API)
}

[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENContractType)]
[ ComVisible(true) ]
public enum TORLAFENContractType
{
    BaseContract = 0,
    FutureContract = 1,
    OptionContract = 2,
    ForexContract = 3,
    EquityContract = 4,
    IndexContract = 5,
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_OECDOMData)]
[ ComVisible(true) ]
public struct OECDOMRowArr
{
	public  Int32[]		Id;				//	DOM Identifier of the row
	/// <summary>
	/// Strings and enums carry explicit SafeArray subtypes so the element type reaches COM
	/// correctly; E_DOMOperation is sent as VT_I4.
	/// </summary>
	[ MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_BSTR)]
	public  String[]	MarketMaker;	//	Market Maker of the row
	public  Double[]	Ask;			//	Ask Price in the row
	public  float[]		AskSize;		//	Volume at the Ask in the row
	public  Double[]	BestAsk;		//	Price of the Best Ask Row if True, otherwise -1
	public  DateTime[]	AskTime;		//	Time of the Ask price
	public  Double[]	Bid;			//	Bid Price in the row
	public  float[]		BidSize;		//	Volume at the Bid in the row
    public  Double[]	BestBid;		//  Price of the Best Bid Row if True, otherwise -1
	public  DateTime[]	BidTime;		//	Time of the Bid price
	public  Double[]	Last;			//	Last Price in the row
	public  float[]		LastSize;		//	Size of the Last trade 
	[ MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_I4)]
	public  E_DOMOperation[]	Operation;		//	The operation required for the row
	/// <summary>
	/// Meaningful only when Operation is DOMUpdate; for inserts and deletes it has no use.
	/// </summary>
	public  Int32[]		Flags;			//	The combination of the E_DOMFlags that changed (required for Update only)
	/// <summary>
	/// Int16 rather than bool, so any nonzero value means an L2 row.
	/// </summary>
	public  Int16[]		bDepthL2;		//	TRUE if it's L2 row, otherwise - L1
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENDataInfo)]
[ ComVisible(true) ]
public struct TORLAFENDataInfo
{
	public TORLAFENHistoryType	m_Type;			//	The type of history requested
	[ MarshalAs(UnmanagedType.BStr)]
    public string			m_Contract;		//	Contract string
	public DateTime			m_StartRange;	//	Start Time of requested period
	public DateTime			m_EndRange;		//	End Time of requested period
	public bool				m_bUpdatable;
	[ MarshalAs(UnmanagedType.I4)]
    public Int32			m_ID;			//	History Request ID 
	[ MarshalAs(UnmanagedType.I4)]
    public Int32			m_Interv;		//	Size of the Bar interval
	public TORLAFENSubscrType	m_SubscrType;	//	Subscription type
	[ MarshalAs(UnmanagedType.I4)]
    public Int32			m_Field;		//	Reserved for future use (combination of API_DataFields)
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENHistoryRequestParams)]
[ ComVisible(true) ]
public struct TORLAFENHistoryRequestParams
{
    public Int32		m_ID;			//	User defined ID of the request. Will be sent back in the Result.
	public TORLAFENHistoryType m_Type;		//	The type of history requested
	[ MarshalAs(UnmanagedType.BStr)]
    public string		m_Contract;		//	Contract string
	public DateTime		m_StartTime;	//	Start Time of requested period
	public DateTime		m_FinishTime;	//	End Time of requested period
}

[Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENHistoryType)]
[ComVisible(true)]
public enum TORLAFENHistoryType
{
    TickHistory = 0,
    MinuteHistory = 1,
    DayHistory = 2,
    AskTickHistory = 3,
    AskMinuteHistory = 4,
    AskDayHistory = 5,
    BidTickHistory = 6,
    BidMinuteHistory = 7,
    BidDayHistory = 8,
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderAddParams)]
[ ComVisible(true) ]
public struct TORLAFENOrderAddParams
{
	/// <summary>
	/// Typed as TORLAFENOrderTIF, whose values are sequential codes, so they cannot be combined by
	/// OR even though the comment speaks of a combination.
	/// </summary>
	public TORLAFENOrderTIF	m_Flags;		//	The combination of E_OrderFlags enum
	[ MarshalAs(UnmanagedType.BStr)]
    public string		m_Account;		//	The name of the account. If NULL, the API chooses the default account
	public DateTime		m_Expiry;		//	The order expiration date/time. Used when TIF_GTD flag is set.
										//  If IngoreMarket flag is set and Expiry is set to Market Open date, then this is valid order only for overnight session
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderBaseData)]
[ ComVisible(true) ]
public struct TORLAFENOrderBaseData
{
	[ MarshalAs(UnmanagedType.I4)]
    public Int32		m_IntOrderID;	//	The internal order ID
	[ MarshalAs(UnmanagedType.I4)]
    public Int32		m_BrokerOrderID;//	The broker order ID (if applicable)
	[ MarshalAs(UnmanagedType.I4)]
    public Int32		m_OCOID;		//	The ID of linked order (if OCO order - otherwise 0) 
	[ MarshalAs(UnmanagedType.BStr)]
    public string		m_Contract;		//	The order contract
	[ MarshalAs(UnmanagedType.BStr)]
    public string		m_Account;		//	The order account
	[ MarshalAs(UnmanagedType.I4)]
    public Int32		m_FilledQuantity;//	The filled quantity  
	[ MarshalAs(UnmanagedType.I4)]
    public Int32		m_TotalQuantity;//	The total order quantity  
	public Double		m_AvgPrice;		//  The Average price of the filled quantity, if applicable
	public bool			m_IsEntry;		//	TRUE if the order is Entry order
	public bool			m_IsBuy;		//	TRUE if it's a Buy order
										//
	public TORLAFENOrderType	m_Type;			//  The type of the order
	/// <summary>
	/// When two prices are used this is their sum, e.g. 10.5 and 2.0 give 12.5.
	/// </summary>
	public Double		m_Price;		//  The Price (or sum Price1 and Price2, if used)
	public Double		m_Price2;		//	Entry Price for a child order - either Price1 or Price2)
	public TORLAFENOrderTIF	m_Flags;		//  Additional flags that were specified in the order, such as Day, GTC, IOC, GTD, E-Mail notification, etc.)
	public DateTime		m_Expiry;		//	Expiration time of the order
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderCollParams)]
[ ComVisible(true) ]
public struct TORLAFENOrderCollParams
{
	/// <summary>
	/// OCOBatch links the orders in m_Params so they are cancelled against each other; OrderBatch
	/// only submits them together.
	/// </summary>
	public TORLAFENOrderCollType m_CollType;

    public TORLAFENOrderParams[]		m_Params;
}

[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderCollType)]
[ ComVisible(true) ]
public enum TORLAFENOrderCollType
{
    OrderBatch = 0,
    OCOBatch = 1,
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderConfirmedEvent)]
[ ComVisible(true) ]
public struct TORLAFENOrderConfirmedEvent
{
	public TORLAFENOrderBaseData	m_BaseData;
	[ MarshalAs(UnmanagedType.I4)]
    public Int32			m_OldOrderID;	//  Old Order ID (if Replace confirmation), otherwise m_IntOrderID
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderFill)]
[ ComVisible(true) ]
public struct TORLAFENOrderFill
{
    /// <summary>
    /// A false value means the fill was cancelled, so position totals must take it back out rather
    /// than add it.
    /// </summary>
    public bool			m_Active;	//  True - if fill is active, False - cancelled
    [ MarshalAs(UnmanagedType.BStr)]
    public string		m_Comments;	//  Additional comments about the fill
	public Double		m_Commission;	//  Commission for the fill
	public Double		m_Price;		//  The price of the fill
	public Int32		m_Quantity;		//  The quantity of the fill
	public DateTime		m_Timestamp;	//  The time of the fill
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderFilledEvent)]
[ ComVisible(true) ]
public struct TORLAFENOrderFilledEvent
{
	public TORLAFENOrderBaseData m_BaseData;
	public TORLAFENOrderFill		m_OrderFill;
}	

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderParams)]
[ ComVisible(true) ]
public struct TORLAFENOrderParams
{
	[ MarshalAs(UnmanagedType.I4)]
    public Int32		m_IntOrderID;	//	[In; Out]	Internal Order ID
										
	public TORLAFENOrderType	m_Type;			//	[In; Out]	Order type
	public bool			m_bBuy;			//	[In; Out]	TRUE if the order is buy, otherwise - Sell
	public Double		m_Price1;		//	[In]		Auxiliary price
	public Double		m_Price2;		//	[In]		Auxiliary price

	[ MarshalAs(UnmanagedType.I4)]
    public Int32		m_Quantity;		//	[In; Out]	Total order quantity
	public TORLAFENOrderAddParams m_AddParams;	//	[In]		Additional order parameters, such as TIF or Expiration
	public bool			m_bEntry;		//	[In; Out]	TRUE if this order is entry, otherwise - the order is an exit (ignored if used as OCO order)
	/// <summary>
	/// Set to TRUE with m_IntOrderID naming an existing order to modify it; FALSE places a new
	/// order.
	/// </summary>
	public bool			m_bModify;		//	[In; Out]	TRUE if the order is an existing order to be modified, otherwise - new order
}

[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderState)]
[ ComVisible(true) ]
public enum TORLAFENOrderState
{
    OrderNone = 0,
    OrderSent = 1,
    OrderAccepted = 2,
    OrderHeld = 3,
    OrderWorking = 4,
    OrderCompleted = 5,
    OrderCancelled = 6,
    OrderRejected = 7,
    OrderUnknown = 8,
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderStateEvent)]
[ ComVisible(true) ]
public struct TORLAFENOrderStateEvent
{
	public TORLAFENOrderBaseData m_BaseData;
	public TORLAFENOrderState	m_OrderState;		
	public TORLAFENOrderState	m_OldOrderState;
	[ MarshalAs(UnmanagedType.BStr)]
    public string			m_Text;			//  Includes additional information about the event (rejection causeI
}

[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderTIF)]
[ ComVisible(true) ]
public enum TORLAFENOrderTIF
{
    OrderDAY = 0x00,
    OrderGTC = 0x01,
    OrderIOC = 0x03,
    OrderFOK = 0x02,
    OrderAON = 0x04,
    OrderGTD = 0x05,
}

[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENOrderType)]
[ ComVisible(true) ]
public enum TORLAFENOrderType
{
    MarketOrder = 0,
    LimitOrder = 1,
    StopOrder = 2,
    StopLimitOrder = 3,
}

/// <summary>
/// No StructLayout or Guid here, unlike the array form OECRTDataArr that events actually deliver.
/// </summary>
public struct OECRTData
{
	[ MarshalAs(UnmanagedType.BStr)]
    public string		m_ContractID;
	public Double		m_Last;			//	Last Price
	public Int32		m_LastVol;		//	Last trade size
	public Double		m_Ask;			//	Ask price
	public Int32		m_AskVol;		//	Volume at the Ask
	public Double		m_Bid;			//	Bid price
	public Int32		m_BidVol;		//	Volume at the Bid
	public Double		m_Open;			//	Day's open price
	public Double		m_High;			//	Day's High price
	public Double		m_Low;			//	Day's Low price
	public Double		m_Prev;			//	Previous day's Close price
	public Int32		m_TotalVol;		//	Total volume
	public DateTime		m_LastTime;		//	Time of the Last trade
	public Int32		m_OpenInt;		//	Cunulative Open Interest for F&O contracts
	public DateTime		m_LastTimeLocal;//	Local Time of the Last trade
	public Double		m_Change;		//	Movement of Last Price since previous Close price
	public Double		m_ChangePercent;//	Movement of Last Price since previous Close price in percents
	public bool			m_RTTick;
	public Int32		m_Interval;		//	Interval in seconds of V_MINUTE subscription
	/// <summary>
	/// Typed as the enum here, but the array form carries plain Int32 values that must be cast to
	/// TORLAFENSubscrType.
	/// </summary>
	public TORLAFENSubscrType m_SubscrType;	//	Type of subscription
	public Int32		m_UpVol;//	Volume on Up ticks		
	public Int32		m_DownVol;//	Volume on Down ticks		
	public Int32		m_UpTicks;//	Total Up Ticks		
	public Int32		m_DownTicks;//	Total Down Ticks		
}


[ StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_OECRTData)]
[ ComVisible(true) ]
public struct OECRTDataArr
{
	[ MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_BSTR)]
	public String[]		m_ContractID;
	public Double[]		m_Last;			//	Last Price
	public Int32[]		m_LastVol;		//	Last trade size
	public Double[]		m_Ask;			//	Ask price
	public Int32[]		m_AskVol;		//	Volume at the Ask
	public Double[]		m_Bid;			//	Bid price
	public Int32[]		m_BidVol;		//	Volume at the Bid
	public Double[]		m_Open;			//	Day's open price
	public Double[]		m_High;			//	Day's High price
	public Double[]		m_Low;			//	Day's Low price
	public Double[]		m_Prev;			//	Previous day's Close price
	public Int32[]		m_TotalVol;		//	Total volume
	public DateTime[]	m_LastTime;		//	Time of the Last trade
	public Int32[]		m_OpenInt;		//	Cunulative Open Interest for F&O contracts
	public DateTime[]	m_LastTimeLocal;//	Local Time of the Last trade
	public Double[]		m_Change;		//	Movement of Last Price since previous Close price
	public Double[]		m_ChangePercent;//	Movement of Last Price since previous Close price in percents
	public bool[]		m_RTTick;
	public Int32[]		m_Interval;		//	Interval in seconds of V_MINUTE subscription
    public Int32[]		m_SubscrType;	//	Type of subscription
	public Int32[]		m_UpVol;//	Volume on Up ticks		
	public Int32[]		m_DownVol;//	Volume on Down ticks		
	public Int32[]		m_UpTicks;//	Total Up Ticks		
	public Int32[]		m_DownTicks;//	Total Down Ticks		
}

[Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENReplayType)]
[ComVisible(true)]
public enum TORLAFENReplayType
{
    ReplayType_PnL = 0x1,
    ReplayType_Orders = 0x2,
    /// <summary>
    /// Bit values: ReplayType_All is PnL 0x1 combined with Orders 0x2.
    /// </summary>
    ReplayType_All = 0x3,
}

[Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENSubscrType)]
[ComVisible(true)]
public enum TORLAFENSubscrType
{
    SubscrType_Status = 0,
    SubscrType_Tick = 1,
    SubscrType_Minute = 2,
    SubscrType_DOM = 3,
    SubscrType_TickFromStatus = 4,
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
[ Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENTickData)]
[ ComVisible(true) ]
public struct TORLAFENTickData
{
	public DateTime[]	m_Time;			//	Each array member is the Time of the tick
	public Double[]		m_Price;		//	Each array member is the Price of the tick
	public Int32[]		m_Size;			//	Each array member is the Volume of the tick
	/// <summary>
	/// These small codes differ from the TORLAFENTradeType bit values, so they cannot be cast to
	/// that enum directly.
	/// </summary>
	public Int32[]		m_Type;			//	Each array member is the Type of the tick: Ask (1), Bid (2), AboveAsk (3), BelowBid (4), Trend (5) or Unknown (0)
}

[Guid(TORLAFEN_UIDS.UUID_DEFINE_TORLAFENTradeType)]
[ComVisible(true)]
public enum TORLAFENTradeType
{
    TradeType_Unknown = 0,
    TradeType_ASK = 0x0800,
    TradeType_BID = 0x1000,
    TradeType_ABOVE_ASK = 0x2000,
    TradeType_BELOW_BID = 0x4000,
    TradeType_BETWEEN_ASK_BID = 0x8000,
    TradeType_TREND_UP = 0x10000,
    TradeType_TREND_DOWN = 0x20000,
    TradeType_Volume_AtAskAndAbove = 0x40000,
    TradeType_Volume_AtBidAndBelow = 0x80000,
    TradeType_ExecutedAtAsk = TradeType_ASK,
    TradeType_ExecutedAtBid = TradeType_BID,
    TradeType_ExecutedInOrAboveAskpriceRange = TradeType_ABOVE_ASK,
    TradeType_ExecutedInOrBelowBidpriceRange = TradeType_BELOW_BID,
    TradeType_ExecutedInBidAskRange = TradeType_BETWEEN_ASK_BID,
}
}
