/*
 * Defines the data and call contracts shared between this library and its COM (VB6) and .NET
 * clients. Two sequential structs carry contract details and real-time quotes across the interop
 * boundary. IBC_APIInterface takes the control calls. The event interfaces and delegates report
 * connection state, quotes, symbol lists and history bars back to the client. A history request
 * passes a caller-chosen Int64 TransID, and the same value comes back in the matching data, cancel
 * and completion callbacks, so a client can match replies to requests.
 */
using System;
using System.Runtime.InteropServices;

// сборка BC_API

namespace bc_api
{
	/// <summary>
	/// Sequential layout marshals fields in declared order, so reordering or inserting fields
	/// changes the native layout the other side reads. The three strings go as BSTRs, and
	/// m_ExpMonth and m_BaseCode are forced into one byte instead of the managed two-byte char.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	[ComVisible(true), Guid("D76E5D10-B295-4032-B276-B68A4E26AAF6")]
	public struct BCContractData
	{
		[MarshalAsAttribute(UnmanagedType.BStr)]
		public  string				m_Symbol;
		[MarshalAsAttribute(UnmanagedType.BStr)]
		public  string				m_ExchangeCode;
		[MarshalAsAttribute(UnmanagedType.BStr)]
		public  string				m_Description;

		[MarshalAsAttribute (UnmanagedType.I1)]
		public char					m_ExpMonth;

		[MarshalAsAttribute (UnmanagedType.I4)]
		public int					m_TickIncr;

		[MarshalAsAttribute (UnmanagedType.I1)]
		public char					m_BaseCode;

		[MarshalAsAttribute (UnmanagedType.I4)]
		public int					m_UnitCode;

		/// <summary>
		/// These two fields have no MarshalAs, so default marshaling for their types applies.
		/// </summary>
		public double				m_PointValue;
		public DateTime				m_ExpDate;
	};

	/// <summary>
	/// Real-time quote record; prices are float and volumes uint, so volumes cannot be negative.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	[ComVisible(true), Guid("40E778FA-3C81-4C40-8F34-72F919641EF2")]
	public struct BCRTData
	{
		[MarshalAsAttribute(UnmanagedType.BStr)]
		public  string				m_Symbol;
		public  float				m_Last;
		public  uint				m_LastVol;
		public  float				m_Ask;
		public  uint				m_AskVol;
		public  float				m_Bid;
		public  uint				m_BidVol;
		public  float				m_Open;
		public  float				m_High;
		public  float				m_Low;
		public  float				m_Prev;
		public  uint				m_TotalVol;
		public  DateTime			m_LastTime;
		/// <summary>
		/// Without MarshalAs, CharSet.Unicode makes this char two bytes, unlike the one-byte chars
		/// in BCContractData.
		/// </summary>
		public	char				m_ExchangeCode;
		public	DateTime			m_LastTimeLocal;
		public	char				m_Element;
	};

	/// <summary>
	/// The values are implicitly 0, 1 and 2 in this order, so inserting or reordering entries
	/// changes the numbers any stored or marshaled value refers to.
	/// </summary>
	public enum EHistoryRequestType
	{
		HT_Tick,
		HT_Minute,
		HT_Day
	};

	public interface IBC_HistoryRequest
	{
		void SetTransID(long TransID);
		long GetTransID();
		string GetReqSymb();
	}

	[Guid("D66E481B-011E-49FC-98A7-1282EDCEEEEA")]
	public interface IBC_APIInterface
	{
		/// <summary>
		/// Every method here returns an Int32 result instead of a richer type.
		/// </summary>
		Int32 Connect(string strServer, UInt16 numPort, string strLogin, string strPassword);
		Int32 SetHistoryServer(string strServer);
		Int32 SetHistoryTimeout(UInt16 Timeout);
		Int32 Disconnect();
		Int32 Subscribe(string strContract); 
		Int32 Unsubscribe(string strContract); 
		/// <summary>
		/// The TransID given here is echoed by the matching received, canceled and completed
		/// callbacks, and CancelHistoryRequest takes the same value.
		/// </summary>
		Int32 RequestTicks(Int64 TransID, string strContract, DateTime StartTime, DateTime FinishTime);
		Int32 RequestMinutes(Int64 TransID, string strContract, DateTime StartTime, DateTime FinishTime);
		Int32 RequestDays(Int64 TransID, string strContract, DateTime StartTime, DateTime FinishTime);
		Int32 CancelHistoryRequest(Int64 TransID);
		Int32 OnDestroy();
		Int32 SendRTRequests();
		Int32 RequestSymbolList(string strSymbol, string strExchange);
		Int32 StartDisconnect();
	}

	// ------------------------------
	// ранний комплект интерфейсов для VB6
	// ------------------------------

