/*
 * Adapts a broker trading client (OECClient) to a COM-visible server interface and turns the
 * client's callbacks into the TORLAFEN-aliased data structures raised through the ITS_APIEvents
 * delegates. The host calls Initialize with connection parameters and then Connect, which lazily
 * creates the shared tables, a log file, a 50 ms Windows Forms timer and the client, then hooks
 * the client's events to the private handlers. Price, tick and bar updates are buffered in a
 * column-per-field array under rt_lock and flushed in one OnPriceChanged call per timer tick. The
 * same tick also drives deferred contract requests, replays, position queries and the delayed
 * final order states. Orders are tracked by two hashtables mapping client Order objects to
 * internal IDs and back, relinked whenever the client hands out new Order objects, while history
 * requests are keyed by request ID so asynchronous replies can be matched to the caller's
 * parameters.
 */
using System;
using System.Collections;
using OEC.API;
using OEC.Data;
using OECAvgPositionChangedEvent = PRILEDEX.TORLAFENAvgPositionChangedEvent;
using OECBarData = PRILEDEX.TORLAFENBarData;
using OECConnectParams = PRILEDEX.TORLAFENConnectParams;
using OECContractData = PRILEDEX.TORLAFENContractData;
using OECContractType = PRILEDEX.TORLAFENContractType;
using OECDataInfo = PRILEDEX.TORLAFENDataInfo;
using OECHistoryRequestParams = PRILEDEX.TORLAFENHistoryRequestParams;
using OECHistoryType = PRILEDEX.TORLAFENHistoryType;
using OECOrderBaseData = PRILEDEX.TORLAFENOrderBaseData;
using OECOrderCollParams = PRILEDEX.TORLAFENOrderCollParams;
using OECOrderFilledEvent = PRILEDEX.TORLAFENOrderFilledEvent;
using OECOrderParams = PRILEDEX.TORLAFENOrderParams;
using OECOrderState = PRILEDEX.TORLAFENOrderState;
using OECOrderStateEvent = PRILEDEX.TORLAFENOrderStateEvent;
using OECOrderTIF = PRILEDEX.TORLAFENOrderTIF;
using OECOrderType = PRILEDEX.TORLAFENOrderType;
using OECReplayType = PRILEDEX.TORLAFENReplayType;
using OECSubscrType = PRILEDEX.TORLAFENSubscrType;
using OECTickData = PRILEDEX.TORLAFENTickData;