	// коллбэки  

	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("3C11DE83-3081-498F-9F57-B414FBB13D10")]
	public interface IBC_APIEvents : IDisposable
	{
		/// <summary>
		/// Because the interface is dual, early-bound clients depend on the vtable order, so
		/// members must not be reordered or inserted.
		/// </summary>
		void OnConnectionReady();
		void OnConnectionError();
		void OnConnectionLost();
		void OnDisconnected();
		void OnError(string strError);
		/// <summary>
		/// Quotes arrive as an array, so one call can carry updates for several symbols.
		/// </summary>
		void OnPriceChanged(BCRTData[] RTData);
		void OnSymbolList(string strSymbol, string strExchange, BCContractData[] ContrData);
	};

	// COM интерфейс для истории
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("09074609-C650-42DB-B02D-94E564601F40")]
	public interface IBC_APIHTEvents : IDisposable
	{
		void OnConnectionReady();
		void OnConnectionError();
		void OnConnectionLost();
		void OnDisconnected();
		void OnError(string strError);
		/// <summary>
		/// TickTime, TickPrice and TickSize are parallel arrays, one element per tick.
		/// </summary>
		void OnTicksReceived(Int64 TransID,
			string strSymbol, DateTime[] TickTime, float[] TickPrice, Int32[] TickSize);
		void OnMinutesReceived(Int64 TransID, string strSymbol,
			DateTime[] MinuteTime, float[] Open, float[] High, float[] Low, float[] Close, Int32[] Volume);
		void OnDaysReceived(Int64 TransID, string strSymbol,
			DateTime[] DayTime, float[] Open, float[] High, float[] Low, float[] Close, Int32 [] Volume);
		void OnHistoryRequestCanceled(Int64 TransID, string strSymbol);
		void OnHistoryRequestCompleted(Int64 TransID, string strSymbol);
	};

	// ------------------------------
	// новый комплект интерфейсов для VB6
	//	historical open interest added
	// ------------------------------

	// коллбэки  

	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("7EEA568E-FCD0-48A7-A417-84BE6502934F")]
	public interface IBC_APIHTEvents2 : IDisposable
	{
		/// <summary>
		/// This interface matches IBC_APIHTEvents member for member, except for the OI array added
		/// to OnDaysReceived.
		/// </summary>
		void OnConnectionReady();
		void OnConnectionError();
		void OnConnectionLost();
		void OnDisconnected();
		void OnError(string strError);
		void OnTicksReceived(Int64 TransID,
			string strSymbol, DateTime[] TickTime, float[] TickPrice, Int32[] TickSize);
		void OnMinutesReceived(Int64 TransID, string strSymbol,
			DateTime[] MinuteTime, float[] Open, float[] High, float[] Low, float[] Close, Int32[] Volume);
		void OnDaysReceived(Int64 TransID, string strSymbol,
			DateTime[] DayTime, float[] Open, float[] High, float[] Low, float[] Close,Int32 [] Volume, Int32[] OI);
		void OnHistoryRequestCanceled(Int64 TransID, string strSymbol);
		void OnHistoryRequestCompleted(Int64 TransID, string strSymbol);
	};

	// ------------------------------
	// callback ф-ии для .NET клиента
	// ------------------------------
	public delegate void OnConnectionReadyDelegate();
	/// <summary>
	/// The .NET delegates mirror the COM callback signatures for clients that are not COM-based.
	/// </summary>
	public delegate void OnConnectionErrorDelegate();
	public delegate void OnConnectionLostDelegate();
	public delegate void OnDisconnectedDelegate();
	public delegate void OnErrorDelegate(string strError);

	public delegate void OnPriceChangedDelegate(BCRTData[] RTData);

	public delegate void OnSymbolListDelegate(string strSymbol, string strExchange, BCContractData[] ContrData);

	// история 
	public delegate void OnTicksReceivedDelegate(Int64 TransID,
		string strSymbol, DateTime[] TickTime, float[] TickPrice, Int32[] TickSize);

	public delegate void OnMinutesReceivedDelegate(Int64 TransID, string strSymbol,
		DateTime[] MinuteTime, float[] Open, float[] High, float[] Low, float[] Close, Int32[] Volume);

	/// <summary>
	/// This delegate takes the OI array, matching IBC_APIHTEvents2 rather than the older history
	/// interface.
	/// </summary>
	public delegate void OnDaysReceivedDelegate(Int64 TransID, string strSymbol,
		DateTime[] DayTime, float[] Open, float[] High, float[] Low, float[] Close, Int32[] Volume, Int32[] OI);

	public delegate void OnHistoryRequestCanceledDelegate(Int64 TransID, string strSymbol);

	public delegate void OnHistoryRequestCompletedDelegate(Int64 TransID, string strSymbol);

}; // namespace bc_api