namespace PRILEDEX
{
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(ITS_APIEvents))]
	[System.Runtime.InteropServices.Guid("b400ba78-505d-498c-9800-01e2f4c94af4")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class PRILEDEXClass : ITS_APIInterface
	{
		#region COM GUID
		public static string UUID_DEFINE_OECOrderType = "F18717C0-6A7D-4CE0-A028-FED769B5156E";
		#endregion
		#region Private members

		/// <summary>
		/// Average price put into the synthetic cancel events from SendCanceledStatus, where no
		/// fill exists.
		/// </summary>
		const double INVALID_PRICE = 0;
		/// <summary>
		/// Broker order ID for synthetic events, and the marker PlaceOrderColl uses for "no order
		/// chosen yet" while scanning the parameter list.
		/// </summary>
		const int INVALID_ORDER_ID = -1;
		/// <summary>
		/// Index marker in PlaceOrderColl meaning no buy or sell order was picked for that side.
		/// </summary>
		const int INVALID_INDEX_ID = -1;
		const double NO_PRICE = (-1.0);
		/// <summary>
		/// Returned by RequestHistory and the Request* helpers when no request reached the client;
		/// only IDs other than this are recorded in HistReqIDs.
		/// </summary>
		const Int32 INVALID_REQUEST_ID = -1;
		/// <summary>
		/// Integer result codes returned across the COM interface; PlaceOrder compares against the
		/// literal 1, which is the same value as RES_OK.
		/// </summary>
		const int RES_OK = 1;
		const int RES_FAIL = 0;
		/// <summary>
		/// Number of timer ticks CheckNeedReplay waits before replaying; with the 50 ms timer, 5
		/// ticks is about 250 ms, unless RequestAccountList has already been called.
		/// </summary>
		const int REPLAY_TIMEOUT = 5;
		/// <summary>
		/// Symbol meaning "all contracts of a kind"; RequestContracts then walks the base contracts
		/// of the contract groups instead of running a symbol lookup.
		/// </summary>
		const string SYMLIST_ALL = "*";
		/// <summary>
		/// GetServerUUID picks one of these two identifiers and assigns it to the client's UUID.
		/// </summary>
		const string UUID_SERVER_API = "6e3be9da-04d3-4b5a-8958-1769e7f1d8fb";
		const string UUID_SERVER_API_NET = "ef22c066-3698-4759-a1ca-05809e582a34";
		/// <summary>
		/// Initial row count of the realtime buffer and the step by which ExpRTArr grows it.
		/// </summary>
		const long UPDATE_TICK_COUNT = 1000;
		/// <summary>
		/// GetContrData clamps expiration dates beyond this year to 31 December of this year.
		/// </summary>
		const int MAX_YEAR = 2078;
		/// <summary>
		/// Guard against OnTimedEvent running while a previous run is still in progress; it is
		/// static, so it is shared by every instance in the process.
		/// </summary>
		static bool bInTimer = false;

		#region ITS_APIEvents delegates
		/// <summary>
		/// Backing fields for the event accessors below; several call sites invoke account list,
		/// price, contract data, contract status, order state, position and DOM handlers without a
		/// null check, so the host must subscribe to those before the matching data can arrive.
		/// </summary>
		OnConnectedDelegate					m_OnConnected;
		OnConnectFailedDelegate				m_OnConnectFailed;
		OnDisconnectedDelegate				m_OnDisconnected;
		OnAccountListDelegate				m_OnAccountList;
		OnPriceChangedDelegate				m_OnPriceChanged;
		OnTicksReceivedDelegate				m_OnTicksReceived;
		OnBarsReceivedDelegate				m_OnBarsReceived;
		OnErrorDelegate						m_OnError;
		OnContractDataDelegate				m_OnContractData;
		OnOrderStateDelegate				m_OnOrderState;
		OnOrderFilledDelegate				m_OnOrderFilled;
		OnAvgPositionChangedDelegate		m_OnAvgPositionChanged;
		OnDOMChangedDelegate				m_OnDOMChanged;
		OnContractStatusDelegate			m_OnContractStatus;
		#endregion

		/// <summary>
		/// Stored by Initialize and read by Connect, GetServerUUID and ConvertOrderParams, so
		/// Initialize must run before Connect.
		/// </summary>
		private OECConnectParams ConnParams;
		/// <summary>
		/// Created in CheckCreated; UnInitialize sets it to null, and so does a Connect that
		/// throws.
		/// </summary>
		private OECClient oecClient1 = null;
		// Requested contracts
		static Hashtable oecFutureContractList;
		/// <summary>
		/// Like the future table, these static tables map a contract's ToString() to its Contract
		/// and are shared by all instances; OnRecvContract fills them, and GetContractByString and
		/// IsContractReady read them.
		/// </summary>
		static Hashtable oecOptionContractList;
		static Hashtable oecForexContractList;
		static Hashtable oecEquityContractList;
		static Hashtable oecIndexContractList;
		/// <summary>
		/// Symbols IsContractReady has already looked up, so an unknown symbol triggers one lookup
		/// per connection; cleared in oecClient1_OnDisconnected.
		/// </summary>
		static Hashtable oecLookupContractList;
		/// <summary>
		/// Symbols a lookup found nothing for, filled by SendNullContrData; GetContractByString and
		/// the lookup handler skip re-requesting them.
		/// </summary>
		static Hashtable NullContractList = null;
		/// <summary>
		/// Maps each tracked client Order object to its CIntOrderInfo; IntOrderList holds the
		/// reverse direction and every insert or relink updates both.
		/// </summary>
		static Hashtable IntOrderIDList = null;
		/// <summary>
		/// Maps the host's internal order ID to the current client Order object, so PlaceOrder and
		/// CancelOrder can find the order to modify or cancel.
		/// </summary>
		static Hashtable IntOrderList = null;
		/// <summary>
		/// Last currency name seen per account name; OnAccountChanged reads it when a balance or
		/// position event carries no currency.
		/// </summary>
		static Hashtable AccountCurrencyList = null;
		// Current prices
		Hashtable CurPrices = null;
		// Current DOM
		Hashtable CurDOMPrices = null;
		/// <summary>
		/// Contracts whose tick subscription has delivered realtime ticks; while a contract is
		/// listed, price changes no longer add the extra TickFromStatus record. Cleared on
		/// disconnect.
		/// </summary>
		Hashtable SubscrRTContr = null;

		// history reqid List
		static Hashtable HistReqIDs = null;
		/// <summary>
		/// Pairs the parameters of a realtime subscription with its request object: a client
		/// Subscription for tick and minute data, or the contract string for Status and DOM.
		/// </summary>
		struct SSubscriptionInfo
		{
			/// <summary>
			/// The key argument is not used; this builds a placeholder that GetSubscrInfoByKey
			/// overwrites, needed because a struct passed by ref must be assigned first.
			/// </summary>
			public SSubscriptionInfo(string skey)
			{
				m_SubscrInfo.m_bUpdatable = false;
				m_SubscrInfo.m_Contract = "";
				m_SubscrInfo.m_ID = 0;
				m_SubscrInfo.m_Interv = 0;
				m_SubscrInfo.m_Type = OECHistoryType.TickHistory;
				m_SubscrInfo.m_StartRange = m_SubscrInfo.m_EndRange = DateTime.Now;
				m_SubscrInfo.m_SubscrType = OECSubscrType.SubscrType_Tick;
				m_SubscrInfo.m_Field = 0;
				m_ReqObj = null;
				m_PriceTrendInfo = new PriceTrendInfo(0);
			}
			/// <summary>
			/// Leaves the request object null, so GetSubscrInfoByKey treats such an entry as
			/// inactive; used for subscriptions parked in m_WaitSubscriptions.
			/// </summary>
			public SSubscriptionInfo(OECDataInfo SubscrInfo)
			{
				m_SubscrInfo = SubscrInfo;
				m_ReqObj = null;
				m_PriceTrendInfo = new PriceTrendInfo(0);
			}
			public SSubscriptionInfo(OECDataInfo SubscrInfo, object ReqObj)
			{
				m_SubscrInfo = SubscrInfo;
				m_ReqObj = ReqObj;
				m_PriceTrendInfo = new PriceTrendInfo(0);
			}
			/// <summary>
			/// True only for the two kinds whose request object is a Subscription that
			/// CancelSubscription can take; Status and DOM hold a string.
			/// </summary>
			public bool IsSubscriptionReq()
			{
				return OECSubscrType.SubscrType_Tick == m_SubscrInfo.m_SubscrType || OECSubscrType.SubscrType_Minute == m_SubscrInfo.m_SubscrType;
			}
			public OECDataInfo m_SubscrInfo;
			public PriceTrendInfo m_PriceTrendInfo;
			public object m_ReqObj;
		};
		/// <summary>
		/// Maps a tick-history request ID to the PriceTrendInfo carried across its reply batches;
		/// seeded by OnBarsHistory and updated by oecClient1_OnTicksReceived.
		/// </summary>
		static Hashtable HistTrendInfos = null;

		// Processing request
		bool bOptListRequested = false;
		/// <summary>
		/// True when this instance made its own connection rather than using a remotely hosted one;
		/// only then does Disconnect close the connection, and IsRemoteHostingEnabled reports the
		/// inverse.
		/// </summary>
		bool bFirstClient = false;
		/// <summary>
		/// Set at the end of OnLoginComplete and cleared on disconnect; gates replays and the
		/// lookups IsContractReady fires.
		/// </summary>
		bool bLoginCompleted = false;

		// MP requests
		System.Collections.Hashtable MPReqs = null;
		/// <summary>
		/// Until RequestContrInfo finds contract groups and sets this, each timer tick only retries
		/// that call and skips the other periodic work.
		/// </summary>
		bool ContrInfoRequested = false;
		/// <summary>
		/// Set by StartReplay and consumed by CheckNeedReplay once login is complete.
		/// </summary>
		bool bNeedReplayPnL = false;
		bool bNeedReplayOrders = false;
		/// <summary>
		/// Once RequestAccountList has run, CheckNeedReplay stops waiting out ReplayTimeout.
		/// </summary>
		bool bAccountListRequested = false;
		/// <summary>
		/// Countdown in timer ticks, set to REPLAY_TIMEOUT by StartReplay.
		/// </summary>
		long ReplayTimeout = 0;
		/// <summary>
		/// True between the client's Connect call and the login result; Connect returns at once
		/// while it is set, and IsConnectionClosed reports the connection as open.
		/// </summary>
		bool bConnecting = false;

		// Realtime data
		OECRTDataArr m_RTData;
		/// <summary>
		/// Count of rows filled in m_RTData since the last flush, and the slot the next tick is
		/// written to; guarded by rt_lock.
		/// </summary>
		int m_CurRTIndex = 0;
		/// <summary>
		/// A Windows Forms timer, so its Tick handler runs on the message loop of the thread that
		/// created it rather than on a pool thread.
		/// </summary>
		System.Windows.Forms.Timer m_RTTimer = null;
		System.IO.StreamWriter m_LogFile = null;
		/// <summary>
		/// Newest order-state timestamp already handled; UpdateOrderStates only looks at states at
		/// or after it.
		/// </summary>
		static DateTime m_LastOrderStateTime;
		/// <summary>
		/// CheckUpdateOrderStates does nothing while this has zero ticks; OnLoginComplete sets it.
		/// </summary>
		static DateTime m_LastUpdateOrderStates = new DateTime();

		// Realtime subscriptions
		public System.Collections.Hashtable m_RTSubscriptions;
		/// <summary>
		/// Subscriptions requested before their contract was known, keyed the same way;
		/// OnRecvContract retries them when the contract arrives.
		/// </summary>
		public System.Collections.Hashtable m_WaitSubscriptions;

		/// <summary>
		/// Per-order bookkeeping for the delayed final state: once an order completes or is
		/// cancelled, SendCompleteStatus reports its final state after a short wait and drops it
		/// from both order maps.
		/// </summary>
		public class CIntOrderInfo
		{
			/// <summary>
			/// Marshalled to COM as a 4-byte integer.
			/// </summary>
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
			public int m_IntOrderID;
			/// <summary>
			/// Once true, SendCompleteStatus no longer sends a final state for the order.
			/// </summary>
			public bool m_CompleteStatus;
			/// <summary>
			/// Zero ticks means the order has not reached a final state yet; otherwise the UTC time
			/// the wait for the final report started.
			/// </summary>
			public DateTime m_CompleteTime;
			/// <summary>
			/// Shortens the wait before the final report from 10 seconds to 1 second.
			/// </summary>
			public bool m_Cancelled;
			public CIntOrderInfo(int IntOrderID) 
			{ 
				m_IntOrderID = IntOrderID; 
				m_CompleteStatus = false;
				m_Cancelled = false;
			}
		}

		/// <summary>
		/// Guards m_RTData and m_CurRTIndex between client callbacks that add ticks and the timer
		/// flush that sends and resets them.
		/// </summary>
		private Object rt_lock = new Object();

		#endregion

		#region Construction/Destruction
		/// <summary>
		/// Resets only the instance flags; tables, the timer, the log file and the client are
		/// created later by CheckCreated, which Connect calls.
		/// </summary>
		public PRILEDEXClass()
		{
			oecClient1 = null;
			bOptListRequested = false;
			bFirstClient = false;

			m_RTTimer = null;

			m_CurRTIndex = 0;

			ContrInfoRequested = false;
			bLoginCompleted = false;
			bNeedReplayPnL = false;
			bNeedReplayOrders = false;
			bAccountListRequested = false;
			ReplayTimeout = 0;
			bConnecting = false;
		}

		#endregion

		#region ITS_APIEvents implementation
		public event OnConnectedDelegate OnConnected
		{
			// Each accessor here and in the events below locks on the instance so concurrent add
			// and remove calls do not lose a handler.
			add
			{
				lock(this){
					m_OnConnected += value;
				}
			}
			remove
			{
				lock(this){
					m_OnConnected -= value;
				}
			}
		}

		public event OnConnectFailedDelegate OnConnectFailed
		{
			add
			{
				lock(this){
					m_OnConnectFailed += value;
				}
			}
			remove
			{
				lock(this){
					m_OnConnectFailed -= value;
				}
			}
		}

		public event OnDisconnectedDelegate OnDisconnected
		{
			add
			{
				lock(this){
					m_OnDisconnected += value;
				}
			}
			remove
			{
				lock(this){
					m_OnDisconnected -= value;
				}
			}
		}

		public event OnAccountListDelegate OnAccountList
		{
			add
			{
				lock(this){
					m_OnAccountList += value;
				}
			}
			remove
			{
				lock(this){
					m_OnAccountList -= value;
				}
			}
		}

		public event OnPriceChangedDelegate OnPriceChanged
		{
			add
			{
				lock(this){
					m_OnPriceChanged += value;
				}
			}
			remove
			{
				lock(this){
					m_OnPriceChanged -= value;
				}
			}
		}

		public event OnTicksReceivedDelegate OnTicksReceived
		{
			add
			{
				lock(this){
					m_OnTicksReceived += value;
				}
			}
			remove
			{
				lock(this){
					m_OnTicksReceived -= value;
				}
			}
		}

		public event OnBarsReceivedDelegate OnBarsReceived
		{
			add
			{
				lock(this){
					m_OnBarsReceived += value;
				}
			}
			remove
			{
				lock(this){
					m_OnBarsReceived -= value;
				}
			}
		}

		public event OnErrorDelegate OnError
		{
			add
			{
				lock(this){
					m_OnError += value;
				}
			}
			remove
			{
				lock(this){
					m_OnError -= value;
				}
			}
		}

		public event OnContractDataDelegate OnContractData
		{
			add
			{
				lock(this){
					m_OnContractData += value;
				}
			}
			remove
			{
				lock(this){
					m_OnContractData -= value;
				}
			}
		}

		public event OnOrderStateDelegate OnOrderState
		{
			add
			{
				lock(this){
					m_OnOrderState += value;
				}
			}
			remove
			{
				lock(this){
					m_OnOrderState -= value;
				}
			}
		}

		public event OnOrderFilledDelegate OnOrderFilled
		{
			add
			{
				lock(this){
					m_OnOrderFilled += value;
				}
			}
			remove
			{
				lock(this){
					m_OnOrderFilled -= value;
				}
			}
		}

		public event OnAvgPositionChangedDelegate OnAvgPositionChanged
		{
			add
			{
				lock(this){
					m_OnAvgPositionChanged += value;
				}
			}
			remove
			{
				lock(this){
					m_OnAvgPositionChanged -= value;
				}
			}
		}

		public event OnDOMChangedDelegate OnDOMChanged
		{
			add
			{
				lock(this){
					m_OnDOMChanged += value;
				}
			}
			remove
			{
				lock(this){
					m_OnDOMChanged -= value;
				}
			}
		}

		public event OnContractStatusDelegate OnContractStatus
		{
			add
			{
				lock(this){
					m_OnContractStatus += value;
				}
			}
			remove
			{
				lock(this){
					m_OnContractStatus -= value;
				}
			}
		}

		#endregion

		#region ITSServer interface methods
		/// <summary>
		/// Only stores the parameters for Connect and always returns RES_OK; no connection is made
		/// here.
		/// </summary>
		public int Initialize(OECConnectParams ConnectParams) 
		{
			int res = RES_FAIL;
			ConnParams = ConnectParams;
			res = RES_OK;
			return res;
		}

		/// <summary>
		/// Drops the client reference and forces a collection and finalizer run so the client's
		/// resources are released now; it neither disconnects nor unhooks handlers.
		/// </summary>
		public int UnInitialize()
		{
			int res = RES_FAIL;
			oecClient1 = null;
			GC.Collect(); 
			GC.WaitForPendingFinalizers(); 
			res = RES_OK;
			return res;
		}

		/// <summary>
		/// Fails when there is no client or no account. Otherwise it sends every account name as
		/// both display text and ID in two parallel arrays, then pushes one account-level position
		/// event per account by passing a null position.
		/// </summary>
		private int UpdateAccountList(bool bOnLoginComplete)
		{
			int res = RES_FAIL;
			if (oecClient1 != null && oecClient1.Accounts.Count > 0) {
				String[] arr_texts = new String[oecClient1.Accounts.Count];
				String[] arr_ids = new String[oecClient1.Accounts.Count];
				int i = 0;
				foreach(OEC.API.Account acc in oecClient1.Accounts){
					arr_texts[i] = acc.Name;
					arr_ids[i] = acc.Name;
					i++;
				}
				// Raised without a null check, so an account list handler must be subscribed
				// first.
				m_OnAccountList(arr_texts, arr_ids);

				// update pos
				foreach(OEC.API.Account acc in oecClient1.Accounts)
					oecClient1_OnAvgPositionChanged(acc, null);

				res = RES_OK;
		    }
			return res;
		}

		/// <summary>
		/// Marks the list as requested even when no accounts were available, which lets
		/// CheckNeedReplay replay without waiting out ReplayTimeout.
		/// </summary>
		public int RequestAccountList() 
		{
			int res = UpdateAccountList(false);
			bAccountListRequested = true;
			return res;
		}


		/// <summary>
		/// The account is looked up through the client's indexer and stored straight into the
		/// draft; the result is RES_FAIL when the indexer returns null.
		/// </summary>
		int GetAccountByName(string AName, ref OEC.API.OrderDraft draft)
		{
			int res = RES_FAIL;

			draft.Account = oecClient1.Accounts[AName];
			res = null != draft.Account ? RES_OK : RES_FAIL;

			return res;
		}

		/// <summary>
		/// CreateDirectory creates every missing folder in the path and does nothing when the
		/// folder already exists.
		/// </summary>
		private static string EnsurePathExists(string s) 
		{
			System.IO.Directory.CreateDirectory(s);
			return s;
		}

		/// <summary>
		/// Builds the full log file path: a directory read from the current user's registry if
		/// present, else LocalApplicationData, followed by the application's company, product and
		/// version folders and Logs\OECServerProxy, e.g.
		/// &lt;base&gt;\&lt;Company&gt;\&lt;Product&gt;\&lt;Version&gt;\Logs\OECServerProxy\&lt;Name&gt;.log.
		/// </summary>
		string GetLogFileName(string Name)
		{
			string strPath = null;
			try
			{
				// Any failure here, including a missing subkey that leaves BSKey null, lands in
				// the empty catch and leaves strPath null, so the default folder is used.
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
				Microsoft.Win32.RegistryKey BSKey = key.OpenSubKey(@"IxteTo\BugSlayer");
				strPath = (string)BSKey.GetValue(@"BugSlayer\Log Directory");
			}
			catch(Exception)
			{
			}

			string std_path = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			if(strPath == null)
				strPath = std_path;
			else if(strPath.Length == 0)
				strPath = std_path;

			// Trimming makes a configured path with or without a trailing backslash give exactly
			// one separator before the appended folders.
			strPath = strPath.TrimEnd('\\');
			strPath += @"\" + System.Windows.Forms.Application.CompanyName +
				@"\" + System.Windows.Forms.Application.ProductName +
				@"\" + System.Windows.Forms.Application.ProductVersion + @"\Logs\OECServerProxy";
			EnsurePathExists(strPath);
			
			string file_name = strPath + @"\" + Name + ".log";
			return file_name;
		}
		
		/// <summary>
		/// Picks the .NET identifier when the host product name contains ".NET" and the login does
		/// not start with the prefix tested here; every other case gets the default identifier.
		/// </summary>
		string GetServerUUID()
		{
			if(System.Windows.Forms.Application.ProductName.Contains(".NET") && !ConnParams.m_Login.StartsWith("MultiCharts"))
			{
				Log(".NET Ver");
				return UUID_SERVER_API_NET;
			}
			return UUID_SERVER_API;
		}

		/// <summary>
		/// Replaces m_RTData with fresh arrays of Count rows for every column, dropping the old
		/// contents; ExpRTArr copies rows across itself. Returns false if any allocation throws.
		/// </summary>
		bool CreateRTArr(long Count)
		{
			try
			{
				m_RTData = new OECRTDataArr();
				m_RTData.m_ContractID = new String[Count];
				m_RTData.m_Ask = new double[Count];
				m_RTData.m_Bid = new double[Count];
				m_RTData.m_Last = new double[Count];
				m_RTData.m_AskVol = new int[Count];
				m_RTData.m_BidVol = new int[Count];
				m_RTData.m_LastVol = new int[Count];
				m_RTData.m_Change = new double[Count];
				m_RTData.m_ChangePercent = new double[Count];
				m_RTData.m_Open = new double[Count];
				m_RTData.m_High = new double[Count];
				m_RTData.m_Low = new double[Count];
				m_RTData.m_Prev = new double[Count];
				m_RTData.m_RTTick = new bool[Count];
				m_RTData.m_TotalVol = new int[Count];
				m_RTData.m_LastTime = new DateTime[Count];
				m_RTData.m_LastTimeLocal = new DateTime[Count];
				m_RTData.m_OpenInt = new int[Count];
				m_RTData.m_Interval = new int[Count];
				m_RTData.m_SubscrType = new int[Count];
				m_RTData.m_UpVol = new int[Count];
				m_RTData.m_DownVol = new int[Count];
				m_RTData.m_UpTicks = new int[Count];
				m_RTData.m_DownTicks = new int[Count];

				return true;
			}
			catch (System.Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Lazily sets up everything Connect needs and returns whether a client exists. Steps that
		/// fail are swallowed, so the only signal is a null client.
		/// </summary>
		bool CheckCreated()
		{
			if(m_LogFile == null)
			{
				// Tries file names ending in 0 to 5 and keeps the first one that opens, e.g. if
				// ...oecserverproxy.log0 is held by another process, ...log1 is used; after six
				// failures m_LogFile stays null and Log silently drops messages.
				for(int i=0; i < 6; i++)
				{
					string file_name = GetLogFileName("oecserverproxy");
					try
					{
						m_LogFile = new System.IO.StreamWriter(file_name + i);
						m_LogFile.AutoFlush = true;
					}
					catch(Exception)
					{
						continue;
					}
					break;
				}
			}

			if(oecFutureContractList == null)
				oecFutureContractList = new Hashtable();

			if(oecOptionContractList == null)
				oecOptionContractList = new Hashtable();

			if(oecForexContractList == null)
				oecForexContractList = new Hashtable();

			if(oecEquityContractList == null)
				oecEquityContractList = new Hashtable();

			if(oecIndexContractList == null)
				oecIndexContractList = new Hashtable();

			if(oecLookupContractList == null)
				oecLookupContractList = new Hashtable();

			if(IntOrderIDList == null)
				IntOrderIDList = new Hashtable();

			if(IntOrderList == null)
				IntOrderList = new Hashtable();

			if(NullContractList == null)
				NullContractList = new Hashtable();

			if(MPReqs == null)
				MPReqs = new Hashtable();

			if(CurPrices == null)
				CurPrices = new Hashtable();

			if(CurDOMPrices == null)
				CurDOMPrices = new Hashtable();

			if(SubscrRTContr == null)
				SubscrRTContr = new Hashtable();

			if(HistReqIDs == null)
				HistReqIDs = new Hashtable();

			if(HistReqIDs == null)
				HistReqIDs = new Hashtable();

			if(HistTrendInfos == null)
				HistTrendInfos = new Hashtable();

			if(m_RTSubscriptions == null)
				m_RTSubscriptions = new Hashtable();

			if(m_WaitSubscriptions == null)
				m_WaitSubscriptions = new Hashtable();

			if(AccountCurrencyList == null)
				AccountCurrencyList = new Hashtable();
			
			// RT data
			CreateRTArr(UPDATE_TICK_COUNT);

			if(m_RTTimer == null)
			{
				m_RTTimer = new System.Windows.Forms.Timer();
				// 50 ms gives up to 20 flushes of buffered prices per second; the Tick handler is
				// attached in Connect.
				m_RTTimer.Interval = 50;
			}

			try
			{
				if(oecClient1 == null)
				{
					oecClient1 = OECClient.CreateInstance(false);
					string sUUID = GetServerUUID();
					// An empty identifier leaves the client's own UUID untouched.
					if(sUUID.Length > 0)
						oecClient1.UUID = GetServerUUID();
				}
				if(oecClient1 != null)
				{
					// When the client reports remote hosting, another process owns the connection
					// and this instance must not close it.
					bFirstClient = !oecClient1.RemoteHostingEnabled;
					OECClient gobal = OECClient.Global;
					
					// Configure logging of price, order, and acccount updates.
					LoggingConfiguration loggingConfig = new LoggingConfiguration();
					loggingConfig.Level = LogLevel.LogPrice | LogLevel.LogAccount | LogLevel.LogOrder;
					loggingConfig.DataFeedLoggingInterval = TimeSpan.FromSeconds(1);
					loggingConfig.DataFeedLogIndexNumber = 2000; // Log first 2000 ticks
					gobal.SetLoggingConfig(loggingConfig);

					// Log Access
					OEC.Log.Start(GetLogFileName("oecserverproxy"));
				}
			}
			catch(Exception)
			{
			}

			// Any exception above is swallowed, so a failed client creation shows up only as a
			// false result.
			return oecClient1 != null;
		}

		/// <summary>
		/// Sends everything buffered since the last tick in one OnPriceChanged call. An empty
		/// ContractID after the last filled row marks the end; e.g. three buffered ticks fill rows
		/// 0 to 2 and row 3 is set to "". AddRTTick always keeps that slot free.
		/// </summary>
		void UpdateRT()
		{
			lock(rt_lock){
				if(m_CurRTIndex > 0)
				{
					m_RTData.m_ContractID[m_CurRTIndex] = "";

					m_OnPriceChanged(m_RTData);
					m_CurRTIndex = 0;
					// check for exp. length
					if(GetRTArrLength() > 5000)
						CreateRTArr(UPDATE_TICK_COUNT);
				}
			}
		}

		/// <summary>
		/// Runs UpdateOrderStates at most once every 30 seconds after the first stamp;
		/// OnLoginComplete stamps it 60 seconds ahead, so the first check comes about 90 seconds
		/// after login.
		/// </summary>
		void CheckUpdateOrderStates()
		{
			if(m_LastUpdateOrderStates.Ticks > 0)
			{
				DateTime cur_time = DateTime.UtcNow;
				if(m_LastUpdateOrderStates.AddSeconds(30) < cur_time)
				{
					UpdateOrderStates();
					m_LastUpdateOrderStates = cur_time;
				}
			}
		}

		/// <summary>
		/// Periodic driver: until contract info has been requested it only retries that; afterwards
		/// it replays, answers position requests, flushes prices and sends due final order states,
		/// in that order. Exceptions are swallowed so the flag is always reset and the timer keeps
		/// running.
		/// </summary>
		void OnTimedEvent(Object source, EventArgs e)
		{
			if(bInTimer)
				return;
			bInTimer = true;
			try{
				if(ContrInfoRequested == false) 
					RequestContrInfo();
				else
				{
					CheckNeedReplay();

					UpdateMP();

					UpdateRT();

					SendCompleteStatus();
				}
			}
			catch (System.Exception)
			{
			}
			bInTimer = false;
		}

		/// <summary>
		/// Requires Initialize to have run. It returns RES_OK at once while a login is pending;
		/// otherwise it hooks every client event and starts the connection, whose outcome arrives
		/// later through oecClient1_OnLoginComplete or oecClient1_OnLoginFailed.
		/// </summary>
		public int Connect() 
		{
			int res = RES_FAIL;
			if(CheckCreated() == false)
				return RES_FAIL;

			if(bConnecting)
				return RES_OK;

			if(m_RTTimer != null)
			{
				// Each Connect adds one timer handler and each Disconnect removes one.
				m_RTTimer.Tick += new EventHandler(OnTimedEvent);
				m_RTTimer.Enabled = true;
			}

			oecClient1.OnLoginComplete += new OnLoginCompleteEvent(oecClient1_OnLoginComplete);
			oecClient1.OnDisconnected += new OnDisconnectedEvent(oecClient1_OnDisconnected);
			oecClient1.OnLoginFailed += new OnLoginFailedEvent(oecClient1_OnLoginFailed);
			oecClient1.OnPriceChanged += new OnPriceChangedEvent(oecClient1_OnPriceChanged);
			oecClient1.OnTicksReceived += new OnTicksReceivedEvent(oecClient1_OnTicksReceived);
			oecClient1.OnBarsReceived += new OnBarsReceivedEvent(oecClient1_OnBarsReceived);
			oecClient1.OnHistoryReceived += new OnHistoryReceivedEvent(oecClient1_OnHistoryReceived);
			oecClient1.OnError += new OnErrorEvent(oecClient1_OnError);
			oecClient1.OnContractsChanged += new OnContractsChangedEvent(oecClient1_OnContractsChanged);
			oecClient1.OnSymbolLookupReceived += new OnSymbolLookupEvent(oecClient1_OnSymbolLookupEvent);
			oecClient1.OnOrderFilled += new OnOrderFilledEvent(oecClient1_OnOrderFilled);
			oecClient1.OnOrderStateChanged += new OnOrderStateChangedEvent(oecClient1_OnOrderStateChanged);
			oecClient1.OnCommandUpdated += new OnCommandUpdatedEvent(oecClient1_OnCommandUpdated);
			oecClient1.OnAvgPositionChanged += new OnPositionChangedEvent(oecClient1_OnAvgPositionChanged);
			oecClient1.OnBalanceChanged += new OnBalanceChangedEvent(oecClient1_OnBalanceChanged);
			oecClient1.OnDOMChanged += new OnDOMChangedEvent(oecClient1_OnDOMChanged);
			oecClient1.OnUserMessage += new OEC.API.OnUserMessageEvent(oecClient1_OnUserMessage);
			oecClient1.OnUserStatusChanged += new OEC.API.OnUserStatusChangedEvent(oecClient1_OnUserStatusChanged);

			try
			{
				if(oecClient1.RemoteHostingEnabled)
				{
					// With remote hosting the login already happened in another process, so the
					// completion steps run at once.
					oecClient1_OnLoginComplete();
				}
				else
				if(RES_OK != IsConnected())
				{
					// Set before the client call so a second Connect during the login returns
					// immediately.
					bConnecting = true;
					Log("Params: server= " + ConnParams.m_Server + " Port= " + ConnParams.m_numPort + " NativeStopPrice= " + ConnParams.m_bNativeStopPrice);
					Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> CONNECT START");
					oecClient1.Connect(ConnParams.m_Server, ConnParams.m_numPort, ConnParams.m_Login, ConnParams.m_Password, false);
					Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> CONNECT FINISH");
				}
				res = RES_OK;
			}
			catch(Exception ex)
			{
				if(m_OnError != null)
					m_OnError("Connect failed: " + ex.Message);
				Log("=============== CONNECT ERR: " + ex.Message);
				// Resets connection flags as an unexpected disconnect would, and the client is
				// then dropped so the next Connect creates a new one.
				oecClient1_OnDisconnected(true);
				oecClient1 = null;
			}
			return res;
		}

		/// <summary>
		/// Only tick and minute entries hold a Subscription to cancel; Status and DOM entries are
		/// skipped. Each cancel is wrapped so one failure does not stop the rest, and entries stay
		/// in the table.
		/// </summary>
		void CancelRTSubscriptions()
		{
			// Close all pending subscriptions
			foreach(string skey in m_RTSubscriptions.Keys)
			{
				SSubscriptionInfo subsc_info = new SSubscriptionInfo(skey);
				if(RES_OK == GetSubscrInfoByKey(skey, ref subsc_info))
				{
					try
					{
						if(subsc_info.IsSubscriptionReq())
							oecClient1.CancelSubscription((OEC.API.Subscription)subsc_info.m_ReqObj);
					}
					catch(Exception)
					{}
				}
			}
		}

		/// <summary>
		/// The timer is stopped first so no flush or replay runs during teardown. Data handlers are
		/// unhooked and subscriptions cancelled before the connection is closed, and only an
		/// instance that made its own connection closes it.
		/// </summary>
		public int Disconnect()
		{
			bConnecting = false;
			bAccountListRequested = false;

			if(m_RTTimer != null)
			{
				m_RTTimer.Enabled = false;
				m_RTTimer.Tick -= new EventHandler(OnTimedEvent);
			}

			// Without a client the timer has still been stopped, but RES_FAIL is returned.
			if (oecClient1 == null) {
				return RES_FAIL;
			}

			Log("Disconnect Start");

			oecClient1.OnPriceChanged -= new OnPriceChangedEvent(oecClient1_OnPriceChanged);
			oecClient1.OnTicksReceived -= new OnTicksReceivedEvent(oecClient1_OnTicksReceived);
			oecClient1.OnBarsReceived -= new OnBarsReceivedEvent(oecClient1_OnBarsReceived);
			oecClient1.OnHistoryReceived -= new OnHistoryReceivedEvent(oecClient1_OnHistoryReceived);
			oecClient1.OnContractsChanged -= new OnContractsChangedEvent(oecClient1_OnContractsChanged);
			oecClient1.OnSymbolLookupReceived -= new OnSymbolLookupEvent(oecClient1_OnSymbolLookupEvent);
			oecClient1.OnOrderFilled -= new OnOrderFilledEvent(oecClient1_OnOrderFilled);
			oecClient1.OnOrderStateChanged -= new OnOrderStateChangedEvent(oecClient1_OnOrderStateChanged);
			oecClient1.OnCommandUpdated -= new OnCommandUpdatedEvent(oecClient1_OnCommandUpdated);
			oecClient1.OnAvgPositionChanged -= new OnPositionChangedEvent(oecClient1_OnAvgPositionChanged);
			oecClient1.OnBalanceChanged -= new OnBalanceChangedEvent(oecClient1_OnBalanceChanged);
			oecClient1.OnDOMChanged -= new OEC.API.OnDOMChangedEvent(oecClient1_OnDOMChanged);
			oecClient1.OnUserMessage -= new OnUserMessageEvent(oecClient1_OnUserMessage);
			oecClient1.OnUserStatusChanged -= new OnUserStatusChangedEvent(oecClient1_OnUserStatusChanged);
			CancelRTSubscriptions();

			if(bFirstClient)
			{
				try
				{
					oecClient1.Disconnect();
				}
				catch(Exception ex)
				{
					if(m_OnError != null)
						m_OnError("Disconnect failed: " + ex.Message);
				}
				// One second pause after closing the connection before the remaining handlers are
				// removed.
				System.Threading.Thread.Sleep(1000);
				bFirstClient = false;
			}

			// Login, error and disconnect handlers are removed last, so notifications raised while
			// the connection is closing still reach them.
			oecClient1.OnLoginComplete -= new OnLoginCompleteEvent(oecClient1_OnLoginComplete);
			oecClient1.OnLoginFailed -= new OnLoginFailedEvent(oecClient1_OnLoginFailed);
			oecClient1.OnError -= new OnErrorEvent(oecClient1_OnError);
			oecClient1.OnDisconnected -= new OnDisconnectedEvent(oecClient1_OnDisconnected);

			GC.Collect(); 
			GC.WaitForPendingFinalizers(); 
			Log("Disconnect Finish");
			return RES_OK;
		}

		/// <summary>
		/// Searches the future, forex, equity, index and option tables in that order, then open
		/// positions of every account by their contract's ToString(). Requires CheckCreated to have
		/// run. An unknown symbol that has not already failed triggers an asynchronous lookup, so
		/// this call still fails but a later one can succeed once the reply fills a table.
		/// </summary>
		public int GetContractByString(String strContract, ref OEC.API.Contract c)
		{
			int res = RES_FAIL;
			if (null == oecClient1){
				return RES_FAIL;
			}
		
			c = (OEC.API.Contract)oecFutureContractList[strContract];
			if(null == c)
				c = (OEC.API.Contract)oecForexContractList[strContract];
			if(null == c)
				c = (OEC.API.Contract)oecEquityContractList[strContract];
			if(null == c)
				c = (OEC.API.Contract)oecIndexContractList[strContract];
			if(null == c)
				c = (OEC.API.Contract)oecOptionContractList[strContract];
			if(null == c)
			{
				foreach(OEC.API.Account acc in oecClient1.Accounts)
				{
					foreach(OEC.API.Position pos in acc.AvgPositions)
					{
						if(pos.Contract.ToString() == strContract)
						{
							c = pos.Contract;
							break;
						}
					}
					if(c != null)
						break;
				}
			}
			if(c == null && !NullContractList.ContainsKey(strContract))
				RequestContracts(ContractKind.ContractKind_Unknown, strContract);

			res = c != null ? RES_OK : RES_FAIL;

			return res;
		}

		/// <summary>
		/// Key format is contract, subscription type name and interval separated by tabs, e.g.
		/// "ABC\tSubscrType_Minute\t1"; both overloads must produce the same text for the same
		/// inputs.
		/// </summary>
		string GetSubscrKey(OECDataInfo SubscrInfo)
		{
			return SubscrInfo.m_Contract + "\t" + SubscrInfo.m_SubscrType + "\t" + SubscrInfo.m_Interv;
		}

		string GetSubscrKey(string strContract, OECSubscrType SubscrType, int Interv)
		{
			return strContract + "\t" + SubscrType + "\t" + Interv;
		}

		/// <summary>
		/// Succeeds only for an entry that exists and has a request object; on failure subscr_info
		/// is left unchanged.
		/// </summary>
		int GetSubscrInfoByKey(string SubscrKey, ref SSubscriptionInfo subscr_info)
		{
			int res = RES_FAIL;
			if(m_RTSubscriptions.ContainsKey(SubscrKey))
			{
				subscr_info = (SSubscriptionInfo)m_RTSubscriptions[SubscrKey];
				if(subscr_info.m_ReqObj != null)
					res = RES_OK;
			}
			return res;
		}

		/// <summary>
		/// The realtime tick handler only finds subscriptions stored with interval 0, so Subscribe
		/// must have been called with that interval for ticks to flow.
		/// </summary>
		string GetTicksSubscrKey(string strContract)
		{
			return GetSubscrKey(strContract, OECSubscrType.SubscrType_Tick, 0);
		}

		/// <summary>
		/// Likewise, realtime minute bars are only matched for subscriptions stored with interval
		/// 1.
		/// </summary>
		string GetMinutesSubscrKey(string strContract)
		{
			return GetSubscrKey(strContract, OECSubscrType.SubscrType_Minute, 1);
		}

		OEC.API.Subscription GetTicksSubscription(string strContract)
		{
			OEC.API.Subscription subscr = null;
			string strKey = GetTicksSubscrKey(strContract);
			SSubscriptionInfo cur_subscr = new SSubscriptionInfo(strKey);
			if(RES_OK == GetSubscrInfoByKey(strKey, ref cur_subscr))
				subscr = (OEC.API.Subscription)cur_subscr.m_ReqObj;
			return subscr;
		}

		OEC.API.Subscription GetMinutesSubscription(string strContract)
		{
			OEC.API.Subscription subscr = null;
			string strKey = GetMinutesSubscrKey(strContract);
			SSubscriptionInfo cur_subscr = new SSubscriptionInfo(strKey);
			if(RES_OK == GetSubscrInfoByKey(strKey, ref cur_subscr))
				subscr = (OEC.API.Subscription)cur_subscr.m_ReqObj;
			return subscr;
		}

		/// <summary>
		/// Returns the key of the sibling subscription: DOM for Status and Status for any other
		/// type. Status and DOM share one client-level Subscribe on the contract, so each side
		/// checks whether the other is active before subscribing or unsubscribing. The struct is
		/// copied, so the caller's value is unchanged.
		/// </summary>
		string GetStatusDOMKey(OECDataInfo SubscrInfo)
		{
			OECDataInfo si = new OECDataInfo();
			si = SubscrInfo;
			si.m_SubscrType = SubscrInfo.m_SubscrType == OECSubscrType.SubscrType_DOM ? OECSubscrType.SubscrType_Status : OECSubscrType.SubscrType_DOM;
			return GetSubscrKey(si);
		}

		/// <summary>
		/// An unknown contract parks the request in m_WaitSubscriptions and returns RES_FAIL;
		/// OnRecvContract retries it when the contract arrives. A known contract first has any
		/// subscription under the same key cancelled, then is subscribed by type and recorded with
		/// its request object.
		/// </summary>
		public int Subscribe (OECDataInfo SubscrInfo)
		{
			int res = RES_FAIL;
			OEC.API.Contract con = null;
			res = GetContractByString(SubscrInfo.m_Contract, ref con);
			string strKey = GetSubscrKey(SubscrInfo);
			if(res == RES_OK)
			{
				Log("Subscribe: Key= " + strKey);
				try
				{
					// if Tick, History Min or Tick realtime already subscribed - cancel it
					Unsubscribe(SubscrInfo);

					// We need to give the system a chance to cancel the subscription.
					System.Threading.Thread.Sleep(1);

					object SubscrObj = null;
					switch(SubscrInfo.m_SubscrType)
					{
						case OECSubscrType.SubscrType_Status:
							if(!m_RTSubscriptions.ContainsKey(GetStatusDOMKey(SubscrInfo)))
							{
								Log("SUBSCRIBE ON STATUS");
								oecClient1.Subscribe(con);
							}
							// The contract string stands in as the request object, so
							// GetSubscrInfoByKey treats the Status entry as active.
							SubscrObj = SubscrInfo.m_Contract;
							break;

						case OECSubscrType.SubscrType_Tick:
							SubscrObj = oecClient1.SubscribeTicks(con, DateTime.UtcNow);
							break;

						case OECSubscrType.SubscrType_Minute:
							TimeSpan Min1 = new TimeSpan(0, 1, 0);
							SubscrObj = oecClient1.SubscribeBars(con, DateTime.UtcNow, Min1);
							break;
							
						case OECSubscrType.SubscrType_DOM:
							if(!m_RTSubscriptions.ContainsKey(GetStatusDOMKey(SubscrInfo)))
							{
								Log("SUBSCRIBE ON DOM");
								oecClient1.Subscribe(con);
							}
							else
								Log("CONTAINS " + GetStatusDOMKey(SubscrInfo));
							// DOM always adds the depth subscription, but the plain contract
							// subscription only when Status does not already hold it.
							oecClient1.SubscribeDOM(con);
							SubscrObj = SubscrInfo.m_Contract;
							break;
					}

					// A subscription type outside the four cases leaves SubscrObj null, so nothing
					// is recorded and RES_FAIL is returned.
					if(SubscrObj != null)
					{
						m_RTSubscriptions[strKey] = new SSubscriptionInfo(SubscrInfo, SubscrObj);
						res = RES_OK;
					}
				}
				catch(Exception ex)
				{
					if(m_OnError != null)
						m_OnError("Subscribe failed: " + ex.Message);
				}
			}
			else
			{
				m_WaitSubscriptions[strKey] = new SSubscriptionInfo(SubscrInfo);
			}

			return res;
		}

		/// <summary>
		/// Fails when the contract is unknown or no active entry exists for the key. Status and DOM
		/// release the shared client subscription only when the sibling is no longer active. The
		/// entry is removed only if the client calls did not throw.
		/// </summary>
		public int Unsubscribe(OECDataInfo SubscrInfo)
		{
			int res = RES_FAIL;
			OEC.API.Contract cont = null;
			res = GetContractByString(SubscrInfo.m_Contract, ref cont);
			string strKey = GetSubscrKey(SubscrInfo);
			if(res == RES_OK)
			{
				SSubscriptionInfo cur_subscr = new SSubscriptionInfo(strKey);
				if(RES_OK != GetSubscrInfoByKey(strKey, ref cur_subscr))
					return RES_FAIL;
				Log("Unsubscribe: Key= " + strKey);
				try
				{
					switch(SubscrInfo.m_SubscrType)
					{
						case OECSubscrType.SubscrType_Status:
							if(!m_RTSubscriptions.ContainsKey(GetStatusDOMKey(SubscrInfo)))
							{
								Log("UNSUBSCRIBE ON STATUS");
								oecClient1.Unsubscribe(cont);
							}
							break;

						case OECSubscrType.SubscrType_Tick:
						case OECSubscrType.SubscrType_Minute:
							oecClient1.CancelSubscription((OEC.API.Subscription)cur_subscr.m_ReqObj);
							break;

						case OECSubscrType.SubscrType_DOM:
							if(!m_RTSubscriptions.ContainsKey(GetStatusDOMKey(SubscrInfo)))
							{
								Log("UNSUBSCRIBE ON DOM");
								oecClient1.Unsubscribe(cont);
							}
							oecClient1.UnsubscribeDOM(cont);
							break;
					}

					m_RTSubscriptions.Remove(strKey);
				}
				catch(Exception ex)
				{
					if(m_OnError != null)
						m_OnError("Unsubscribe failed: " + ex.Message);
				}
			}

			return res;
		}

		/// <summary>
		/// Needs a client and a contract data handler; the requests it issues answer later through
		/// the contract callbacks.
		/// </summary>
		public int RequestSymbolList() 
		{
			int res = RES_FAIL;
			if (null == oecClient1 || null == m_OnContractData){
				return RES_FAIL;
			}

			RequestAllContracts();
			res = RES_OK;

			return res;
		}

		/// <summary>
		/// Re-sends contracts already cached for the given type through OnContractData; base and
		/// other types select no table and send nothing.
		/// </summary>
		void UpdateContractData (OECContractType ContractType)
		{
			OECContractData ContractData = new OECContractData();
			ContractData.m_Type = ContractType;

			Hashtable contractList = null;
			OEC.API.Contract c;

			switch(ContractType) 
			{
				case OECContractType.FutureContract:
					contractList = oecFutureContractList;
					break;
				case OECContractType.OptionContract:
					contractList = oecOptionContractList;
					break;
				case OECContractType.ForexContract:
					contractList = oecForexContractList;
					break;
				case OECContractType.EquityContract:
					contractList = oecEquityContractList;
					break;
				case OECContractType.IndexContract:
					contractList = oecIndexContractList;
					break;
			}

			if (null != contractList){
				foreach (OEC.API.Contract newC in contractList.Values){
					c = newC;
					GetContrData(ref c, ref ContractData);
					m_OnContractData(ContractData);
				}
			}
		}

		/// <summary>
		/// Cached contracts go out first; the result reflects only whether new requests could be
		/// issued. The option, forex, equity and index variants below follow the same pattern.
		/// </summary>
		public int RequestFutureSymbolList (string strSymbol) 
		{
			UpdateContractData(OECContractType.FutureContract);
			int res = RequestFutureContracts(strSymbol) ? RES_OK : RES_FAIL;
			return res;
		}

		public int RequestOptionSymbolList (string strSymbol) 
		{
			UpdateContractData(OECContractType.OptionContract);
			int res = RequestOptionContracts(strSymbol) ? RES_OK : RES_FAIL;
			return res;
		}

		public int RequestForexSymbolList (string strSymbol) 
		{
			UpdateContractData(OECContractType.ForexContract);
			int res = RequestForexContracts(strSymbol) ? RES_OK : RES_FAIL;
			return res;
		}

		public int RequestEquitySymbolList (string strSymbol) 
		{
			UpdateContractData(OECContractType.EquityContract);
			int res = RequestEquityContracts(strSymbol) ? RES_OK : RES_FAIL;
			return res;
		}

		public int RequestIndexSymbolList (string strSymbol) 
		{
			UpdateContractData(OECContractType.IndexContract);
			int res = RequestIndexContracts(strSymbol) ? RES_OK : RES_FAIL;
			return res;
		}

		/// <summary>
		/// Starts a history request by type and returns the client's request ID, or -1 for an
		/// unhandled type or a failed request. Tick history starts with a single tick-bar request;
		/// OnBarsHistory answers it by issuing the real tick request.
		/// </summary>
		public int RequestHistory(OECHistoryRequestParams HistoryRequestParams) 
		{
			Int32 ReqID = INVALID_REQUEST_ID;

			switch(HistoryRequestParams.m_Type)
			{
			case OECHistoryType.TickHistory:
				ReqID = RequestTickBars(HistoryRequestParams.m_Contract, HistoryRequestParams.m_StartTime, 1, 200);
				break;
			case OECHistoryType.AskTickHistory:
			case OECHistoryType.BidTickHistory:
				ReqID = RequestTicks(HistoryRequestParams.m_Contract, HistoryRequestParams.m_StartTime, HistoryRequestParams.m_FinishTime);
				break;
			case OECHistoryType.MinuteHistory:
				ReqID = RequestBars(HistoryRequestParams.m_Contract, HistoryRequestParams.m_StartTime, HistoryRequestParams.m_FinishTime, 1);
				break;
			case OECHistoryType.DayHistory:
				ReqID = RequestDays(HistoryRequestParams.m_Contract, HistoryRequestParams.m_StartTime, HistoryRequestParams.m_FinishTime);
				break;
			}

			if(INVALID_REQUEST_ID != ReqID)
				HistReqIDs[ReqID] = HistoryRequestParams;

			return ReqID;
		}

		/// <summary>
		/// Requests Amount tick bars from StartTime; the reply has Subscr.Amount above zero, which
		/// OnBarsHistory uses to recognize this first phase of tick history.
		/// </summary>
		Int32 RequestTickBars(string strContract, DateTime StartTime, int Amount, int Interval)
		{
			Int32 ReqID = INVALID_REQUEST_ID;
			Log("RequestTickBars Contr= " + strContract + " Start= " + StartTime + " Amount= " + Amount);
			OEC.API.Contract con = null;
			if(RES_OK == GetContractByString(strContract, ref con)) 
			{
				try 
				{
					OEC.API.Subscription subscr = oecClient1.RequestBars(con, StartTime, Amount, SubscriptionType.Tick, Interval, false);
					Log("RequestTickBars ID= " + subscr.ID);
					ReqID = subscr.ID;
				}
				catch(Exception ex) 
				{
					// Any failure of the request call is handled as a disconnect and reported to
					// the host.
					oecClient1_OnDisconnected(true);
					if(m_OnError != null)
						m_OnError("RequestTicks failed: " + ex.Message);
				}
			}
			return ReqID;
		}

		Int32 RequestTicks (string strContract, DateTime StartTime, DateTime FinishTime)
		{
			Int32 ReqID = INVALID_REQUEST_ID;
			Log("RequestTicks Contr= " + strContract + " Start= " + StartTime + " Finish= " + FinishTime);
			OEC.API.Contract con = null;
			if(RES_OK == GetContractByString(strContract, ref con)) 
			{
				try 
				{
					// All ticks between the two times, with interval 0.
					OEC.API.Subscription subscr = oecClient1.RequestBars(con, StartTime, FinishTime, SubscriptionType.AllTicks, 0);
					Log("RequestTicks ID= " + subscr.ID);
					ReqID = subscr.ID;
				}
				catch(Exception ex) 
				{
					oecClient1_OnDisconnected(true);
					if(m_OnError != null)
						m_OnError("RequestTicks failed: " + ex.Message);
				}
			}
			return ReqID;
		}

		Int32 RequestBars (string strContract, DateTime StartTime, DateTime FinishTime, int Interv)
		{
			Int32 ReqID = INVALID_REQUEST_ID;
			Log("RequestBars Contr= " + strContract + " Start= " + StartTime + " Finish= " + FinishTime + " Interv= " + Interv);
			OEC.API.Contract con = null;

			TimeSpan timeInterval = TimeSpan.FromMinutes(Interv);
			if(RES_OK == GetContractByString(strContract, ref con)) 
			{
				try 
				{
					// Minute bars of Interv minutes each over the given range.
					OEC.API.Subscription subscr = oecClient1.RequestBars(con, StartTime, FinishTime, SubscriptionType.Minute, Interv);
					Log("RequestBars ID= " + subscr.ID);
					ReqID = subscr.ID;

				}
				catch(Exception ex) 
				{
					oecClient1_OnDisconnected(true);
					if(m_OnError != null)
						m_OnError("RequestBars failed: " + ex.Message);
				}
			}
			return ReqID;
		}

		Int32 RequestDays (string strContract, DateTime StartTime, DateTime FinishTime)
		{
			Int32 ReqID = INVALID_REQUEST_ID;
			Log("RequestDays Contr= " + strContract + " Start= " + StartTime + " Finish= " + FinishTime);
			OEC.API.Contract con = null;
			if(RES_OK == GetContractByString(strContract, ref con)) 
			{
				try 
				{
					// Day bars use an interval in minutes, which is 1440 for one day.
					OEC.API.Subscription subscr = oecClient1.RequestBars(con, StartTime, FinishTime, SubscriptionType.Day, (int)TimeSpan.FromDays(1).TotalMinutes);
					Log("RequestDays ID= " + subscr.ID);
					ReqID = subscr.ID;
				}
				catch(Exception ex) 
				{
					oecClient1_OnDisconnected(true);
					if(m_OnError != null)
						m_OnError("RequestHistory failed: " + ex.Message);
				}
			}
			return ReqID;
		}

		/// <summary>
		/// Always raises OnContractStatus with the symbol and true when it is cached, or an empty
		/// symbol and false when not. After login, the first symbol containing " C" or " P" also
		/// triggers one option list request. An uncached symbol is looked up once per connection as
		/// equity, index and an unfiltered lookup, so a later call can find it.
		/// </summary>
		public int IsContractReady(string strContract)
		{
			if(bLoginCompleted && !bOptListRequested)
			{
				if(strContract.Contains(" C") || strContract.Contains(" P"))
				{
					RequestOptionContracts(strContract);
					bOptListRequested = true;
				}
			}
			// Only the five kind tables count; a contract found only through an open position is
			// not ready here.
			int res = (oecFutureContractList[strContract] != null ||
				oecForexContractList[strContract] != null ||
				oecEquityContractList[strContract] != null ||
				oecIndexContractList[strContract] != null ||
				oecOptionContractList[strContract] != null) ? RES_OK : RES_FAIL;

			if(res != RES_OK)
			{
				// For inline symbols
				if(bLoginCompleted && oecLookupContractList[strContract] == null)
				{
					// Recorded before the requests so repeated calls for the same symbol do not
					// issue them again.
					oecLookupContractList[strContract] = strContract;
					RequestEquityContracts(strContract);
					RequestIndexContracts(strContract);
					Log("Request Contr List: " + strContract);
					OECContractData cd = new OECContractData();
					cd.m_Symbol = strContract;
					cd.m_Type = OECContractType.BaseContract;
					RequestContractList(cd);
				}
			}

			m_OnContractStatus(strContract, res == RES_OK ? strContract : "", res == RES_OK);

			return res;
		}

		/// <summary>
		/// Requires a complete connection; a contract type without a case leaves RES_FAIL.
		/// </summary>
		public int RequestContractList(OECContractData ContractData) 
		{
			int res = RES_FAIL;
			if(RES_OK == IsConnected()) {
				Log(">>> Request ContrList: " + ContractData.m_Symbol);
				switch(ContractData.m_Type) 
				{
					case OECContractType.FutureContract:
						res = RequestFutureContracts(ContractData.m_Symbol) ? RES_OK : RES_FAIL;
						break;
					case OECContractType.OptionContract:
						res = RequestOptionContracts(ContractData.m_Symbol) ? RES_OK : RES_FAIL;
						break;
					case OECContractType.ForexContract:
						res = RequestForexContracts(ContractData.m_Symbol) ? RES_OK : RES_FAIL;
						break;
					case OECContractType.EquityContract:
						res = RequestEquityContracts(ContractData.m_Symbol) ? RES_OK : RES_FAIL;
						break;
					case OECContractType.IndexContract:
						res = RequestIndexContracts(ContractData.m_Symbol) ? RES_OK : RES_FAIL;
						break;
					case OECContractType.BaseContract:
						res = RequestContract(ContractData.m_Symbol) ? RES_OK : RES_FAIL;
						break;
				}
			}
			return res;
		}

		/// <summary>
		/// Fails when the contract or the account cannot be resolved. Flags and order type are cast
		/// by numeric value, so the host's enums must share the client's values. The draft is
		/// accepted only when it reports no invalid parts.
		/// </summary>
		int GetOrderDraftByParams(string strContract, OECOrderParams OrderParams, ref OEC.API.OrderDraft draft)
		{
			OEC.API.Contract con = null;
			int res = GetContractByString(strContract, ref con);
			if (res == RES_OK)
				res = GetAccountByName(OrderParams.m_AddParams.m_Account, ref draft);
			if (res == RES_OK)
			{
				draft.Contract = con;
				draft.Flags = (OrderFlags)OrderParams.m_AddParams.m_Flags;				

				draft.Side = OrderParams.m_bBuy ? OrderSide.Buy : OrderSide.Sell;
				draft.Quantity = OrderParams.m_Quantity;
				draft.ClearExtData();

				draft.Type = (OrderType)OrderParams.m_Type;
				// Start and end take the widest validity range the client allows.
				draft.Start = OEC.API.Version.MinimumStart;
				draft.End = OEC.API.Version.MaximumEnd;

				draft.Price = OrderParams.m_Price1;
				draft.Price2 = OrderParams.m_Price2;
				// The internal order ID travels in the order comments, which GetIntOrderID reads
				// back for orders replayed from an earlier session.
				draft.Comments = OrderParams.m_IntOrderID.ToString();	

				OrderParts invalids = draft.GetInvalidParts();
				res = invalids == (OrderParts)0 ? RES_OK : RES_FAIL;
			}
			return res;
		}

		/// <summary>
		/// Only quantity, type and both prices are changed on the existing order; the contract is
		/// only checked to be known.
		/// </summary>
		int ModyfyOrderDraftByParams(string strContract, OECOrderParams OrderParams, ref OEC.API.ModifyOrderDraft draft)
		{
			OEC.API.Contract con = null;
			int res = GetContractByString(strContract, ref con);
			if (res == RES_OK)
			{
				draft.Quantity = OrderParams.m_Quantity;

				draft.Type = (OrderType)OrderParams.m_Type;

				draft.Price = OrderParams.m_Price1;
				draft.Price2 = OrderParams.m_Price2;

				OrderParts invalids = draft.GetInvalidParts();
				res = invalids == (OrderParts)0 ? RES_OK : RES_FAIL;
			}
			return res;
		}

		int GetVerOrderID(ref OEC.API.Order ord)
		{
			// Ticket number offset by 1000, e.g. ticket 5 gives 1005.
			return ord.TicketNumber + 1000;
		}

		/// <summary>
		/// Only when native stops are off: a stop or stop-limit whose trigger the cached quote has
		/// already reached becomes a market order with price 0. A buy converts when the stop is at
		/// or below both ask and last, e.g. stop 100 with ask 100.25 and last 100.5. A sell
		/// converts when the stop is at or above both bid and last. Cached ask, bid and last must
		/// all be positive. Returns true only when converted.
		/// </summary>
		bool ConvertOrderParams(string strContract, ref OECOrderParams NewOrderParams)
		{
			bool bRes = false;
			if(ConnParams.m_bNativeStopPrice)
				return bRes;
			if(CurPrices.ContainsKey(strContract))
			{
				OECRTData RTData = (OECRTData)CurPrices[strContract];
				if(RTData.m_Ask <= 0 || RTData.m_Bid <= 0 || RTData.m_Last <= 0)
					return false;

				if(OECOrderType.StopLimitOrder == NewOrderParams.m_Type || OECOrderType.StopOrder == NewOrderParams.m_Type)
				{
					// if order should be sent now - change to Mkt order
					if(NewOrderParams.m_bBuy)
					{
						if(NewOrderParams.m_Price1 <= RTData.m_Ask && NewOrderParams.m_Price1 <= RTData.m_Last)
						{
							NewOrderParams.m_Type = OECOrderType.MarketOrder;
							NewOrderParams.m_Price1 = 0;
							bRes = true;
						}
					}
					else
					{
						if(NewOrderParams.m_Price1 >= RTData.m_Bid && NewOrderParams.m_Price1 >= RTData.m_Last)
						{
							NewOrderParams.m_Type = OECOrderType.MarketOrder;
							NewOrderParams.m_Price1 = 0;
							bRes = true;
						}
					}
				}
				if(bRes)
					Log("Conv: Ask= " + RTData.m_Ask + " Bid= " + RTData.m_Bid);
			}
			return bRes;
		}

		/// <summary>
		/// An order found under the internal ID, first in IntOrderList and then among the client's
		/// orders by the same number, is modified. Otherwise a modify request fails, because its
		/// order is gone, and anything else is sent as a new order and recorded in both order maps.
		/// </summary>
		public int PlaceOrder(string strContract, OECOrderParams OrderParams)
		{
			Log("PlaceOrder: Price1= " + OrderParams.m_Price1 + " Price2= " + OrderParams.m_Price2 + " Qty= " + OrderParams.m_Quantity + " IntID= " + OrderParams.m_IntOrderID);
			int res = RES_FAIL;
			int IntOrderID = OrderParams.m_IntOrderID;
			OECOrderParams NewOrderParams = (OECOrderParams)OrderParams;
			// The modify branch below passes OrderParams rather than NewOrderParams, so the market
			// conversion applies only to new orders.
			ConvertOrderParams(strContract, ref NewOrderParams);

			OEC.API.ModifyOrderDraft draft = null;

			OEC.API.Order FoundOrder = null;
			if(IntOrderList.ContainsKey(IntOrderID))
				FoundOrder = (OEC.API.Order)IntOrderList[IntOrderID];
			else if(oecClient1.Orders.ContainsKey(IntOrderID))
				FoundOrder = oecClient1.Orders[IntOrderID];

			Log("PlaceOrderConv: Price1= " + NewOrderParams.m_Price1 + " Price2= " + NewOrderParams.m_Price2 + " Qty= " + NewOrderParams.m_Quantity + " IntID= " + NewOrderParams.m_IntOrderID);
			try{
			if(null != FoundOrder) 
			{
				Log("ModifyStart");
				// A CreateDraft failure is swallowed and leaves draft null, so the call falls
				// through to the new-order path or the m_bModify check.
				draft = oecClient1.CreateDraft(FoundOrder);
			}
			}
			catch(Exception){}
			if(null != draft)
			{
				try
				{
					// 1 is RES_OK.
					if(1 == ModyfyOrderDraftByParams(strContract, OrderParams, ref draft)) 
					{
						OEC.API.Order ord = oecClient1.ModifyOrder(draft);
						if(null != ord) 
						{
							Log("ModifyOrder OK " + ord);
							res = RES_OK;
						}
					}
				}
				catch (Exception e)
				{
					Log("ModifyOrder exception " + e);
				}
				// The modify path returns here whether or not the change was accepted, so it never
				// falls through to sending a new order.
				return res;
			}

			if(OrderParams.m_bModify)
			{
				Log("Modify Cancelled order!!!!!! " + OrderParams.m_IntOrderID);
				return RES_FAIL;
			}
			
			try 
			{
				OEC.API.OrderDraft draft1 = oecClient1.CreateDraft();
				if(RES_OK == GetOrderDraftByParams(strContract, NewOrderParams, ref draft1))
				{
					Log("SendOrder Start");
					OEC.API.Order ord = oecClient1.SendOrder(draft1);
					if(null != ord)
					{
						Log("SendOrder OK " + ord);
						// Both maps are filled so later client events for this Order object and
						// host calls using the internal ID resolve to each other.
						IntOrderIDList[ord] = new CIntOrderInfo(IntOrderID);
						IntOrderList[IntOrderID] = ord;

						Log("SendOrder IntOrderID= " + IntOrderID + " IsFinalState= " + ord.IsFinalState);

						res = RES_OK;
					}
				}
			}
			catch(Exception ex) 
			{
				Log("PlaceOrder exception " + ex);
				if(m_OnError != null)
					m_OnError("SendOrder failed: " + ex.Message);
			}

			return res;
		}

		/// <summary>
		/// Reports an order from a group that is not being sent as Working and then Cancelled, so
		/// the host sees a complete life cycle for it. Broker ID is -1 and average price is 0.
		/// </summary>
		int SendCanceledStatus(string strContract, OECOrderParams OrderParams)
		{
			OECOrderStateEvent evt = new OECOrderStateEvent();
			evt.m_BaseData.m_IntOrderID = OrderParams.m_IntOrderID;
			evt.m_BaseData.m_BrokerOrderID = INVALID_ORDER_ID;
			evt.m_BaseData.m_Contract = strContract;
			evt.m_BaseData.m_FilledQuantity = 0;
			evt.m_BaseData.m_TotalQuantity = OrderParams.m_Quantity;
			evt.m_BaseData.m_AvgPrice = INVALID_PRICE;
			evt.m_Text = "";
			evt.m_OldOrderState = OECOrderState.OrderNone;
			evt.m_OrderState = OECOrderState.OrderWorking;
			m_OnOrderState(evt);
			evt.m_OrderState = OECOrderState.OrderCancelled;
			m_OnOrderState(evt);
			return RES_OK;
		}

		/// <summary>
		/// Reduces a group of host orders to one order or an OCO pair. A single order is sent as
		/// is. Otherwise an exit whose stop converts to market wins, then an entry that converts;
		/// failing that, each side keeps the order nearest the market and the two go out as an OCO
		/// pair. Every order not sent is reported cancelled first.
		/// </summary>
		public int PlaceOrderColl(string strContract, OECOrderCollParams OrderCollParams)
		{
			int res = RES_FAIL;
			OECOrderParams EntryOrd = new OECOrderParams();
			EntryOrd.m_IntOrderID = INVALID_ORDER_ID;
			if(1 == OrderCollParams.m_Params.Length)
				EntryOrd = OrderCollParams.m_Params[0];
			else
			{
				// Check first exit/profit target
				for(int i=0; i < OrderCollParams.m_Params.Length; i++)
				{
					if(!OrderCollParams.m_Params[i].m_bEntry)
					{
						EntryOrd = OrderCollParams.m_Params[i];
						if(ConvertOrderParams(strContract, ref EntryOrd))
							break;
						// The marker is reset after a non-converting candidate, so after the loop
						// it still means no order converted.
						EntryOrd.m_IntOrderID = INVALID_ORDER_ID;
					}
				}
				// Process entry order
				if(INVALID_ORDER_ID == EntryOrd.m_IntOrderID)
				{
					for(int i=0; i < OrderCollParams.m_Params.Length; i++)
					{
						if(OrderCollParams.m_Params[i].m_bEntry)
						{
							EntryOrd = OrderCollParams.m_Params[i];
							if(ConvertOrderParams(strContract, ref EntryOrd))
								break;
							EntryOrd.m_IntOrderID = INVALID_ORDER_ID;
						}
					}
				}
			}

			// Send all unused orders
			if(INVALID_ORDER_ID != EntryOrd.m_IntOrderID)
			{
				for(int i=0; i < OrderCollParams.m_Params.Length; i++)
				{
					// Orders are told apart by internal ID, so two parameters sharing an ID are
					// both treated as the chosen one.
					if(EntryOrd.m_IntOrderID != OrderCollParams.m_Params[i].m_IntOrderID)
					{
						SendCanceledStatus(strContract, OrderCollParams.m_Params[i]);
					}
				}
				return PlaceOrder(strContract, EntryOrd);
			}

			OECOrderParams BuyOrd = new OECOrderParams();
			OECOrderParams SellOrd = new OECOrderParams();
			// Price 0 marks "no order picked yet" for that side in the loop below.
			BuyOrd.m_IntOrderID = SellOrd.m_IntOrderID = INVALID_ORDER_ID;
			BuyOrd.m_Price1 = SellOrd.m_Price1 = 0;
			BuyOrd.m_bEntry = SellOrd.m_bEntry = true;
			int BuyParInd = INVALID_INDEX_ID;
			int SellParInd = INVALID_INDEX_ID;
			// With no cached quote, ask and bid stay 0, so the distance is the price itself and
			// the lowest-priced order on each side wins.
			OECRTData RTData = new OECRTData();
			RTData.m_Ask = RTData.m_Bid = 0;
			if(CurPrices.ContainsKey(strContract))
				RTData = (OECRTData)CurPrices[strContract];

			for(int i=0; i < OrderCollParams.m_Params.Length; i++)
			{
				if(OrderCollParams.m_Params[i].m_bBuy)
				{
					// A buy replaces the current pick when none is set, when it is nearer the ask,
					// or when it is an exit and the pick is an entry. E.g. with ask 101, buys at
					// 100 and 99 keep 100, since 1 is less than 2.
					if(0 == BuyOrd.m_Price1 || Math.Abs(OrderCollParams.m_Params[i].m_Price1 - RTData.m_Ask) < Math.Abs(BuyOrd.m_Price1 - RTData.m_Ask) ||
						!OrderCollParams.m_Params[i].m_bEntry && BuyOrd.m_bEntry)
					{
						BuyOrd = OrderCollParams.m_Params[i];
						BuyParInd = i;
					}
				}
				else
				{
					if(0 == SellOrd.m_Price1 || Math.Abs(OrderCollParams.m_Params[i].m_Price1 - RTData.m_Bid) < Math.Abs(SellOrd.m_Price1 - RTData.m_Bid) ||
						!OrderCollParams.m_Params[i].m_bEntry && SellOrd.m_bEntry)
					{
						SellOrd = OrderCollParams.m_Params[i];
						SellParInd = i;
					}
				}
			}

			if(((INVALID_INDEX_ID != BuyParInd) && (INVALID_INDEX_ID != SellParInd))  &&
				(SellOrd.m_Type != BuyOrd.m_Type) && (SellOrd.m_bBuy != BuyOrd.m_bBuy))
			{
				// When both sides were picked with different order types, the sell entry is
				// dropped first, otherwise the buy entry, so an exit is kept over an entry.
				if(SellOrd.m_bEntry)
					SellParInd = INVALID_INDEX_ID;
				else if(BuyOrd.m_bEntry)
					BuyParInd = INVALID_INDEX_ID;
			}
			// Cancel all other orders
			for(int i=0; i < OrderCollParams.m_Params.Length; i++)
			{
				if(i != BuyParInd && i != SellParInd)
				{
					SendCanceledStatus(strContract, OrderCollParams.m_Params[i]);
				}
			}

			// With only one side left, it is sent as a plain order through PlaceOrder.
			if((INVALID_INDEX_ID == BuyParInd) && (INVALID_INDEX_ID != SellParInd))
				return PlaceOrder(strContract, SellOrd);
			if((INVALID_INDEX_ID == SellParInd) && (INVALID_INDEX_ID != BuyParInd))
				return PlaceOrder(strContract, BuyOrd);

			try
			{
				OEC.API.OrderDraft draft1 = oecClient1.CreateDraft();
				OEC.API.OrderDraft draft2 = oecClient1.CreateDraft();
				if(RES_OK == GetOrderDraftByParams(strContract, BuyOrd, ref draft1) && RES_OK == GetOrderDraftByParams(strContract, SellOrd, ref draft2))
				{
					OEC.API.OrderDraft[] drafts = new OrderDraft[2]{draft1, draft2};
					// The returned orders follow the draft order, so element 0 is the buy and
					// element 1 the sell when both maps are filled.
					OEC.API.Order[] ords = oecClient1.SendOCOOrders(drafts);
					IntOrderIDList[ords[0]] = new CIntOrderInfo(OrderCollParams.m_Params[BuyParInd].m_IntOrderID);
					IntOrderList[OrderCollParams.m_Params[BuyParInd].m_IntOrderID] = ords[0];
					IntOrderIDList[ords[1]] = new CIntOrderInfo(OrderCollParams.m_Params[SellParInd].m_IntOrderID);
					IntOrderList[OrderCollParams.m_Params[SellParInd].m_IntOrderID] = ords[1];

					res = RES_OK;
				}
			}
			catch(Exception ex) 
			{
				if(m_OnError != null)
					m_OnError("SendOCOOrders failed: " + ex.Message);
			}

			return res;
		}

		/// <summary>
		/// Looks the order up the same way PlaceOrder does and only sends the cancel request; the
		/// final state reaches the host later through the order events and the delayed final
		/// report.
		/// </summary>
		public int CancelOrder (int IntOrderID) // Internal Order ID
		{ 
			int res = RES_FAIL; 
			try 
			{
				OEC.API.Order FoundOrder = null;
				if(IntOrderList.ContainsKey(IntOrderID))
					FoundOrder = (OEC.API.Order)IntOrderList[IntOrderID];
				else if(oecClient1.Orders.ContainsKey(IntOrderID))
					FoundOrder = oecClient1.Orders[IntOrderID];

				if(null != FoundOrder) 
				{
					oecClient1.CancelOrder(FoundOrder);
					Log("CancelOrder " + FoundOrder);
					res = RES_OK;
				}
				else
					Log("CancelOrder not found " + FoundOrder);
			}
			catch(Exception ex) 
			{
				Log("CancelOrder exception " + ex);
			}
			return res;		
		}


		/// <summary>
		/// StartReplay sets ReplayTimeout to 5, so the next 5 timer ticks only count down and the
		/// sixth replays; after RequestAccountList the wait is skipped. Each flag is cleared before
		/// its replay runs, so a replay that throws is not retried.
		/// </summary>
		void CheckNeedReplay()
		{
			if(!bAccountListRequested && ReplayTimeout > 0)
			{
				ReplayTimeout--;
				return;
			}

			if(bLoginCompleted)
			{
				if(bNeedReplayPnL)
				{
					bNeedReplayPnL = false;
					Replay(OECReplayType.ReplayType_PnL);
				}
				if(bNeedReplayOrders)
				{
					bNeedReplayOrders = false;
					Replay(OECReplayType.ReplayType_Orders);
				}
			}
		}

		/// <summary>
		/// Answers every contract queued by RequestPositionInfo for every account: an open position
		/// goes through the normal position handler, a flat one is sent as a zero-size event
		/// carrying the account totals. The queue is then cleared.
		/// </summary>
		void UpdateMP()
		{
			foreach(OEC.API.Contract con in MPReqs.Values)
			{
				foreach(Account acc in oecClient1.Accounts)
				{
					Position pos = acc.AvgPositions[con];
					if(null != pos)
					{
						oecClient1_OnAvgPositionChanged(acc, pos);
					}
					else 
						{
						OECAvgPositionChangedEvent pos_event = new OECAvgPositionChangedEvent();
						pos_event.m_Account = acc.ToString();
						pos_event.m_Contract = con.ToString();
						pos_event.m_Size = 0;
						pos_event.m_OpenPL = 0;
						pos_event.m_RealizedPL = 0;
						InitAccountValue(ref pos_event, acc);
						m_OnAvgPositionChanged(pos_event);
					}
				}
			}
			MPReqs.Clear();
		}

		/// <summary>
		/// Per account, sends the account-level event with the given currency followed by one event
		/// per average position.
		/// </summary>
		void RefreshMP(Currency Currency)
		{
			foreach (Account acc in oecClient1.Accounts)
			{
				OnAccountChanged(acc, null, Currency);
				foreach(Position pos in acc.AvgPositions)
				{
					oecClient1_OnAvgPositionChanged(acc, pos);
				}
			}
		}

		/// <summary>
		/// Only queues the request; UpdateMP answers it on the next timer tick, and repeated
		/// requests for a contract before then share one entry.
		/// </summary>
		public int RequestPositionInfo(string strContract)
		{
			int res=RES_FAIL;
			OEC.API.Contract con = null;
			res = GetContractByString(strContract, ref con);
			if(res == RES_OK)
			{
				MPReqs[strContract] = con;
			}

			return res;
		}

		/// <summary>
		/// Needs a complete connection and a non-empty symbol. A specific symbol runs a symbol
		/// lookup of up to 50 results, answered in oecClient1_OnSymbolLookupEvent. "*" instead
		/// requests the contracts of matching base contracts, answered in
		/// oecClient1_OnContractsChanged. Returns true when a request was issued without throwing.
		/// </summary>
		bool RequestContracts(ContractKind ContrKind, string strSymbol)
		{
			// it's not possible - need login first
            if(RES_OK != IsConnected()) {
				return false;
			}

			// Check symbol search text
			if(strSymbol.Length == 0)
				return false;

			bool bRes = false;
			if(SYMLIST_ALL != strSymbol)
            {
				SymbolLookupCriteria criteria = new SymbolLookupCriteria();
				SymbolLookupCriteria criteria2 = new SymbolLookupCriteria();
				criteria2.DesiredResultCount = criteria.DesiredResultCount = 50;
				criteria2.SearchText = criteria.SearchText = strSymbol;
				criteria2.ContractGroup = criteria.ContractGroup = null;
				criteria2.Exchange = criteria.Exchange = null;
				criteria2.Mode = criteria.Mode = SymbolLookupMode.Full;

				// No kind filter is added for ContractKind_Unknown.
				if(ContrKind != ContractKind.ContractKind_Unknown){
					criteria.ContractKinds.Add(ContrKind);
					criteria2.ContractKinds.Add(ContrKind);
					// An index lookup runs a second time with equity added to the kinds.
					if(ContrKind == ContractKind.Index)
						criteria2.ContractKinds.Add(ContractKind.Equity);
				}
				try
				{
					Log("RequestContracts Symbol= " + strSymbol + " ContrKind= " + ContrKind);
					oecClient1.SymbolLookup(criteria);
					if(ContrKind == ContractKind.Index)
						oecClient1.SymbolLookup(criteria2);
					bRes = true;
				}
				catch(Exception)
				{}
			}
			else if (oecClient1 != null){
				Hashtable bcList = new Hashtable();

				// !!! some new contracts are not included into SYMLIST_ALL list - do special request for them
				if(strSymbol.Length > 0)
				{
					// This branch runs only for "*", so these first-character tests compare
					// against '*': options first take base contracts whose second character is
					// '*', then any kind takes those whose first is.
					if(ContrKind == ContractKind.Option) 
					{
						foreach(ContractGroup conGrp in oecClient1.ContractGroups)
						{
							foreach(OEC.API.BaseContract bc in conGrp.BaseContracts)
							{
								if(bc.ContractKind == ContrKind && bc.ToString().Length > 1 
									&& bc.ToString()[1] == strSymbol[0])
								{
									oecClient1.RequestContracts(bc);
									// bcList records base contracts already requested so the
									// following passes skip them.
									bcList[bc.ToString()] = bc;
									bRes = true;
								}
							}
						}
					}
					foreach (ContractGroup conGrp in oecClient1.ContractGroups)
					{
						foreach (OEC.API.BaseContract bc in conGrp.BaseContracts)
						{
							if (bc.ContractKind == ContrKind && null == bcList[bc.ToString()] 
								&& bc.ToString().Length > 0 && bc.ToString()[0] == strSymbol[0]) 
							{
								bRes = true;
								oecClient1.RequestContracts(bc);
								bcList[bc.ToString()] = bc;
							}
						}
					}
				}

				// Final pass requests every remaining base contract of the kind.
				foreach (ContractGroup conGrp in oecClient1.ContractGroups)
				{
					foreach (OEC.API.BaseContract bc in conGrp.BaseContracts)
					{
						if (bc.ContractKind == ContrKind && null == bcList[bc.ToString()]) 
						{ 
							bRes = true;
							oecClient1.RequestContracts(bc);
						}
					}
				}
			}
			return bRes;
		}

		bool RequestFutureContracts (string strSymbol)
		{
			bool bRes = false;
			try
			{
				bool TimeWtd = false;
				if(strSymbol.Length > 0)
					TimeWtd = (strSymbol[0] == '@');
				bRes = RequestContracts(TimeWtd ? ContractKind.ContractKind_Unknown : ContractKind.Future, strSymbol);		
			}
			catch (Exception){}
			return bRes;
		}

		/// <summary>
		/// The kind-specific wrappers from here on swallow exceptions and report them as false.
		/// </summary>
		bool RequestOptionContracts (string strSymbol) 
		{
			bool bRes = false;
			try 
			{
				bRes = RequestContracts(ContractKind.Option, strSymbol);
			}
			catch (Exception){}
			return bRes;
		}

		bool RequestForexContracts(string strSymbol)
		{
			bool bRes = false;
			try 
			{
				bRes = RequestContracts(ContractKind.Forex, strSymbol);
			}
			catch (Exception){}
			return bRes;
		}

		bool RequestEquityContracts(string strSymbol)
		{
			bool bRes = false;
			try 
			{
				bRes = RequestContracts(ContractKind.Equity, strSymbol);
			}
			catch (Exception){}
			return bRes;
		}

		bool RequestIndexContracts(string strSymbol)
		{
			bool bRes = false;
			try 
			{
				bRes = RequestContracts(ContractKind.Index, strSymbol);
			}
			catch (Exception){}
			return bRes;
		}

		bool RequestContract(string strSymbol)
		{
			bool bRes = false;
			try 
			{
				bRes = RequestContracts(ContractKind.ContractKind_Unknown, strSymbol);
			}
			catch (Exception){}
			return bRes;
		}

		/// <summary>
		/// Options are included only after IsContractReady has seen an option-looking symbol.
		/// </summary>
		void RequestAllContracts()
		{
			RequestFutureContracts(SYMLIST_ALL);
			RequestForexContracts(SYMLIST_ALL);
            if (bOptListRequested)
            {
                RequestOptionContracts(SYMLIST_ALL);
            }
		}

		void RequestAllFutures()
		{
			// Clearing first drops futures that are no longer listed; the replies refill the
			// table.
			oecFutureContractList.Clear();
			RequestFutureContracts(SYMLIST_ALL);
		}

		/// <summary>
		/// Returns early while the client has no contract groups, so the timer keeps retrying; once
		/// groups exist it flags itself and requests futures, forex and, if already wanted,
		/// options.
		/// </summary>
		void RequestContrInfo() 
		{
			if (null == oecClient1) {
				return;
			}

			if(oecClient1.ContractGroups.Count == 0) 
			{
				// list is not ready
				return;
			}

			ContrInfoRequested = true;

			RequestAllFutures ();
			RequestForexContracts(SYMLIST_ALL);
			if(bOptListRequested)
			{
				RequestOptionContracts(SYMLIST_ALL);
			}
		}

		/// <summary>
		/// Order matters: the host hears it is connected, gets accounts and positions, contracts
		/// are requested, tracked orders are relinked to the client's current objects and a state
		/// scan runs before the login flag is set; replays are then scheduled for the timer.
		/// </summary>
		void OnLoginComplete()
		{
			if(m_OnConnected != null)
				m_OnConnected();

			Log(">>>>>>>>>>>>>>> OnLoginComplete Start");
			UpdateAccountList(true);
			RequestContrInfo();
			UpdateOrderObjs();
			m_LastUpdateOrderStates = DateTime.UtcNow;
			// The stamp is 60 seconds ahead, so with the 30-second spacing in
			// CheckUpdateOrderStates the first periodic scan comes about 90 seconds after login.
			m_LastUpdateOrderStates = m_LastUpdateOrderStates.AddSeconds(60);
			UpdateOrderStates();

			bLoginCompleted = true;

			// update states
			StartReplay(OECReplayType.ReplayType_All);
			Log(">>>>>>>>>>>>>>> OnLoginComplete Finish");
		}

		/// <summary>
		/// Exceptions from the login steps are swallowed; bConnecting is cleared either way.
		/// </summary>
		void oecClient1_OnLoginComplete() 
		{
			try
			{
				OnLoginComplete();
			}
			catch(Exception)
			{
			}
			bConnecting = false;
		}

		/// <summary>
		/// LoginSucceeded runs the completion steps; BadPassword runs them and also reports the
		/// failure reason; every other reason only reports it.
		/// </summary>
		void oecClient1_OnLoginFailed(OEC.Data.FailReason Reason) 
		{
			Log(">>>>>>>>>>>>>>> OnLoginFailed: " + Reason);
			bConnecting = false;
			switch(Reason)
			{
				case FailReason.LoginSucceeded:
					OnLoginComplete();
					break;
				case FailReason.BadPassword:
					OnLoginComplete();
					if(m_OnConnectFailed != null)
						m_OnConnectFailed(Reason.ToString());
					break;
				default:
					if(m_OnConnectFailed != null)
						m_OnConnectFailed(Reason.ToString());
					break;
			}
		}

		/// <summary>
		/// Clears login state, the looked-up symbols so IsContractReady requests them again after a
		/// reconnect, and the realtime tick markers. The host is told through OnRemotingClosed
		/// whatever the value of Unexpected.
		/// </summary>
		void oecClient1_OnDisconnected(bool Unexpected) 
		{
			Log(">>>>>>>>>>>>>>> OnDisconnected: Unexpected= " + Unexpected);
			bConnecting = false;
			bLoginCompleted = false;
			oecLookupContractList.Clear();
			SubscrRTContr.Clear();
			OnRemotingClosed();
		}

		/// <summary>
		/// Copies a client price into the host record and marks it as a status snapshot rather than
		/// a realtime tick. The previous close is derived as last minus change, e.g. last 101.5 and
		/// change 1.25 give 100.25. A null price leaves the record as the caller set it.
		/// </summary>
		void GetRTData(ref OEC.API.Price cur_price, ref OECRTData RTData)
		{
			if(cur_price == null)
				return;
			RTData.m_Last = cur_price.LastPrice;
			RTData.m_LastVol = cur_price.LastVol;
			RTData.m_Ask = cur_price.AskPrice;
			RTData.m_AskVol = cur_price.AskVol;
			RTData.m_Bid = cur_price.BidPrice;
			RTData.m_BidVol = cur_price.BidVol;
			RTData.m_Open = cur_price.OpenPrice;
			RTData.m_High = cur_price.HighPrice;
			RTData.m_Low = cur_price.LowPrice;
			RTData.m_Prev = cur_price.LastPrice - cur_price.Change;
			RTData.m_TotalVol = cur_price.TotalVol;
			RTData.m_LastTime = cur_price.LastDateTime;
			RTData.m_OpenInt = cur_price.OpenInterest;

			RTData.m_Change = cur_price.Change;
			RTData.m_ChangePercent = cur_price.ChangePercent;
			RTData.m_RTTick = false;
			RTData.m_Interval = 0;
			RTData.m_SubscrType = OECSubscrType.SubscrType_Status;
			RTData.m_UpVol = 0;
			RTData.m_DownVol = 0;
			RTData.m_UpTicks = 0;
			RTData.m_DownTicks = 0;
		}

		/// <summary>
		/// Re-queues the last cached snapshot of every contract; they reach the host on the next
		/// timer flush.
		/// </summary>
		public int SendCurrentPrices()
		{
			foreach(OECRTData RTData in CurPrices.Values)
			{
				OECRTData MyRTData = RTData;
				AddRTTick(ref MyRTData);
			}
			return RES_OK;
		}

		/// <summary>
		/// The period is not used; always returns RES_OK.
		/// </summary>
		public int SetReconnectPeriod(int ReconnectPeriod) 
		{
			return RES_OK;
		}

		public int IsRemoteHostingEnabled()
		{
			// RES_OK whenever bFirstClient is false, which includes the time before Connect has
			// created a client.
			int res = RES_OK;
			if(bFirstClient)
			{
				res = RES_FAIL;
			}
			return res;
		}

		void OnRemotingClosed()
		{
			if(m_OnError != null)
				m_OnError("REMOTING APPLICATION CLOSED");
		}

		/// <summary>
		/// No client counts as closed and a pending login as open. When running on a remotely
		/// hosted connection whose host no longer offers remote hosting, or when reading that
		/// property throws, the host is told and the connection counts as closed; otherwise the
		/// client's ConnectionClosed decides.
		/// </summary>
		public int IsConnectionClosed()
		{
			int res = RES_FAIL;
			if(oecClient1 == null)
				return RES_OK;

			if(bConnecting)
				return RES_FAIL;

			try
			{
				if((RES_OK == IsRemoteHostingEnabled()) && !oecClient1.RemoteHostingEnabled)
				{
					OnRemotingClosed();
					return RES_OK;
				}
			}
			catch (Exception)
			{
				OnRemotingClosed();
				return RES_OK;
			}
			
			if(oecClient1.ConnectionClosed)
					res = RES_OK;
			return res;
		}


		/// <summary>
		/// Connected means a client exists, it is not closed and the client reports a complete
		/// connection.
		/// </summary>
		int IsConnected()
		{
			int res = RES_FAIL;

			if(null == oecClient1)
				return RES_FAIL;

			if(RES_OK == IsConnectionClosed())
				return RES_FAIL;

			if(!oecClient1.CompleteConnected)
				return RES_FAIL;

			res = RES_OK;
			return res;
		}

		int GetRTArrLength()
		{
			// Every column array has this same length.
			return m_RTData.m_ContractID.Length;
		}

		/// <summary>
		/// Grows the buffer by UPDATE_TICK_COUNT rows and copies every existing row. E.g. with 1000
		/// rows and index 999, the new buffer has 2000 rows, rows 0 to 999 are copied and row 1000
		/// is set to the end marker. Runs under rt_lock from AddRTTick.
		/// </summary>
		bool ExpRTArr()
		{
			OECRTDataArr old_data = m_RTData;
			int old_size = GetRTArrLength();

			if(!CreateRTArr(old_size + UPDATE_TICK_COUNT))
				return false;

			Log("ExpRTArr len= " + GetRTArrLength());

			for(int i=0; i < old_size; i++)
			{
				m_RTData.m_ContractID[i] = old_data.m_ContractID[i];
				m_RTData.m_Ask[i] = old_data.m_Ask[i];
				m_RTData.m_Bid[i] = old_data.m_Bid[i];
				m_RTData.m_Last[i] = old_data.m_Last[i];
				m_RTData.m_AskVol[i] = old_data.m_AskVol[i];
				m_RTData.m_BidVol[i] = old_data.m_BidVol[i];
				m_RTData.m_LastVol[i] = old_data.m_LastVol[i];
				m_RTData.m_Change[i] = old_data.m_Change[i];
				m_RTData.m_ChangePercent[i] = old_data.m_ChangePercent[i];
				m_RTData.m_Open[i] = old_data.m_Open[i];
				m_RTData.m_High[i] = old_data.m_High[i];
				m_RTData.m_Low[i] = old_data.m_Low[i];
				m_RTData.m_Prev[i] = old_data.m_Prev[i];
				m_RTData.m_RTTick[i] = old_data.m_RTTick[i];
				m_RTData.m_TotalVol[i] = old_data.m_TotalVol[i];
				m_RTData.m_LastTime[i] = old_data.m_LastTime[i];
				m_RTData.m_LastTimeLocal[i] = old_data.m_LastTimeLocal[i];
				m_RTData.m_OpenInt[i] = old_data.m_OpenInt[i];
				m_RTData.m_Interval[i] = old_data.m_Interval[i];
				m_RTData.m_SubscrType[i] = old_data.m_SubscrType[i];
				m_RTData.m_UpVol[i] = old_data.m_UpVol[i];
				m_RTData.m_DownVol[i] = old_data.m_DownVol[i];
				m_RTData.m_UpTicks[i] = old_data.m_UpTicks[i];
				m_RTData.m_DownTicks[i] = old_data.m_DownTicks[i];
			}
			m_RTData.m_ContractID[old_size] = "";
			return true;
		}

		/// <summary>
		/// Appends one record at m_CurRTIndex. Growth starts when the index reaches the last row,
		/// so the slot after the data always exists for UpdateRT's end marker. If growth fails the
		/// tick is dropped.
		/// </summary>
		void AddRTTick(ref OECRTData RTData)
		{
			lock(rt_lock){
				if(m_CurRTIndex >= GetRTArrLength() - 1)
				{
					if(!ExpRTArr())
						return;
				}
				m_RTData.m_ContractID[m_CurRTIndex] = RTData.m_ContractID;
				m_RTData.m_Ask[m_CurRTIndex] = RTData.m_Ask;
				m_RTData.m_Bid[m_CurRTIndex] = RTData.m_Bid;
				m_RTData.m_Last[m_CurRTIndex] = RTData.m_Last;
				m_RTData.m_AskVol[m_CurRTIndex] = RTData.m_AskVol;
				m_RTData.m_BidVol[m_CurRTIndex] = RTData.m_BidVol;
				m_RTData.m_LastVol[m_CurRTIndex] = RTData.m_LastVol;
				m_RTData.m_Change[m_CurRTIndex] = RTData.m_Change;
				m_RTData.m_ChangePercent[m_CurRTIndex] = RTData.m_ChangePercent;
				m_RTData.m_Open[m_CurRTIndex] = RTData.m_Open;
				m_RTData.m_High[m_CurRTIndex] = RTData.m_High;
				m_RTData.m_Low[m_CurRTIndex] = RTData.m_Low;
				m_RTData.m_Prev[m_CurRTIndex] = RTData.m_Prev;
				m_RTData.m_RTTick[m_CurRTIndex] = RTData.m_RTTick;
				m_RTData.m_TotalVol[m_CurRTIndex] = RTData.m_TotalVol;
				m_RTData.m_LastTime[m_CurRTIndex] = RTData.m_LastTime;
				m_RTData.m_LastTimeLocal[m_CurRTIndex] = RTData.m_LastTimeLocal;
				m_RTData.m_OpenInt[m_CurRTIndex] = RTData.m_OpenInt;
				m_RTData.m_Interval[m_CurRTIndex] = RTData.m_Interval;
				m_RTData.m_SubscrType[m_CurRTIndex] = (int)RTData.m_SubscrType;
				m_RTData.m_UpVol[m_CurRTIndex] = RTData.m_UpVol;
				m_RTData.m_DownVol[m_CurRTIndex] = RTData.m_DownVol;
				m_RTData.m_UpTicks[m_CurRTIndex] = RTData.m_UpTicks;
				m_RTData.m_DownTicks[m_CurRTIndex] = RTData.m_DownTicks;

				m_CurRTIndex++;
			}
		}

		/// <summary>
		/// Clears the price, size, market maker and level-2 fields of one row; the other columns
		/// keep their allocation defaults.
		/// </summary>
		void ResetDOMRow(ref OECDOMRowArr rows, int r)
		{
			rows.Ask[r] = 0;
			rows.AskSize[r] = 0;

			rows.Bid[r] = 0;
			rows.BidSize[r] = 0;
			
			rows.MarketMaker[r] = "";

			rows.bDepthL2[r] = 0;
		}

		/// <summary>
		/// Number of decimal places in a tick size, read from its text: 0.25 becomes "0.25", 4
		/// characters minus 2 gives 2; 1E-05 becomes "1E-05", giving 5 from the exponent. Tick
		/// sizes of 1 or more give 1.
		/// </summary>
		int GetNumDigits(double MinTick)
		{
			if(MinTick >= 1)
				return 1;
			string min_tick_str = MinTick.ToString();
			int pos = min_tick_str.IndexOf("E-");
			int nd = 1;
			if(pos != -1)
			{
				nd = int.Parse(min_tick_str.Substring(pos+2));
			}
			else
			{
				nd = min_tick_str.Length - 2;
			}
			return nd;
		}


		/// <summary>
		/// Rounds to nd decimals by scaling, e.g. 100.2500001 with nd 2 becomes 10025 and then
		/// 100.25; Math.Round sends exact halves to the even neighbour.
		/// </summary>
		double _Round(double n, int nd)
		{
			double dMul = Math.Pow(10, nd);
			return Math.Round(n * dMul) / dMul;
		}

		double GetPrice(double price, int num_digs)
		{
			double new_price = _Round(price, num_digs);
			return new_price;
		}

		void GetRTData(ref OEC.API.Contract Contract, ref OECRTData RTData)
		{
			RTData.m_ContractID = Contract.ToString();
			// m_LastTimeLocal holds the UTC time the data was built, not the exchange time.
			RTData.m_LastTimeLocal = DateTime.UtcNow;
			OEC.API.Price cur_price = Contract.CurrentPrice;
			GetRTData(ref cur_price, ref RTData);
		}

		void GetRTData(OEC.API.Contract Contract, ref OECRTData RTData)
		{
			RTData.m_ContractID = Contract.ToString();
			RTData.m_LastTimeLocal = DateTime.UtcNow;
			OEC.API.Price cur_price = Contract.CurrentPrice;
			GetRTData(ref cur_price, ref RTData);
		}

		/// <summary>
		/// Turns the client's depth into a ladder of at most 10 rows stepping one tick outward from
		/// the best ask and best bid. Levels at the same price, such as quotes from several
		/// exchanges, are summed into one row; rows with no size on either side are sent as
		/// deletes. Exceptions are swallowed.
		/// </summary>
		private void oecClient1_OnDOMChanged(OEC.API.Contract Contract) 
		{
			try
			{

			// Get RT data
			OECRTData RTData = new OECRTData();
			GetRTData(ref Contract, ref RTData);
			// Check quote
			bool bUpdQuote = false;
			if(CurDOMPrices.ContainsKey(RTData.m_ContractID))
			{
				// Last size is only attached when total volume changed since the previous depth
				// event for the contract; the first event has no previous value and sends none.
				bUpdQuote = ((OECRTData)CurDOMPrices[RTData.m_ContractID]).m_TotalVol != RTData.m_TotalVol;
			}
			CurDOMPrices[RTData.m_ContractID] = RTData;

			double min_tick = Contract.TickSize;
			int num_digs = GetNumDigits(min_tick);
			// Ask span in ticks, e.g. tick 0.25 with asks from 100.00 to 100.75 gives 0.75 / 0.25
			// = 3.
			double LevelsCountAsk = Contract.DOM.AskLevels.Length > 0 ? (Math.Abs(GetPrice(Contract.DOM.AskLevels[Contract.DOM.AskLevels.Length-1], num_digs) - GetPrice(Contract.DOM.AskLevels[0], num_digs)) / min_tick) : 0;
			double LevelsCountBid = Contract.DOM.BidLevels.Length > 0 ? (Math.Abs(GetPrice(Contract.DOM.BidLevels[Contract.DOM.BidLevels.Length-1], num_digs) - GetPrice(Contract.DOM.BidLevels[0], num_digs)) / min_tick) : 0;
			LevelsCountAsk = Math.Round(LevelsCountAsk);
			LevelsCountBid = Math.Round(LevelsCountBid);
			// No depth on either side and no last price means there is nothing to show, so no
			// event is raised.
			if(0 == LevelsCountAsk && 0 == LevelsCountBid && 0 == RTData.m_Last)
				return;
			// One row per tick of the wider side's span plus one, capped at 10; the span of 3
			// above gives 4 rows.
			int n = (int)Math.Max(LevelsCountAsk, LevelsCountBid) + 1;
			n = Math.Min(n, 10);
			if (n < 1) return;
			OECDOMRowArr rows = new OECDOMRowArr();
			rows.Id = new int[n];
			rows.MarketMaker = new string[n];

			rows.Ask = new double[n];
			rows.AskSize = new float[n];
			rows.BestAsk = new double[n];
			rows.AskTime = new DateTime[n];

			rows.Bid = new double[n];
			rows.BidSize = new float[n];
			rows.BestBid = new double[n];
			rows.BidTime = new DateTime[n];

			rows.Last = new double[n];
			rows.LastSize = new float[n];

			rows.Operation = new E_DOMOperation[n];
			rows.Flags = new Int32[n];
			rows.bDepthL2 = new Int16[n];

			double AskPrice = -1;
			if(Contract.DOM.AskLevels.Length > 0)
				AskPrice = GetPrice(Contract.DOM.AskLevels[0], num_digs);
			double BidPrice = -1;
			if(Contract.DOM.BidLevels.Length > 0)
				BidPrice = GetPrice(Contract.DOM.BidLevels[0], num_digs);

			int AskInd = 0;
			int BidInd = 0;
			for (int i=0;i<n;i++)
			{
				// Flags are zero only the first time a row is visited; a revisit from the step
				// back below keeps the flags and sizes so duplicate levels add up.
				if(0 == rows.Flags[i])
				{
					ResetDOMRow(ref rows, i);
					rows.Id[i] = i; 
					rows.Flags[i] |= (Int32)E_DOMFlag.DOMRowID;
				}
				bool bIsAskLevel = false;
				bool bIsBidLevel = false;
				if(AskInd < Contract.DOM.AskLevels.Length)
				{
					rows.Ask[i] = AskPrice;
					rows.Flags[i] |= (Int32)E_DOMFlag.DOMAsk;
					// Size is taken only when the next unused level lies at this row's price; a
					// gap in the book leaves the price with no size.
					if(GetPrice(Contract.DOM.AskLevels[AskInd], num_digs) == AskPrice)
					{
						rows.AskSize[i] += (Int32)Contract.DOM.AskSizes[AskInd];
						if(Contract.DOM.AskExchanges[AskInd] != null)
							rows.MarketMaker[i] = Contract.DOM.AskExchanges[AskInd];
						rows.AskTime[i] = Contract.DOM.LastUpdate;
						rows.Flags[i] |= (Int32)(E_DOMFlag.DOMAskSize | E_DOMFlag.DOMAskTime);
						AskInd++;
						bIsAskLevel = true;
					}
				}
				if(BidInd < Contract.DOM.BidLevels.Length)
				{
					rows.Bid[i] = BidPrice;
					rows.Flags[i] |= (Int32)E_DOMFlag.DOMBid;
					if(GetPrice(Contract.DOM.BidLevels[BidInd], num_digs) == BidPrice)
					{
						rows.BidSize[i] += (Int32)Contract.DOM.BidSizes[BidInd];
						if(Contract.DOM.BidExchanges[BidInd] != null)
							rows.MarketMaker[i] = Contract.DOM.BidExchanges[BidInd];
						rows.BidTime[i] = Contract.DOM.LastUpdate;
						rows.Flags[i] |= (Int32)(E_DOMFlag.DOMBidSize | E_DOMFlag.DOMBidTime);
						BidInd++;
						bIsBidLevel = true;
					}
				}
				// A row counts as an update when either side has size, otherwise as a delete.
				rows.Operation[i] = ((0.0f != rows.AskSize[i]) || (0.0f != rows.BidSize[i])) ? (E_DOMOperation.DOMUpdate) : (E_DOMOperation.DOMDelete);
				if(E_DOMOperation.DOMUpdate == rows.Operation[i])
				{
					// append quote
					rows.BestAsk[i] = GetPrice(RTData.m_Ask, num_digs);
					if(rows.BestAsk[i] > 0)
						rows.Flags[i] |= (Int32)E_DOMFlag.DOMBestAsk;
					rows.BestBid[i] = GetPrice(RTData.m_Bid, num_digs);
					if(rows.BestBid[i] > 0)
						rows.Flags[i] |= (Int32)E_DOMFlag.DOMBestBid;
					rows.Last[i] = GetPrice(RTData.m_Last, num_digs);
					if(rows.Last[i] > 0)
						rows.Flags[i] |= (Int32)E_DOMFlag.DOMLast;
					if(bUpdQuote)
					{
						rows.LastSize[i] = RTData.m_LastVol;
						rows.Flags[i] |= (Int32)E_DOMFlag.DOMLastSize;
					}
				}
				// different level: check the same row
				if(bIsAskLevel && AskInd < Contract.DOM.AskLevels.Length && GetPrice(Contract.DOM.AskLevels[AskInd], num_digs) == AskPrice)
					i--;
				else
				if(bIsBidLevel && BidInd < Contract.DOM.BidLevels.Length && GetPrice(Contract.DOM.BidLevels[BidInd], num_digs) == BidPrice)
					i--;
				else
				{
					// Otherwise both ladders move one tick outward, re-rounded so repeated
					// additions do not drift.
					AskPrice += min_tick;
					AskPrice = GetPrice(AskPrice, num_digs);
					BidPrice -= min_tick;
					BidPrice = GetPrice(BidPrice, num_digs);
				}
			}
			m_OnDOMChanged(((object)Contract).ToString(), rows);
			}
			catch(Exception){}
		}

		/// <summary>
		/// Any balance change refreshes the account and position events of every account, tagged
		/// with the changed currency.
		/// </summary>
		private void oecClient1_OnBalanceChanged(Account Account, Currency Currency)
		{
			RefreshMP(Currency);
		}

		/// <summary>
		/// Only records whose subscription type has numeric value 0 are cached in CurPrices, which
		/// ConvertOrderParams, PlaceOrderColl and SendCurrentPrices read; every record is buffered
		/// for the next flush.
		/// </summary>
		void OnRTTick(ref OECRTData RTData)
		{
			if((int)RTData.m_SubscrType == 0)
				CurPrices[RTData.m_ContractID] = RTData;
			AddRTTick(ref RTData);
		}

		/// <summary>
		/// Runs only when the host listens for prices. It buffers a status snapshot, plus a copy
		/// tagged TickFromStatus until the contract's tick subscription starts delivering realtime
		/// ticks.
		/// </summary>
		void oecClient1_OnPriceChanged(OEC.API.Contract Contract, OEC.API.Price Price) 
		{
			if(null != m_OnPriceChanged)
			{
				OECRTData RTData = new OECRTData();
				GetRTData(ref Contract, ref RTData);
				OnRTTick(ref RTData);
				// make additional tick if TickDataMgr is not subscribed
				if(!SubscrRTContr.ContainsKey(RTData.m_ContractID))
				{
					RTData.m_SubscrType = OECSubscrType.SubscrType_TickFromStatus;
					OnRTTick(ref RTData);
				}
			}
		}

		/// <summary>
		/// History batches, which are not updatable, are matched to their request by ID. Ask and
		/// bid history take those prices with size and type 0, while trade ticks take price, volume
		/// and a direction from PriceTrendInfo. Updatable batches only feed the realtime buffer
		/// when they belong to the registered tick subscription.
		/// </summary>
		void oecClient1_OnTicksReceived(OEC.API.Subscription Subscr, OEC.API.Ticks Ticks)
		{
			if(null != m_OnTicksReceived && null != Ticks && null != Subscr)
			{
				if (!Subscr.Updatable) 
				{
					Log("OnTicksReceived ID= " + Subscr.ID);
					if(!HistReqIDs.ContainsKey((Int32)Subscr.ID))
						return;

					OECHistoryRequestParams save_data = (OECHistoryRequestParams)HistReqIDs[(Int32)Subscr.ID];

					// Tick history is only handled after OnBarsHistory has seeded trend info for
					// this request ID.
					if(save_data.m_Type == OECHistoryType.TickHistory)
						if(!HistTrendInfos.ContainsKey((Int32)Subscr.ID))
							return;
					
					PriceTrendInfo PriceTrend = new PriceTrendInfo(0);

					OECDataInfo DataInfo = new OECDataInfo();
					DataInfo.m_Type = OECHistoryType.TickHistory;
					DataInfo.m_Contract = Subscr.Contract.ToString();
					DataInfo.m_bUpdatable = false; //OEC doesn't send NON-HIST ticks in this routine

					OECTickData TickData = new OECTickData();

					int src_count = Ticks.Prices.GetLength(0);
					int start_pos = 0;
					if(save_data.m_Type == OECHistoryType.TickHistory)
					{
						PriceTrend = (PriceTrendInfo)HistTrendInfos[(Int32)Subscr.ID];
						// We'll explicitly prepend a historic tick
						for(; start_pos < src_count; start_pos++)
						{
							// Ticks before the requested start feed the trend but are not sent, so
							// the first sent tick has a direction. E.g. start 10:00:00 with ticks
							// at 09:59:58, 09:59:59 and 10:00:00 sends one tick.
							if(Ticks.Timestamps[start_pos] >= save_data.m_StartTime)
								break;

							// Throw away
							PriceTrend.Update(Ticks.AskPrices[start_pos], Ticks.BidPrices[start_pos], Ticks.Prices[start_pos]);
						}
					}

					int count = src_count - start_pos;
					TickData.m_Time = new DateTime[count];
					TickData.m_Price = new double[count];
					TickData.m_Size = new int[count];
					TickData.m_Type = new int[count];
					Log("OnTicksReceived Contr= " + DataInfo.m_Contract + " count= " + src_count + " res_count= " + count);
					if(src_count > 0)
						Log("OnTicksReceived Start= "+Ticks.Timestamps[0]+" Finish= "+Ticks.Timestamps[src_count-1]);
					int i = 0;
					for(; start_pos < src_count; start_pos++, i++)
					{
						TickData.m_Time[i] = Ticks.Timestamps[start_pos];
						switch (save_data.m_Type) 
						{ 
							case OECHistoryType.AskTickHistory:
								TickData.m_Price[i] = Ticks.AskPrices[start_pos];
								TickData.m_Size[i] = 0;
								DataInfo.m_Field = 202; // VAL_TO_SERV_TIMEBASED_ASK_BID_TICK_DATA
								TickData.m_Type[i] = 0;
								continue;
							case OECHistoryType.BidTickHistory:
								TickData.m_Price[i] = Ticks.BidPrices[start_pos];
								TickData.m_Size[i] = 0;
								DataInfo.m_Field = 200; // VAL_TO_SERV_TIMEBASED_BID_TICK_DATA
								TickData.m_Type[i] = 0;
								continue;
						}
						TickData.m_Type[i] = PriceTrend.Update(Ticks.AskPrices[start_pos], Ticks.BidPrices[start_pos], Ticks.Prices[start_pos]);
						TickData.m_Price[i] = Ticks.Prices[start_pos];
						TickData.m_Size[i] = (int)Ticks.Volumes32[start_pos];
						DataInfo.m_Field = 201; // VAL_TO_SERV_TIMEBASED_TICK_DATA
					}

					// Saved so the next batch of the same request continues the trend from here.
					if(save_data.m_Type == OECHistoryType.TickHistory)
						HistTrendInfos[(Int32)Subscr.ID] = PriceTrend;
					
					DataInfo.m_StartRange = Subscr.Start;
					DataInfo.m_EndRange = Subscr.End;
					DataInfo.m_ID = save_data.m_ID;
					
					m_OnTicksReceived(DataInfo, TickData);
				}
				else
				{
					// realtime status on ticks
					string strKey = Subscr.Contract.ToString();
					OEC.API.Subscription tick_subscr = GetTicksSubscription(strKey);
					// Only single-tick batches from the registered tick subscription are turned
					// into realtime data; others are ignored.
					if(tick_subscr != null && Subscr.ID == tick_subscr.ID && Ticks.Timestamps.Length == 1)
					{
						OECRTData RTData = new OECRTData();
						GetRTData(Subscr.Contract, ref RTData);

						RTData.m_SubscrType = OECSubscrType.SubscrType_Status;
						// Marks the contract as fed by its tick subscription, which stops the
						// extra TickFromStatus copies in the price handler.
						SubscrRTContr[strKey] = strKey;
						int count = Math.Min(Math.Min(Ticks.Timestamps.Length, Ticks.Prices.Length), Ticks.Volumes.Length);
						if(count > 0)
						{
							RTData.m_LastTime = Ticks.Timestamps[0];
							RTData.m_Ask = Ticks.AskPrices[count-1];
							RTData.m_Bid = Ticks.BidPrices[count-1];
							RTData.m_AskVol = 0;
							RTData.m_BidVol = 0;
						}
						// The status record goes first so the cached quote carries this tick's ask
						// and bid before the tick itself is buffered.
						OnRTTick(ref RTData);
						RTData.m_AskVol = 0;
						RTData.m_BidVol = 0;
						for(int i=0; i < count; i++)
						{
							RTData.m_RTTick = true;
							RTData.m_LastTime = Ticks.Timestamps[i];
							RTData.m_Last = Ticks.Prices[i];
							RTData.m_LastVol = Ticks.Volumes[i];
							RTData.m_Ask = Ticks.AskPrices[i];
							RTData.m_Bid = Ticks.BidPrices[i];
							RTData.m_SubscrType = OECSubscrType.SubscrType_Tick;

							OnRTTick(ref RTData);
						}
					}
				}
			}
		}

		/// <summary>
		/// For the first phase of tick history, recognized by Amount above zero, it does not send
		/// bars. It takes the open of the returned bar as the previous price and its time if
		/// earlier than the start, then re-issues the request as a tick range under a new ID. Any
		/// other reply is sent as bars of HistType.
		/// </summary>
		void OnBarsHistory(ref OEC.API.Subscription Subscr, ref OEC.API.Bar[] Bars, OECHistoryType HistType)
		{
			if(null != m_OnBarsReceived && null != Bars && null != Subscr)
			{
				Log("OnBarsHistory ID= " + Subscr.ID);
				if(!HistReqIDs.ContainsKey((Int32)Subscr.ID))
					return;

				OECHistoryRequestParams save_data = (OECHistoryRequestParams)HistReqIDs[(Int32)Subscr.ID];

				// Check if this tick data - send prev historical tick if exists
				if(Subscr.Amount > 0)
				{
					DateTime PrevTime = save_data.m_StartTime;
					double PrevTickPrice = 0;
					if(Bars.Length > 0)
					{
						Log("PrevTicks " + " Time= " + Bars[0].Timestamp + " Ticks= " + Bars[0].Ticks + " OPEN= " + Bars[0].Open + " CLOSE= " + Bars[0].Close);
						PrevTickPrice = Bars[0].Open;
						if(Bars[0].Timestamp < PrevTime)
							PrevTime = Bars[0].Timestamp;
					}
					// The old ID is dropped and the saved parameters move to the new ID, so the
					// tick reply carries the caller's original type and ID.
					HistReqIDs.Remove((Int32)Subscr.ID);
					Int32 TickReqID = RequestTicks(save_data.m_Contract, PrevTime, save_data.m_FinishTime);
					HistReqIDs[TickReqID] = save_data;
					HistTrendInfos[TickReqID] = new PriceTrendInfo(PrevTickPrice);
					Log("!TICK_REQUEST ID= " + TickReqID);
					return;
				}
				// Bar data from days or mins
				OECDataInfo DataInfo = new OECDataInfo();
				DataInfo.m_Type = HistType;
				DataInfo.m_Contract = Subscr.Contract.ToString();
				DataInfo.m_bUpdatable = false;

				Log("OnBarsHistory Contr= " + DataInfo.m_Contract + " count= " + Bars.Length);
				OECBarData BarData = new OECBarData();
				BarData.m_Time = new DateTime[Bars.Length];
				BarData.m_Open = new double[Bars.Length];
				BarData.m_High = new double[Bars.Length];
				BarData.m_Low = new double[Bars.Length];
				BarData.m_Close = new double[Bars.Length];
				BarData.m_Volume = new double[Bars.Length];
				BarData.m_UpVolume = new double[Bars.Length];
				BarData.m_DownVolume = new double[Bars.Length];
				BarData.m_Ticks = new int[Bars.Length];
				BarData.m_UpTicks = new int[Bars.Length];
				BarData.m_DownTicks = new int[Bars.Length];
				for(int i=0; i < Bars.Length; i++)
				{
					BarData.m_Time[i] = Bars[i].Timestamp;
					BarData.m_Open[i] = Bars[i].Open;
					BarData.m_High[i] = Bars[i].High;
					BarData.m_Low[i] = Bars[i].Low;
					BarData.m_Close[i] = Bars[i].Close;
					// Volume is never below the up plus down volume, e.g. Volume 0 with up 30 and
					// down 20 gives 50.
					BarData.m_Volume[i] = Math.Max(Bars[i].Volume, (int)(Bars[i].UpVolume + Bars[i].DownVolume));
					BarData.m_UpVolume[i] = Bars[i].UpVolume;
					BarData.m_DownVolume[i] = Bars[i].DownVolume;
					BarData.m_Ticks[i] = Bars[i].Ticks;
					BarData.m_UpTicks[i] = (Int32)Bars[i].UpTicks;
					BarData.m_DownTicks[i] = (Int32)Bars[i].DownTicks;
				}

				DataInfo.m_StartRange = Subscr.Start;
				DataInfo.m_EndRange = Subscr.End;
				DataInfo.m_ID = save_data.m_ID;
				DataInfo.m_Field = 201; // VAL_TO_SERV_TIMEBASED_TICK_DATA
				m_OnBarsReceived(DataInfo, BarData);
			}
		}

		/// <summary>
		/// Non-updatable day bars go through the history path as DayHistory and other non-updatable
		/// bars as MinuteHistory. Updatable bars feed the realtime buffer only when they are single
		/// bars from the registered minute subscription.
		/// </summary>
		void oecClient1_OnBarsReceived(OEC.API.Subscription Subscr, OEC.API.Bar[] Bars)
		{
			if(!Subscr.Updatable){
				if (SubscriptionType.Day == Subscr.Type){
					oecClient1_OnHistoryReceived(Subscr, Bars);
					return;
				}
				if(null != m_OnBarsReceived && null != Bars)
				{
					OnBarsHistory(ref Subscr, ref Bars, OECHistoryType.MinuteHistory);
				}
			}else{
				string strKey = Subscr.Contract.ToString();
				OEC.API.Subscription bar_subscr = GetMinutesSubscription(strKey);
				if(bar_subscr != null && Subscr.ID == bar_subscr.ID && Bars.Length == 1)
				{
					TimeSpan OneMin = new TimeSpan(0, 1, 0);
					for(int i=0; i < Bars.Length; i++)
					{
						OECRTData RTData = new OECRTData();
						RTData.m_ContractID = strKey;
						RTData.m_LastTimeLocal = DateTime.UtcNow;
						// The reported time is one minute after the bar's timestamp.
						RTData.m_LastTime = Bars[i].Timestamp + OneMin;
						RTData.m_Open = Bars[i].Open;
						RTData.m_High = Bars[i].High;
						RTData.m_Low = Bars[i].Low;
						RTData.m_Last = Bars[i].Close;
						RTData.m_TotalVol = (int)Bars[i].Volume64;
						RTData.m_RTTick = true;
						// TimeSpan.Minutes is only the minutes part, so the one-minute
						// subscription gives 1, while a 60-minute interval would give 0.
						RTData.m_Interval = bar_subscr.Interval.Minutes;
						RTData.m_SubscrType = OECSubscrType.SubscrType_Minute;
						RTData.m_UpVol = (int)Bars[i].UpVolume;
						RTData.m_DownVol = (int)Bars[i].DownVolume;
						RTData.m_UpTicks = (int)Bars[i].UpTicks;
						RTData.m_DownTicks = (int)Bars[i].DownTicks;
						OnRTTick(ref RTData);
					}
				}
			}
		}

		/// <summary>
		/// Day history arrives here and is sent as DayHistory bars.
		/// </summary>
		void oecClient1_OnHistoryReceived(OEC.API.Subscription Subscr, OEC.API.Bar[] Bars)
		{
			if(null != m_OnBarsReceived && null != Bars)
			{
				OnBarsHistory(ref Subscr, ref Bars, OECHistoryType.DayHistory);
			}
		}

		void oecClient1_OnError(Exception ex) 
		{
			// Only messages containing the subscription limit text, compared case-insensitively
			// through ToUpper, reach the host; all other client errors are dropped.
			string sex = ex.Message.ToUpper();
			bool bSend = sex.Contains("SUBSCRIPTION LIMIT");
			if(bSend && m_OnError != null)
				m_OnError(ex.Message);
		}		

		void oecClient1_OnUserMessage(OEC.API.User User, string Message) 
		{
		}

		void oecClient1_OnUserStatusChanged(OEC.API.User Status) 
		{
		}

		/// <summary>
		/// Sends the contract with its real type and a positive status on every call. The first
		/// time a contract is seen it is cached, sent again as BaseContract, and any waiting
		/// subscriptions for it are retried.
		/// </summary>
		void OnRecvContract(ref OEC.API.Contract c, OECContractData ContractData, OECContractType Type, ref Hashtable ContrList)
		{
			ContractData.m_Type = Type;
			m_OnContractData(ContractData);
			// send contract status
			string strContrSymbol = c.ToString();
			m_OnContractStatus(strContrSymbol, strContrSymbol, true);
			// request contracts by inline data
			if(ContrList[c.ToString()] == null)
			{
				ContrList.Add(c.ToString(), c);
				ContractData.m_Type = OECContractType.BaseContract;
				m_OnContractData(ContractData);

				// process waiting subscriptions
				Hashtable WaitSubscrList = (Hashtable)m_WaitSubscriptions.Clone();
				foreach(string SubscrKey in WaitSubscrList.Keys)
				{
					SSubscriptionInfo subscr = (SSubscriptionInfo)m_WaitSubscriptions[SubscrKey];
					if(c.ToString() == subscr.m_SubscrInfo.m_Contract)
					{
						if(RES_OK == Subscribe(subscr.m_SubscrInfo))
						{
							m_WaitSubscriptions.Remove(SubscrKey);
						}
					}
				}
			}
		}

		void GetContrData(ref OEC.API.Contract c, ref OECContractData ContractData)
		{
			ContractData.m_Symbol = c.Symbol;
			ContractData.m_BaseSymbol = c.BaseSymbol;
			int pos = ContractData.m_BaseSymbol.IndexOf(":");
			if(-1 != pos)
				ContractData.m_BaseSymbol = ContractData.m_BaseSymbol.Substring(0, pos);
			ContractData.m_Description = c.Name;
			ContractData.m_ExpDate = c.ExpirationDate.Year > MAX_YEAR ? new DateTime(MAX_YEAR, 12, 31) : c.ExpirationDate;
			ContractData.m_Exchange = c.Exchange.ToString();
			if(ContractData.m_Exchange == "<none>")
				ContractData.m_Exchange = "UNDEF";
			ContractData.m_PriceScale = c.PriceFormat;
			ContractData.m_TickSize = c.TickSize;
			ContractData.m_ContrSize = c.ContractSize;
			ContractData.m_Strike = c.Strike;
			ContractData.m_bPut = c.Put;
		}

		OECContractType GetContractType(OEC.Data.ContractKind ck)
		{
			if(ck == ContractKind.Future)
				return OECContractType.FutureContract;
			else if(ck == ContractKind.Option)
				return OECContractType.OptionContract;
			else if(ck == ContractKind.Forex)
				return OECContractType.ForexContract;
			else if(ck == ContractKind.Equity)
				return OECContractType.EquityContract;
			else if(ck == ContractKind.Index)
				return OECContractType.IndexContract;
			// Commodity and any other unmatched kind are reported as futures.
			return OECContractType.FutureContract;
		}

		/// <summary>
		/// Tells the host a symbol is unknown by sending an ID -1 record for each kind in the list,
		/// with the future type twice since commodity maps to it. The symbol is recorded as
		/// known-null so it is not requested again, and the status is sent as false.
		/// </summary>
		void SendNullContrData(string Symbol)
		{
			OECContractData ContractData = new OECContractData();
			ContractData.m_BaseSymbol = ContractData.m_Symbol = Symbol;
			ContractData.m_ID = -1; 
			OEC.API.ContractKindList all_kinds = new ContractKindList();
			all_kinds.Add(ContractKind.Equity);
			all_kinds.Add(ContractKind.Index);
			all_kinds.Add(ContractKind.Future);
			all_kinds.Add(ContractKind.Option);
			all_kinds.Add(ContractKind.Commodity);
			all_kinds.Add(ContractKind.Forex);
			
			foreach(OEC.Data.ContractKind ck in all_kinds)
			{
				ContractData.m_Type = GetContractType(ck);
			    m_OnContractData(ContractData);
			}

			NullContractList[ContractData.m_Symbol] = ContractData;
			m_OnContractStatus(Symbol, Symbol, false);
		}

		void oecClient1_OnSymbolLookupEvent(OEC.API.SymbolLookupCriteria Criteria, OEC.API.ContractList ContrList)
		{
			// With no results, a lookup whose kinds include ContractKind_Unknown ends as an
			// unknown symbol; a kind-specific lookup is retried without a kind unless the symbol
			// is already known-null.
			if (ContrList.Count == 0) {
				if(Criteria.ContractKinds.Has(ContractKind.ContractKind_Unknown))
				{
					SendNullContrData(Criteria.SearchText);
					return;
				}
				else if(!NullContractList.ContainsKey(Criteria.SearchText))
				{
					RequestContracts(ContractKind.ContractKind_Unknown, Criteria.SearchText);
					return;
				}
			}
			Log("OnSymbolLookupEvent: " + Criteria.SearchText + " count= " + ContrList.Count + " ID= " + Criteria.ID);
			bool bValidSym = false;
			OECContractData ContractData = new OECContractData();
			foreach(OEC.API.Contract newTempCont in ContrList.Values){ 
				OEC.API.Contract newCont = newTempCont;
				GetContrData(ref newCont, ref ContractData);
				Log("OnSymbolLookup BaseSymbol: " + newCont.BaseSymbol + " Symbol: " + newCont.Symbol + " IsContinuous= " + newCont.IsContinuous + " TickSize= " + newCont.TickSize + " PriceFormat= " + newCont.PriceFormat + " PriceMultiplier= " + newCont.PriceMultiplier + " ContractKind= " + newCont.BaseContract.ContractKind);
				// check request string
				if(newCont.Symbol == Criteria.SearchText)
					bValidSym = true;

				// Contracts are routed by their base contract's kind; kinds without a case are
				// skipped.
				switch (newTempCont.BaseContract.ContractKind) {
					case ContractKind.Future:
						OnRecvContract(ref newCont, ContractData, OECContractType.FutureContract, ref oecFutureContractList);
						break;
					case ContractKind.Option:
						OnRecvContract(ref newCont, ContractData, OECContractType.OptionContract, ref oecOptionContractList);
						break;
					case ContractKind.Forex:
						OnRecvContract(ref newCont, ContractData, OECContractType.ForexContract, ref oecForexContractList);
						break;
					case ContractKind.Equity:
						OnRecvContract(ref newCont, ContractData, OECContractType.EquityContract, ref oecEquityContractList);
						break;
					case ContractKind.Index:
						OnRecvContract(ref newCont, ContractData, OECContractType.IndexContract, ref oecIndexContractList);
						break;
				}
			}

			// Check invalid symbol
			if(!bValidSym && Criteria.ContractKinds.Has(ContractKind.ContractKind_Unknown))
			{
				SendNullContrData(Criteria.SearchText);
			}
		}
		
		/// <summary>
		/// Answers the "*" requests: each contract of the base contract is cached and sent under
		/// the base contract's kind; other kinds are ignored.
		/// </summary>
		void oecClient1_OnContractsChanged(OEC.API.BaseContract bc) 
		{
			OECContractData ContractData = new OECContractData();
			foreach(OEC.API.Contract newTemp in bc.Contracts.Values){
				OEC.API.Contract newCont = newTemp;
				GetContrData(ref newCont, ref ContractData);

				switch (bc.ContractKind) {
					case OEC.Data.ContractKind.Future:
						OnRecvContract(ref newCont, ContractData, OECContractType.FutureContract, ref oecFutureContractList);
						break;
					case OEC.Data.ContractKind.Option:
						OnRecvContract(ref newCont, ContractData, OECContractType.OptionContract, ref oecOptionContractList);
						break;
					case OEC.Data.ContractKind.Forex:
						OnRecvContract(ref newCont, ContractData, OECContractType.ForexContract, ref oecForexContractList);
						break;
					case OEC.Data.ContractKind.Equity:
						OnRecvContract(ref newCont, ContractData, OECContractType.EquityContract, ref oecEquityContractList);
						break;
					case OEC.Data.ContractKind.Index:
						OnRecvContract(ref newCont, ContractData, OECContractType.IndexContract, ref oecIndexContractList);
						break;
				}
			}
		}


		/// <summary>
		/// Fills the host order record only for orders in IntOrderIDList. Every order is reported
		/// as an entry, and Cover counts as a buy. Without a version, market orders report the
		/// average fill price as both prices; with one, the version's prices are used.
		/// </summary>
		bool GetOrderBaseData(ref OEC.API.Order Order, OEC.API.Version Ver, ref OECOrderBaseData OrdBaseData)
		{
			bool bRes = false;
			if(IntOrderIDList.ContainsKey(Order))
			{
				OrdBaseData.m_IntOrderID = ((CIntOrderInfo)IntOrderIDList[Order]).m_IntOrderID;
				OrdBaseData.m_BrokerOrderID = (Int32)Order.ID;
				OrdBaseData.m_Contract = Order.Contract.ToString();
				OrdBaseData.m_Account = Order.Account.ToString();
				OrdBaseData.m_FilledQuantity = Order.Fills.TotalQuantity;
				OrdBaseData.m_AvgPrice = Order.Fills.AvgPrice;
				OrdBaseData.m_TotalQuantity = Order.Quantity;
				OrdBaseData.m_IsEntry = true;
				OrdBaseData.m_IsBuy = OrderSide.Buy == Order.Side || OrderSide.Cover == Order.Side;
				OrdBaseData.m_Type = (OECOrderType)(Int32)Order.Type;

				if(null == Ver)
				{
					if(OECOrderType.MarketOrder == OrdBaseData.m_Type)
					{
						OrdBaseData.m_Price = Order.Fills.AvgPrice;
						OrdBaseData.m_Price2 = Order.Fills.AvgPrice;
					}
					else
					{
						OrdBaseData.m_Price = Order.Price;
						OrdBaseData.m_Price2 = Order.Price2;
					}
				}
				else
				{
					OrdBaseData.m_Price = Ver.Price;
					OrdBaseData.m_Price2 = Ver.Price2;
				}
				OrdBaseData.m_Flags = (OECOrderTIF)(Int32)Order.Flags;
				bRes = true;
			}
			return bRes;
		}

		/// <summary>
		/// Reads the internal ID written into the comments at send time; missing, unparsable or
		/// zero text falls back to the broker order ID, e.g. "42" gives 42 and "" gives Order.ID.
		/// </summary>
		Int32 GetIntOrderID(ref OEC.API.Order Order)
		{
			Int32 IntOrderID = 0;
			Int32.TryParse(Order.Comments, out IntOrderID);
			if(0 == IntOrderID)
				IntOrderID = (int)Order.ID;
			return IntOrderID;
		}

		// Replayed orders - no IDs are set
		bool GetManualOrderBaseData(ref OEC.API.Order Order, OEC.API.Version Ver, ref OECOrderBaseData OrdBaseData)
		{
			// Relinks first, so an order the client has replaced with a new object is found under
			// its old internal ID.
			CheckOrderObj(ref Order);

			if(GetOrderBaseData(ref Order, Ver, ref OrdBaseData))
				return true;

			// Orders with a negative broker ID are not reported.
			if((int)Order.ID < 0)
				return false;

			OrdBaseData.m_IntOrderID = GetIntOrderID(ref Order);
			OrdBaseData.m_BrokerOrderID = (Int32)Order.ID;
			OrdBaseData.m_Contract = Order.Contract.ToString();
			OrdBaseData.m_Account = Order.Account.ToString();
			OrdBaseData.m_FilledQuantity = Order.Fills.TotalQuantity;
			OrdBaseData.m_AvgPrice = Order.Fills.AvgPrice;
			OrdBaseData.m_TotalQuantity = Order.Quantity;
			OrdBaseData.m_IsEntry = true;
			OrdBaseData.m_IsBuy = OrderSide.Buy == Order.Side || OrderSide.Cover == Order.Side;
			OrdBaseData.m_Type = (OECOrderType)(Int32)Order.Type;
			if(null == Ver)
			{
				if(OECOrderType.MarketOrder == OrdBaseData.m_Type)
				{
					OrdBaseData.m_Price = Order.Fills.AvgPrice;
					OrdBaseData.m_Price2 = Order.Fills.AvgPrice;
				}
				else
				{
					OrdBaseData.m_Price = Order.Price;
					OrdBaseData.m_Price2 = Order.Price2;
				}
			}
			else
			{
				OrdBaseData.m_Price = Ver.Price;
				OrdBaseData.m_Price2 = Ver.Price2;
			}
			OrdBaseData.m_Flags = (OECOrderTIF)(Int32)Order.Flags;

			// remember manually replayed order IDs
			IntOrderIDList[Order] = new CIntOrderInfo(OrdBaseData.m_IntOrderID);
			IntOrderList[OrdBaseData.m_IntOrderID] = Order;

			return true;
		}


		/// <summary>
		/// A completed submit is reported as Working; a rejected submit or cancel is reported as
		/// Rejected unless the order is already final. OnNewOrderState replaces the command
		/// comments with the order's current state comments whenever the order has any states.
		/// </summary>
		void oecClient1_OnCommandUpdated(OEC.API.Order Order, OEC.API.Command Command)
		{
			LogOrderEvent(Order, "OnCommandUpdated", "Command= " + Command + " Type= " + Command.Type + " State= " + Command.State);
			if(OEC.Data.CommandType.Submit == Command.Type)
			{
				switch(Command.State)
				{
				case OEC.Data.CommandState.Completed:
					OnNewOrderState(ref Order, null, OEC.Data.OrderState.Working, OEC.Data.OrderState.Working, "");
					break;
				case OEC.Data.CommandState.Rejected:
					if(!Order.IsFinalState)
						OnNewOrderState(ref Order, null, OEC.Data.OrderState.Rejected, OEC.Data.OrderState.Working, Command.ResultComments);
					break;
				}
			}
			else if(OEC.Data.CommandType.Cancel == Command.Type)
			{
				switch(Command.State)
				{
					case OEC.Data.CommandState.Rejected:
						if(!Order.IsFinalState)
							OnNewOrderState(ref Order, null, OEC.Data.OrderState.Rejected, OEC.Data.OrderState.Working, Command.ResultComments);
					break;
				}
			}
		}


		/// <summary>
		/// Sends the fill to the host, then records the fill for the delayed final report; a
		/// complete fill sets the complete status there.
		/// </summary>
		void oecClient1_OnOrderFilled(OEC.API.Order Order, OEC.API.Fill Fill)
		{
			LogOrderEvent(Order, "OnOrderFilled", "FillPrice= " + Fill.Price + " FillQty= " + Fill.Quantity);
			OECOrderFilledEvent OrdFilled = new OECOrderFilledEvent();
			if(GetManualOrderBaseData(ref Order, null, ref OrdFilled.m_BaseData))
			{
				OrdFilled.m_OrderFill.m_Active = Fill.Active;
				OrdFilled.m_OrderFill.m_Comments = Fill.Comments;
				OrdFilled.m_OrderFill.m_Commission = Fill.Commission;
				OrdFilled.m_OrderFill.m_Price = Fill.Price;
				OrdFilled.m_OrderFill.m_Quantity = Fill.Quantity;
				OrdFilled.m_OrderFill.m_Timestamp = Fill.Timestamp;
				m_OnOrderFilled(OrdFilled);
				// update after complete fill
				UpdateCompleteTime(ref Order, true, false);
			}
		}


		/// <summary>
		/// Moves the order-state watermark forward to this order's current state time, never
		/// backward.
		/// </summary>
		void UpdateLastOrderStateTime(ref OEC.API.Order Order)
		{
			if(Order.States != null)
			{
				if(Order.States.Count > 0)
				{
					DateTime state_time = Order.States.Current.Timestamp;
					if(state_time > m_LastOrderStateTime)
						m_LastOrderStateTime = state_time;
				}
			}
		}

		/// <summary>
		/// PnL replay refreshes all accounts and positions with no currency, so OnAccountChanged
		/// falls back to the cached or first balance currency. Order replay re-sends every order
		/// not in a final state with its current state as both old and new state.
		/// </summary>
		void Replay(OECReplayType ReplayType)
		{
			if((OECReplayType.ReplayType_PnL == ReplayType || OECReplayType.ReplayType_All == ReplayType))
			{
				RefreshMP(null);
			}

			if (OECReplayType.ReplayType_Orders == ReplayType || OECReplayType.ReplayType_All == ReplayType)
			{
					foreach(OEC.API.Order ord in oecClient1.Orders.Values)
					{
						OEC.API.Order CurOrder = ord;
						if(!CurOrder.IsFinalState)
						{
							OnNewOrderState(ref CurOrder, null, ord.CurrentState, ord.CurrentState, "");
						}
					}
			}
		}

		/// <summary>
		/// Only sets the flags and restarts the countdown; the timer performs the replay through
		/// CheckNeedReplay.
		/// </summary>
		public int StartReplay(OECReplayType ReplayType)
		{
			ReplayTimeout = REPLAY_TIMEOUT;
			if(OECReplayType.ReplayType_PnL == ReplayType || OECReplayType.ReplayType_All == ReplayType)
			{
				bNeedReplayPnL = true;
			}
			if(OECReplayType.ReplayType_Orders == ReplayType || OECReplayType.ReplayType_All == ReplayType)
			{
				bNeedReplayOrders = true;
			}
			return RES_OK;
		}

		/// <summary>
		/// Relinks each tracked order to the client's current object with the same broker ID.
		/// Tracked orders the client no longer lists, and not yet completed, get a complete time so
		/// SendCompleteStatus reports their final state. Iterates a copy because entries are moved;
		/// exceptions are swallowed.
		/// </summary>
		void UpdateOrderObjs()
		{
			try
			{
			// Update orderIDs->order map
			Hashtable CurIntOrderIDList = (Hashtable)IntOrderIDList.Clone();
			foreach(OEC.API.Order ord in CurIntOrderIDList.Keys)
			{
				// match with prev order
				CIntOrderInfo info = (CIntOrderInfo)IntOrderIDList[ord];
				Int32 IntOrderID = info.m_IntOrderID;
				bool bFound = false;
				foreach(OEC.API.Order newOrd in oecClient1.Orders.Values)
				{
					if((Int32)(ord.ID) == (Int32)(newOrd.ID))
					{
						IntOrderIDList.Remove(ord);
						IntOrderList.Remove(IntOrderID);
						IntOrderIDList[newOrd] = info;
						IntOrderList[IntOrderID] = newOrd;
						bFound = true;
						break;
					}
				}
				if(!bFound && !info.m_CompleteStatus)
				{
					OEC.API.Order old_ord = ord;
					Log("-- SET COMPLETE TIME ID= " + old_ord.ID + " IsFinal= " + old_ord.IsFinalState);
					SetCompleteTime(ref old_ord);
				}
			}
			}
			catch(Exception){}
		}

		/// <summary>
		/// Scans every order state at or after the watermark; completed or cancelled states start
		/// the complete timer of tracked orders, and the watermark moves to the newest state that
		/// actually started one.
		/// </summary>
		void UpdateOrderStates()
		{
			DateTime max_time = new DateTime(0);
			foreach(OEC.API.Order ord in oecClient1.Orders.Values)
			{
				foreach(OEC.API.State state in ord.States.Values)
				{
					if(state.Timestamp >= m_LastOrderStateTime)
					{
						OEC.API.Order new_ord = ord;
						switch(state.OrderState)
						{
						case OEC.Data.OrderState.Completed:
						case OEC.Data.OrderState.Canceled:
							if(SetCompleteTime(ref new_ord) && state.Timestamp > max_time)
							{
								max_time = state.Timestamp;
								break;
							}
							break;
						}
					}
				}
			}
			if(max_time > m_LastOrderStateTime)
				m_LastOrderStateTime = max_time;
		}

		/// <summary>
		/// Builds the host order record, including the relinking done by GetManualOrderBaseData,
		/// and raises OnOrderState only when that succeeds.
		/// </summary>
		void OnNewOrderState(ref OEC.API.Order Order, OEC.API.Version Ver, OEC.Data.OrderState NewOrderState, OEC.Data.OrderState OldOrderState, string Text)
		{
			OECOrderStateEvent OrdStateEvt = new OECOrderStateEvent();
			if(GetManualOrderBaseData(ref Order, Ver, ref OrdStateEvt.m_BaseData))
			{
				OrdStateEvt.m_OrderState = (OECOrderState)NewOrderState;
				OrdStateEvt.m_OldOrderState = (OECOrderState)OldOrderState;

				OrdStateEvt.m_Text = Text;
				// The order's current state comments replace the passed text whenever the order
				// has any states.
				if(Order.States.Count > 0)
				{
					OrdStateEvt.m_Text = Order.States.Current.Comments;
				}
				m_OnOrderState(OrdStateEvt);
			}
		}

		/// <summary>
		/// For every tracked order whose complete time is set and not yet reported, it waits 10
		/// seconds, or 1 second when cancelled, then sends Completed when fully filled and Canceled
		/// otherwise. Reported orders are dropped from both maps after the loop, since a hashtable
		/// cannot change while it is enumerated.
		/// </summary>
		void SendCompleteStatus()
		{
			DateTime dtCur = DateTime.UtcNow;
			Hashtable Keys = new Hashtable();
			foreach(OEC.API.Order ord in IntOrderIDList.Keys)
			{
				CIntOrderInfo info = (CIntOrderInfo)IntOrderIDList[ord];
				double compl_time_sec = info.m_Cancelled ? 1 : 10;
				// A complete time later than now is pulled back to now.
				if(!info.m_CompleteStatus && info.m_CompleteTime > dtCur)
				{
						info.m_CompleteTime = dtCur;
				}
				else
				if(!info.m_CompleteStatus && info.m_CompleteTime.Ticks > 0 && dtCur > info.m_CompleteTime.AddSeconds(compl_time_sec))
				{
					LogOrderEvent(ord, "SendFinalStatus", "CompleteTime= " + info.m_CompleteTime.Ticks);
					Keys[ord] = info.m_IntOrderID;
					info.m_CompleteStatus = true;
					OEC.API.Order new_ord = ord;
					OEC.Data.OrderState ord_state = (new_ord.Quantity == new_ord.Fills.TotalQuantity) ? OEC.Data.OrderState.Completed : OEC.Data.OrderState.Canceled;
					OnNewOrderState(ref new_ord, null, ord_state, ord_state, "");
				}
			}
			foreach(OEC.API.Order ord in Keys.Keys)
			{
				IntOrderIDList.Remove(ord);
			}
			foreach(Int32 IntOrderID in Keys.Values)
			{
				IntOrderList.Remove(IntOrderID);
			}
		}

		/// <summary>
		/// For an Order object not in the map, it moves the entry of a tracked order with the same
		/// broker ID onto this object. Failing that, an order not in a final state is registered
		/// with the ID from its comments. Returns true only when it added or relinked; an already
		/// known object gives false.
		/// </summary>
		bool CheckOrderObj(ref OEC.API.Order Order)
		{
			bool bFound = false;
			// Not replayed order!
			if(!IntOrderIDList.ContainsKey(Order))
			{
				LogOrderEvent(Order, "CheckOrderObj", "UnknownOrder");
				// mostly new orders were updated yet
				foreach(OEC.API.Order ord in IntOrderIDList.Keys)
				{
					if((int)ord.ID == (int)Order.ID)
					{
						LogOrderEvent(ord, "FindPrevOrderObj", "");
						// found - copy data
						CIntOrderInfo info = (CIntOrderInfo)IntOrderIDList[ord];
						Int32 IntOrderID = info.m_IntOrderID;
						IntOrderIDList.Remove(ord);
						IntOrderList.Remove(IntOrderID);
						IntOrderIDList[Order] = info;
						IntOrderList[IntOrderID] = Order;
						bFound = true;
						break;
					}
				}
				// second match (replayed from previous session)
				if(!bFound && !Order.IsFinalState)
				{
					LogOrderEvent(Order, "FindPrevSessOrderObj", "");
					Int32 IntOrderID = GetIntOrderID(ref Order);
					IntOrderIDList[Order] = new CIntOrderInfo(IntOrderID);
					IntOrderList[IntOrderID] = Order;
					bFound = true;
				}
			}
			return bFound;
		}

		/// <summary>
		/// For a state change (bUpdate false) it always stamps the complete time and may mark the
		/// order cancelled. For a fill (bUpdate true) it re-stamps only an existing time, and a
		/// complete fill sets the complete status, after which SendCompleteStatus sends no final
		/// state for the order.
		/// </summary>
		bool UpdateCompleteTime(ref OEC.API.Order Order, bool bUpdate, bool bCancelled)
		{
			bool res = false;
			LogOrderEvent(Order, "UpdateCompleteTime", "bUpdate= " + bUpdate + " bCancelled= " + bCancelled); 
			CheckOrderObj(ref Order);
			if(IntOrderIDList.ContainsKey(Order))
			{
				UpdateLastOrderStateTime(ref Order);
				CIntOrderInfo info = (CIntOrderInfo)IntOrderIDList[Order];
				if(!bUpdate || info.m_CompleteTime.Ticks > 0)
				{
					info.m_CompleteTime = DateTime.UtcNow;
					if(bCancelled)
						info.m_Cancelled = true;
					res = true;
				}
				if(bUpdate)
				{
					if(Order.Quantity == Order.Fills.TotalQuantity)
						info.m_CompleteStatus = true;
				}
				Log("CompleteStatus= " + info.m_CompleteStatus + " CompleteTime= " + info.m_CompleteTime.Ticks);
			}
			return res;
		}

		/// <summary>
		/// Stamps the complete time only once per tracked order; returns true when it did.
		/// </summary>
		bool SetCompleteTime(ref OEC.API.Order Order)
		{
			bool res = false;
			if(IntOrderIDList.ContainsKey(Order))
			{
				CIntOrderInfo info = (CIntOrderInfo)IntOrderIDList[Order];
				if(info.m_CompleteTime.Ticks == 0)
				{
					info.m_CompleteTime = DateTime.UtcNow;
					res = true;
				}
			}
			return res;
		}

		/// <summary>
		/// Completed and cancelled states are not forwarded here; they only start the timer for the
		/// delayed final report. Every other state goes to the host at once.
		/// </summary>
		void oecClient1_OnOrderStateChanged(OEC.API.Order Order, OEC.Data.OrderState OldOrderState)
		{
			LogOrderEvent(Order, "OnOrderStateChanged", "OldOrderState= " + OldOrderState);
			if(OEC.Data.OrderState.Completed == Order.CurrentState || OEC.Data.OrderState.Canceled == Order.CurrentState)
			{
				UpdateCompleteTime(ref Order, false, OEC.Data.OrderState.Canceled == Order.CurrentState);
			}
			else
			OnNewOrderState(ref Order, null, Order.CurrentState, OldOrderState, "");
		}

		void InitAccountValue(ref OECAvgPositionChangedEvent pos_event, Account Account)
		{
			// Cash is net liquidating value minus settled PnL and net liquidation is cash plus
			// open PnL, e.g. 10500, 300 and 200 give cash 10200 and net liquidation 10400.
			pos_event.m_AccountCash = Account.TotalBalance.NetLiquidatingValue - Account.TotalBalance.SettlePnL;
			pos_event.m_AccountNetLiq = pos_event.m_AccountCash + Account.TotalBalance.OpenPnL;

			pos_event.m_AccountOpenPL = Account.TotalBalance.OpenPnL;
		}

		string GetCurrencyName(string cur_text)
		{
			// Strips the asterisks around a currency name, e.g. "*USD*" becomes "USD".
			return cur_text.Trim('*');
		}

		/// <summary>
		/// Raises up to two events: an account-level one with an empty contract, sent only when a
		/// currency is known, then a position event, with zero values when the position is null.
		/// The account currency comes from the argument, else the cache, else the first balance.
		/// </summary>
		void OnAccountChanged(Account Account, Position ContractPosition, Currency Currency)
		{
			OECAvgPositionChangedEvent pos_event = new OECAvgPositionChangedEvent();

			pos_event.m_Account = Account.ToString();
			pos_event.m_Contract = "";
			pos_event.m_Currency = "";

			InitAccountValue(ref pos_event, Account);

			if(null != Currency)
			{
				pos_event.m_Currency = GetCurrencyName(Currency.Name);
				AccountCurrencyList[pos_event.m_Account] = pos_event.m_Currency;
			}
			else if(AccountCurrencyList.ContainsKey(pos_event.m_Account))
				pos_event.m_Currency = (string)AccountCurrencyList[pos_event.m_Account];
			else if(Account.Balances.Count > 0 && null != Account.Balances.First.Currency)
				pos_event.m_Currency = GetCurrencyName(Account.Balances.First.Currency.Name);

			if(pos_event.m_Currency.Length > 0)
				m_OnAvgPositionChanged(pos_event);

			pos_event.m_Contract = null != ContractPosition ? ContractPosition.Contract.ToString() : "";
			pos_event.m_Size = null != ContractPosition ? ContractPosition.Net.Volume : 0;
			pos_event.m_OpenPL = null != ContractPosition ? ContractPosition.CurrencyOTE : 0;
			pos_event.m_RealizedPL = null != ContractPosition ? (ContractPosition.CurrencyGain) - (ContractPosition.CurrencyOTE) : 0;
			pos_event.m_Currency = null != ContractPosition ? GetCurrencyName(ContractPosition.Contract.Currency.Name) : "";

			// A nonzero size implies a position exists; the net price is then replaced by the open
			// position's prices, averaging long and short when both are set, e.g. 100 and 102 give
			// 101.
			pos_event.m_AvgOpenFillPrice = pos_event.m_Size != 0 ? ContractPosition.Net.Price : 0;
			if(ContractPosition != null)
			{
				OEC.API.Position open_position = Account.DetailedPositions.GetOpenPosition(ContractPosition.Contract);
				if(open_position != null)
				{
					if(open_position.Short.Price > 0 && open_position.Long.Price > 0)
						pos_event.m_AvgOpenFillPrice = (open_position.Short.Price + open_position.Long.Price)/2.0;
					else
					if(open_position.Short.Price > 0)
						pos_event.m_AvgOpenFillPrice = open_position.Short.Price;
					else
						if(open_position.Long.Price > 0)
						pos_event.m_AvgOpenFillPrice = open_position.Long.Price;
				}
			}

			// A cached account currency overrides the contract's currency in the position event.
			if(AccountCurrencyList.ContainsKey(pos_event.m_Account))
				pos_event.m_Currency = (string)AccountCurrencyList[pos_event.m_Account];

			m_OnAvgPositionChanged(pos_event);
		}

		private void oecClient1_OnAvgPositionChanged(Account Account, OEC.API.Position ContractPosition)
		{
			// Every position change is tagged with the account's total balance currency.
			OnAccountChanged(Account, ContractPosition, Account.TotalBalance.Currency);
		}

		/// <summary>
		/// Prefixes each line with the UTC time; write failures, including a log file that never
		/// opened, are swallowed.
		/// </summary>
		void Log(string msg)
		{
			try
			{
				m_LogFile.WriteLine(DateTime.UtcNow + ": " + msg);
			}
			catch(Exception)
			{
			}
		}

		void LogOrderEvent(OEC.API.Order Order, string EventName, string sAddInfo)
		{
			// One line per order event with ID, current state, the order text, extra details and
			// comments.
			Log(EventName + ": ID= " + Order.ID + " CurState= " + Order.CurrentState + " " + Order + ". " + sAddInfo + " Comments= " + Order.Comments);
		}
		#endregion
	}
}
