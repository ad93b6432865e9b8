/*
 * Runs a price feed with two background threads that share the volatile m_FeedState. The control
 * thread steps a connection state machine once per second: it drives socket_engine.Connect,
 * reports status through m_on_feed_status, and reconnects after socket drops. The input thread
 * waits until the state is FEED_CONNECTED, then takes request objects that Request put on a queue
 * and turns each one into socket commands or a synchronous history query. Socket callbacks move
 * m_FeedState between steps. m_real_time_map, which the caller owns, counts subscribers per symbol
 * so that only the first subscribe and the last unsubscribe reach the socket. Callers construct
 * the engine, call Start, and call Shutdown to clear the loop flag and wake and join the threads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Threading;
using IxteTo;
using IxteTo.DataFeeds;
using System.Reflection;


using PluginCommon;
using System.Collections.Concurrent;
using System.Diagnostics;

namespace MiroNo
{
    public class LannoViaFeedEngine
    {
        /// <summary>
        /// Empty marker type: the input loop passes an empty list of it to OnRtData before it sends
        /// portfolio or order init commands.
        /// </summary>
        public class AccountListRefresh
        { }

        // logins
        string user_name;
        string program_id;

        LannoViaSocketEngine socket_engine;

        /// <summary>
        /// Keyed by symbol name; LookupCache fills it through
        /// IWCommands.FillDictionaryWithSearchResults when a lookup misses.
        /// </summary>
        public ConcurrentDictionary<string, LannoViaSymbol> symbol_cache;


        // all the control commands for exact symbol
        // symbol name is a key
        // request item is a value
        ConcurrentDictionary<string, List<RealTimeRequest>> m_real_time_map;


        /// <summary>
        /// Both loops read this flag and Shutdown clears it from another thread, so it is volatile.
        /// </summary>
        volatile bool bThreadActive;
        Thread m_ControlThread;

        Thread m_InputThread;
        /// <summary>
        /// Request is the only producer apart from the null that Shutdown pushes to wake LoopInput.
        /// </summary>
        BlockingQueue m_InputQueue;

        /// <summary>
        /// Written by the control loop, the socket callbacks, Start, Stop and Shutdown; LoopInput
        /// reads it to decide whether to process the queue.
        /// </summary>
        public volatile FeedState m_FeedState;
        bool bDebug;

        string auth;

        //note that we will be using weird constructions 
        //at places -- we need it only because
        //it is very hard to hunt for bugs
        //in multithreaded code

        OnLogMessageDelegate m_on_log;
        /// <summary>
        /// m_on_feed_status, m_on_rt_data and m_on_no_data are null-checked before each call;
        /// m_on_log, m_on_trans_state and m_on_history_data are called directly on most paths.
        /// </summary>
        OnFeedStatusDelegate m_on_feed_status;
        OnRtDelegate m_on_rt_data;
        OnHistoryDataDelegate m_on_history_data;
        OnNoDataDelegate m_on_no_data;
        OnTransactionStatusDelegate m_on_trans_state;

        //==========================================================
        public static bool SetAllowUnsafeHeaderParsing()
        {
            //Get the assembly that contains the internal class
            Assembly aNetAssembly = Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
            
            // Each reflection lookup below can come back null, and any failed step falls through
            // to return false; the method returns true only once the field has been set.
            if (aNetAssembly != null)
            {
                //Use the assembly in order to get the internal type for the internal class
                Type aSettingsType = aNetAssembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                
                if (aSettingsType != null)
                {
                    //Use the internal static property to get an instance of the internal settings class.
                    //If the static instance isn't created allready the property will create it for us.
                    object anInstance = aSettingsType.InvokeMember("Section",
                      BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });
                    
                    if (anInstance != null)
                    {
                        //Locate the private field that contains the strong typed property we want to modify:
                        //"useUnsafeHeaderParsing"
                        FieldInfo aUseUnsafeHeaderParsing = aSettingsType.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (aUseUnsafeHeaderParsing != null)
                        {
                            // Section is a static property, so the flag is set on the shared
                            // settings instance it returns rather than on a private copy.
                            aUseUnsafeHeaderParsing.SetValue(anInstance, true);
                            return true;
                        }
                    }
                  }
              }
            return false;
        }

        public LannoViaFeedEngine(OnLogMessageDelegate _m_on_log, 
            OnFeedStatusDelegate _m_on_feed_status, 
            OnRtDelegate _m_on_rt_data,
            OnHistoryDataDelegate _m_on_history_data,
            OnNoDataDelegate _m_on_no_data,             
            OnTransactionStatusDelegate _m_on_trans_state,
            ConcurrentDictionary<string, List<RealTimeRequest>> _m_real_time_map)
        {
            // These defaults are always overwritten, because ReadSettings assigns its out
            // parameters whatever it returns.
            user_name = "someuser";
            program_id = "EXTIN";

            symbol_cache = new ConcurrentDictionary<string, LannoViaSymbol>();

            
            bThreadActive = true;

         
            m_InputQueue = new BlockingQueue(10000);

            auth = "GET /?RESPONSETYPE=XML&methodName=checkValidation&arg={0}&arg={1} HTTP/1.0" +
            "\r\n" + "Accept: image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/vnd.ms-excel, application/msword, application/vnd.ms-powerpoint, */*" +
            "\r\r" +
            "Accept-Language: en-us" +
            "\r\n" +
            "Accept-Encoding: gzip, deflate" +
            "\r\n" +
            "User-Agent: Mozilla/4.0" +
            "\r\n" +
            "Host: LOCALHOST";
            

            m_on_log = _m_on_log;
            m_on_feed_status = _m_on_feed_status;
            m_on_rt_data = _m_on_rt_data;
            m_on_no_data = _m_on_no_data;
            m_on_history_data = _m_on_history_data;
            m_on_trans_state = _m_on_trans_state;

            // The reference to the caller's dictionary is stored, so subscriptions recorded by
            // LoopInput are visible to the caller.
            m_real_time_map = _m_real_time_map;

            


            // Hooks AppDomain.AssemblyResolve so that assemblies the runtime cannot locate are
            // handed to ResolveAssembly's handler.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(new ResolveAssembly().MyResolveEventHandler);
            // The boolean result is ignored; if it fails, header parsing stays at its configured
            // setting.
            SetAllowUnsafeHeaderParsing();

            //load from registry some useful values (login, pass)
            if (!IWUtils.ReadSettings(out user_name, out program_id, out bDebug) && m_on_log != null)
            {
                m_on_log("Unable to open registry key with access information");
            }

            // Wires the price-socket callbacks so that connect and drop events change m_FeedState,
            // and sends incoming socket data to OnRtData; the two null slots take no handler.
            socket_engine = new LannoViaSocketEngine(12367, OnPriceSocketConnected, OnPriceSocketDisconnected, null,  null, OnRtData);
            

            //the main control thread to control shutdown/startup procedures

            m_ControlThread = new Thread(LoopControl);
            // Both threads are background threads, so they do not keep the process alive. They are
            // created here but not started until Start runs.
            m_ControlThread.IsBackground = true;

            m_InputThread = new Thread(LoopInput);
            m_InputThread.IsBackground = true;
        }
        /// <summary>
        /// Resets the state so the control loop begins a fresh connect sequence. A Thread can be
        /// started only once, so calling Start after a thread has finished raises
        /// ThreadStateException, which is logged and rethrown.
        /// </summary>
        public void Start()
        {

            SiAuto.Main.LogDebug("Starting engine");
            try
            {
                m_FeedState = FeedState.FEED_DICONNECTED;
                
                if (!m_ControlThread.IsAlive)
                    m_ControlThread.Start();

                if (!m_InputThread.IsAlive)
                    m_InputThread.Start();

                //mark initialize is start
                SiAuto.Main.LogDebug("Engine started");
            }
            catch (Exception e)
            {
                SiAuto.Main.LogException(e);
                throw;
            }
            
        }
        /// <summary>
        /// Changes only the state: both threads keep running, the control loop reports
        /// CS_DISCONNECTED every second, and the input loop idles. A later Start resets the state
        /// and reconnects.
        /// </summary>
        public void Stop()
        {
            m_FeedState = FeedState.FEED_SHUTDOWN;
        }
        /// <summary>
        /// The order matters: FEED_SHUTDOWN is set first so that OnPriceSocketDisconnected does not
        /// schedule a reconnect, then the loop flag is cleared. ThreadState is Running only while a
        /// thread is not sleeping or blocked, so a Join is skipped if the thread is inside
        /// Thread.Sleep or Dequeue.
        /// </summary>
        public void Shutdown()
        {
            m_FeedState = FeedState.FEED_SHUTDOWN;
            
            //stop the main loop
            bThreadActive = false;

            //let's stack request thread
            if (m_ControlThread != null && m_ControlThread.ThreadState == System.Threading.ThreadState.Running)
                m_ControlThread.Join();
            
            //free convert thread as well
            m_InputQueue.Enqueue(null);
            // The null enqueued just above gives a waiting Dequeue an item to return; LoopInput
            // ignores null items, then sees bThreadActive is false and exits.
            if (m_InputThread.ThreadState == System.Threading.ThreadState.Running)
                m_InputThread.Join();
        }
        /// <summary>
        /// Null is dropped here, so the only null in the queue is the one Shutdown enqueues.
        /// </summary>
        public void Request(object data)
        {
            if (data != null)
                m_InputQueue.Enqueue(data);
        }
        void SendNoData(int id)
        {
            if (m_on_no_data != null)
                m_on_no_data(id);
        }
        /// <summary>
        /// Runs one state-machine step per pass and then sleeps one second, so each transition
        /// takes at least a second. For example, from FEED_DICONNECTED the first connect attempt
        /// happens on the next pass.
        /// </summary>
        void LoopControl()
        {
            SiAuto.Main.LogDebug("entering control loop");

            // These ServicePointManager values are static and affect every HTTP request in the
            // process. For example, DefaultConnectionLimit = 2 allows at most two simultaneous
            // connections per endpoint.
            ServicePointManager.MaxServicePoints = 10;
            ServicePointManager.MaxServicePointIdleTime = 10000;
            ServicePointManager.UseNagleAlgorithm = true;
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.CheckCertificateRevocationList = true;
            ServicePointManager.DefaultConnectionLimit = 2;

            m_FeedState = FeedState.FEED_DICONNECTED;


            
            // Julian date and time pairs from Utils.DateTime2JulianDate, taken at the
            // disconnected, socket-connected and connected steps.
            int date1=0,time1=0;
            int parser_connected_date=0, parser_connected_time=0;
            int socket_connected_date=0, socket_connected_time=0;

            while (bThreadActive)
            {
                try
                {
                    //let's do the automat
                    switch (m_FeedState)
                    {
                        // Reports CS_DISCONNECTED and moves straight to FEED_AUTHENFICATED, the
                        // state in which the next pass tries to connect.
                        case (FeedState.FEED_DICONNECTED):
                            //get the current time
			                Utils.DateTime2JulianDate(DateTime.UtcNow, out date1, out time1);
			                if (m_on_feed_status != null ) { m_on_feed_status(ConnectionStatus.CS_DISCONNECTED); }
                            
                            //trying to connect
                            m_FeedState = FeedState.FEED_AUTHENFICATED;
                            break;
                        case (FeedState.FEED_AUTHENFICATED):
                            // The state is switched to FFED_WAITSOCKET before Connect runs, so a
                            // SOCKETESTABLISHED set by OnPriceSocketConnected during Connect is
                            // not overwritten. No case handles FFED_WAITSOCKET, so the loop idles
                            // until that callback fires.
                            m_FeedState = FeedState.FFED_WAITSOCKET;
                            m_on_log("Trying to establish connection to price data source");
                            SiAuto.Main.LogDebug("Trying to establish connection to price data source");
                            if (socket_engine.Connect())
                            {
                                //ok connected ! Time Indicator
                                Utils.DateTime2JulianDate(DateTime.UtcNow, out socket_connected_date, out socket_connected_time);

			                    if(m_on_feed_status!=null){m_on_feed_status(ConnectionStatus.CS_CONNECTING);}
                            }
                            else
                            //retry
                            {
                                // A failed Connect leaves the state here, so the connect is
                                // retried on every one-second pass.
                                m_FeedState = FeedState.FEED_AUTHENFICATED;
                            }
                            break;

                        // OnHttpAuthenficationFailed sets this state; the socket is dropped and
                        // the sequence restarts from FEED_DICONNECTED.
                        case (FeedState.FEED_AUTHFAILED):
                            m_on_log("Authenfication is failed");
                            socket_engine.Disconnect();
                            m_FeedState = FeedState.FEED_DICONNECTED; //back to retry mode
                            break;
                        // OnPriceSocketConnected sets this state; moving on to FEED_CONNECTED is
                        // what lets LoopInput start taking queued requests.
                        case (FeedState.FEED_SOCKETESTABLISHED):
                            //wait for the getquote to connect to us
                            m_on_log("Price data connection is established");
                            SiAuto.Main.LogDebug("Price data connection is established");
                            m_FeedState = FeedState.FEED_CONNECTED;
                            m_on_log("Connected.");
                            SiAuto.Main.LogDebug("Connected");   
                            break;


                        // The state stays here, so m_on_feed_status receives CS_CONNECTED again on
                        // every one-second pass.
                        case (FeedState.FEED_CONNECTED):
                            //nothing has been happened;
			                Utils.DateTime2JulianDate(DateTime.UtcNow, out parser_connected_date, out parser_connected_time);
			                if(m_on_feed_status!=null){m_on_feed_status(ConnectionStatus.CS_CONNECTED);}
                            //we don't have to do anything here
                            break;
                        // Repeats CS_DISCONNECTED every second until Start or a callback changes
                        // the state. FEED_HTTPESTABLISHED and FFED_WAITSOCKET have no case and
                        // fall through with no action.
                        case (FeedState.FEED_SHUTDOWN):
			                if(m_on_feed_status!=null){m_on_feed_status(ConnectionStatus.CS_DISCONNECTED);}
                            break;
                    }
                }
                catch(Exception e)
                {
                    // The exception is only logged; the state keeps whatever value was last
                    // assigned, and the loop carries on after the sleep.
                    m_on_log(string.Format("Feed exception {0}",e.Message));
                }

                Thread.Sleep(1000);
            }

            // After the loop ends the socket is closed only in these three states; for example, a
            // normal Shutdown arrives here with FEED_SHUTDOWN.
            if (m_FeedState == FeedState.FEED_CONNECTED
                || m_FeedState == FeedState.FEED_AUTHENFICATED
                || m_FeedState == FeedState.FEED_SHUTDOWN)
            {
                //we need to close sockets anyway
                try
                {
                    socket_engine.Disconnect();
                }
                catch (Exception e)
                {
                    SiAuto.Main.LogException(e);
                }
            }
            SiAuto.Main.LogDebug("leaving control loop");
        }
        public int GetSymbolsCount()
        {
            return symbol_cache.Count;
        }

        /// <summary>
        /// Counts as a cache hit only if the symbol key exists, GetTsExchange maps the exchange
        /// argument to itself, and the cached item's category maps back to the requested category.
        /// The exchange test depends only on the argument, not on the cached item.
        /// </summary>
        public bool LookupCache(IWCommands commands, string symbol, SymbolCategory category, string exchange, out LannoViaSymbol item)
        {
            item = null;
            bool found = false;
            if (symbol_cache.TryGetValue(symbol, out item)
                && IWUtils.GetTsExchange(exchange) == exchange
                && IWUtils.GetTsCategory(item.category) == category)
            {
                found = true;
            }
            if (!found)
            {
                // On a miss, one search runs for every pair of mapped category and exchange; for
                // example, two categories and three exchanges give six
                // FillDictionaryWithSearchResults calls. A null exchange list means no search
                // runs.
                List<string> exchange_iw_list = IWUtils.GetIWExchange(exchange);
                List<string> category_iw_list = IWUtils.GetIWCategory(category);
                //if there is no information in the cache - trying to send request to the server
                string s;

                foreach (string category_item in category_iw_list)
                {
                    if (exchange_iw_list != null)
                    {
                        foreach (string exchange_item in exchange_iw_list)
                        {
                            // The searches write straight into symbol_cache, and the error text in
                            // s is discarded.
                            commands.FillDictionaryWithSearchResults(symbol, category_item, exchange_item, symbol_cache, out s);
                        }
                    }
                }
                // Repeats the same three-part test against the cache after the searches have
                // filled it.
                if (symbol_cache.TryGetValue(symbol, out item)
               && IWUtils.GetTsExchange(exchange) == exchange
               && IWUtils.GetTsCategory(item.category) == category)
                    found = true;
            }

            return found;
        }
        /// <summary>
        /// Any cached entry for the symbol counts as a hit, whatever its category or exchange.
        /// </summary>
        public bool LookupCache(IWCommands commands, string symbol, out LannoViaSymbol item)
        {
            item = null;
            bool found = false;
            if (symbol_cache.TryGetValue(symbol, out item))
            {
                found = true;
            }
            if (!found)
            {
                
                //if there is no information in the cache - trying to send request to the server
                string s;

                // On a miss, searches every category key combined with every exchange key without
                // stopping early, so the number of calls is the product of the two list sizes.
                foreach (string category_item in IWUtils.GetCategoryList().Keys)
                {
                    foreach(string exchange_item in IWUtils.GetExchangeList().Keys)
                    {
                        commands.FillDictionaryWithSearchResults(symbol, category_item, exchange_item, symbol_cache, out s);
                    }
                }
                
                if (symbol_cache.TryGetValue(symbol, out item))
                    found = true;
            }

            return found;
        }
        /// <summary>
        /// Builds a custom TimeZoneInfo from a comma-separated string that must have exactly 11
        /// tokens; otherwise it returns false and tz_info is left unchanged. Tokens 1 and 6 are
        /// parsed only for format, and tokens 3 and 8 are not read. A null string or a non-numeric
        /// token throws, which LoopInput's handler catches.
        /// </summary>
        bool GetTZInfo(string TZInfo, ref TimeZoneInfo tz_info) 
        {
                    string[] tokens = TZInfo.Split(',');
                    //9:-120;0;10;5;0;6;2:0;3;0;9. 
                    if (tokens.GetLength(0) != 11)
                    {
                        return false;
                    }

                    int Bias = int.Parse(tokens[0]);
                    int.Parse(tokens[1]);
                    // Month and week instance go to CreateFloatingDateRule, which throws if the
                    // month is outside 1 to 12 or the week is outside 1 to 5.
                    int StandardStartMonth = int.Parse(tokens[2]);
                    int StandardInstanceWeek = int.Parse(tokens[4]);
                    string[] StandardTime = tokens[5].Split(':', '.');
                    int.Parse(tokens[6]);
                    int DaylightStartMonth = int.Parse(tokens[7]);
                    int DaylightInstanceWeek = int.Parse(tokens[9]);
                    string[] DaylightTime = tokens[10].Split(':', '.');

                    // Each time field must split into exactly four parts on ':' or '.'; only the
                    // first three are used, as hour, minute and second.
                    if (StandardTime.GetLength(0) !=4 || DaylightTime.GetLength(0) != StandardTime.GetLength(0))
                    {
                        return false;
                    }

                    int StandardHour = int.Parse(StandardTime[0]);
                    int StandardMinute = int.Parse(StandardTime[1]);
                    int StandardSecond = int.Parse(StandardTime[2]);
                    int DaylightHour = int.Parse(DaylightTime[0]);
                    int DaylightMinute = int.Parse(DaylightTime[1]);
                    int DaylightSecond = int.Parse(DaylightTime[2]);

                    // Both rules fall on a Sunday. In the adjustment rule, the transition built
                    // from the Standard fields is where the daylight period starts, and the one
                    // built from the Daylight fields is where it ends.
                    TimeZoneInfo.TransitionTime StartTransitionTime = System.TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, StandardHour, StandardMinute, StandardSecond), StandardStartMonth, StandardInstanceWeek, DayOfWeek.Sunday);
                    TimeZoneInfo.TransitionTime EndTransitionTime = System.TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, DaylightHour, DaylightMinute, DaylightSecond), DaylightStartMonth, DaylightInstanceWeek, DayOfWeek.Sunday);
                    // The daylight shift is fixed at one hour, and the rule applies from 1 October
                    // 1999 to DateTime.MaxValue.Date.
                    TimeSpan DaylightDelta = new TimeSpan(1, 0, 0);
                    DateTime StartDate = new DateTime(1999, 10, 1);
                    
                    TimeZoneInfo.AdjustmentRule arule = TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(
                        StartDate,
                        DateTime.MaxValue.Date,
                        DaylightDelta,
                        StartTransitionTime,
                        EndTransitionTime); 

                    TimeZoneInfo.AdjustmentRule[] arules = new TimeZoneInfo.AdjustmentRule[1];
                    arules[0] = arule;
                    string m_strStandardName = TZInfo;
                    string m_strId = TZInfo;
                    string m_strDaylightName = TZInfo + " Daylight Time";
                    // Integer division drops the minutes, and the sign is flipped. For example,
                    // Bias -120 gives +2:00, Bias 300 gives -5:00, and Bias 330 also gives -5:00.
                    TimeSpan m_tsUtcOffset = new TimeSpan(-Bias / 60, 0, 0);
                    // The raw string is used as the id, the standard name and the display name; "
                    // Daylight Time" is appended for the daylight name.
                    tz_info = TimeZoneInfo.CreateCustomTimeZone(m_strId, m_tsUtcOffset, m_strStandardName, m_strStandardName, m_strDaylightName, arules);

                    return true;
        }

        /// <summary>
        /// Handles one queued item per pass on this thread, so a history request blocks every later
        /// request until it returns.
        /// </summary>
        void LoopInput()
        {
            // Created once and used only on this thread for history queries.
            IWCommands commands = new IWCommands();
            object item=null;
            
            //the main loop
            while (bThreadActive)
            {
                // Until the state is FEED_CONNECTED, items stay queued and the loop polls every
                // 500 ms.
                if (m_FeedState != FeedState.FEED_CONNECTED)
                {
                    Thread.Sleep(500);
                    continue;
                }
                try
                {
                    // Clearing item first means a Dequeue that throws does not cause the previous
                    // item to be processed a second time.
                    item = null;
                    item = m_InputQueue.Dequeue();
                }
                catch (Exception e)
                {
                    SiAuto.Main.LogException(e);
                }

                try
                { 
                if (item != null)
                {
                    // Dispatch compares exact types, so an item of any other type, including a
                    // subclass of these request types, is dropped without notice.
                    if (item.GetType() == typeof(PortfolioRequest))
                    {
                        // The consumer gets an empty refresh list before the init commands, so it
                        // receives it ahead of any new portfolio data.
                        OnRtData(new List<AccountListRefresh>());
                        string command = string.Format("init P All\r\ninit PF\r\n");

                        socket_engine.Send(command);
                    }
                    else if (item.GetType() == typeof(OrderRequest))
                    {
                        // Sends stop O and then init O/OF as two separate Send calls, so order
                        // data is requested again from scratch.
                        OnRtData(new List<AccountListRefresh>());
                        string command = string.Format("stop O\r\n");

                        socket_engine.Send(command);
                        command = string.Format("init O\r\ninit OF\r\n");

                        socket_engine.Send(command);
                    }
                    else if (item.GetType() == typeof(RealTimeRequest))
                    {
                        RealTimeRequest rt = item as RealTimeRequest;
                        if (rt.bAdvise)
                        {
                            m_on_log(string.Format("Requesting real time data for {0}", rt.symbol));

                            // The transaction is reported as connected before the subscription is
                            // recorded or sent.
                            m_on_trans_state(rt.id, RequestMode.RM_REALTIME, ConnectionStatus.CS_CONNECTED);//should be ok for all transactions.

                            // Only the first subscriber for a symbol produces an init. For
                            // example, two requests for X send "init ?X?" plus "init HL" once, and
                            // the second request is only added to the list.
                            if (m_real_time_map.ContainsKey(rt.symbol))
                            {
                                m_real_time_map[rt.symbol].Add(rt); //we won't send second request since already there
                            }
                            else
                            {
                                List<RealTimeRequest> aa = new List<RealTimeRequest>();
                                aa.Add(rt);
                                m_real_time_map[rt.symbol] = aa;
                                string command;
                                // FOREX symbols are wrapped as $symbol$ and all other symbols as
                                // ?symbol?; the unsubscribe branch picks the same wrapper from the
                                // stored entry's category.
                                if (IWUtils.GetIWCategory(rt.category).Contains("FOREX"))
                                {
                                    command = string.Format("init ${0}$\r\ninit HL\r\n", rt.symbol);
                                    SiAuto.Main.LogDebug(command);
                                }
                                else
                                {
                                    command = string.Format("init ?{0}?\r\ninit HL\r\n", rt.symbol);
                                    SiAuto.Main.LogDebug(command);
                                }
                                socket_engine.Send(command);
                                
                            }

                        }
                        else
                        {
                            m_on_log(string.Format("Stop real time data for {0}", rt.symbol));

                            // If the symbol has no entry, nothing is sent beyond the log line.
                            if (m_real_time_map.ContainsKey(rt.symbol))
                            {
                                // The stop command is sent only when the last subscriber for the
                                // symbol leaves, wrapped as that subscriber's init was.
                                if (m_real_time_map[rt.symbol].Count == 1)
                                {
                                    string command = string.Format(IWUtils.GetIWCategory(m_real_time_map[rt.symbol][0].category).Contains("FOREX") ? "stop ${0}$\r\n" : "stop ?{0}?\r\n", rt.symbol);
                                    socket_engine.Send(command);

                                    // The key is removed once its last subscriber leaves, so a
                                    // later subscribe for the symbol sends a new init.
                                    m_real_time_map[rt.symbol].Remove(rt);
                                    List<RealTimeRequest> a;
                                    m_real_time_map.TryRemove(rt.symbol, out a);
                                }
                                else
                                {
                                    try
                                    {
                                        // With more than one subscriber, the request is only taken
                                        // off the list and the socket subscription stays open.
                                        m_real_time_map[rt.symbol].Remove(rt);
                                    }
                                    catch (Exception e)
                                    {
                                        SiAuto.Main.LogException(e);
                                    }
                                }
                            }
                        }
                    }
                    else if (item.GetType() == typeof(HistoryRequest))
                    {
                        HistoryRequest hr = item as HistoryRequest; 

                        
                        //notify about transaction beginning
                        m_on_trans_state(hr.id, RequestMode.RM_HISTORICAL, ConnectionStatus.CS_CONNECTED);//should be ok for all transactions.
                        
                        m_on_log(string.Format("Requesting ID={0}, Symbol={1}, {2}:{3} data for {4} from {5} to {6}", hr.id,hr.symbol,hr.ResolutionSize,hr.Resolution,hr.symbol, hr.from, hr.to));

                         
                        string s;
                        HistoryData historical_returned = new HistoryData();
                        historical_returned.id = hr.id;
                        historical_returned.resoln = hr.Resolution;
                        TimeZoneInfo tz_info=null;
                        // The return value is ignored; if parsing fails, tz_info stays null and
                        // RequestHistory receives it.
                        GetTZInfo(hr.ExchangeTimeZoneInformation, ref tz_info);

                        historical_returned.list = commands.RequestHistory(hr.symbol, 
                            hr.Resolution, hr.ResolutionSize, hr.from, hr.to, tz_info, out s,  
                            IWUtils.GetIWCategory(hr.category).Contains("FOREX"));
                        // Counts as success only if the list is non-null and non-empty; a null
                        // list is replaced with an empty one, so m_on_history_data always receives
                        // a list.
                        bool bOk = false;
                        if (historical_returned.list != null)
                        {
                            if (historical_returned.list.Count > 0)
                            {
                                bOk = true;
                            }
                        }
                        else
                        {
                            historical_returned.list = new List<SBar>();
                        }
                        if (bOk)
                        {
                            // Bars together with non-empty error text are logged as a partial
                            // success.
                            if (s != "")
                                //ok partly succeded but there were few errors
                                m_on_log(string.Format("Request partly succeded, returned errors: {0}", s));

                            m_on_log(string.Format("Received {0} bars", historical_returned.list.Count));
                        }
                        else
                        {
                            m_on_log(string.Format("Request returned errors: {0}", s));
                        }
                        // On this path every HistoryRequest gets exactly one reply, carrying its
                        // id and resolution.
                        m_on_history_data(historical_returned);
                    }
                }
                }
                catch(Exception e)
                {
                    SiAuto.Main.LogException(e);
                    // If the failed item was a HistoryRequest, an empty reply carrying its id is
                    // still sent; for other item types the failure is only logged.
                    HistoryRequest failed_hr = item as HistoryRequest;
                    if (failed_hr != null && m_on_history_data != null)
                    {
                        try
                        {
                            HistoryData empty_reply = new HistoryData();
                            empty_reply.id = failed_hr.id;
                            empty_reply.resoln = failed_hr.Resolution;
                            empty_reply.list = new List<SBar>();
                            m_on_history_data(empty_reply);
                        }
                        catch (Exception e2)
                        {
                            SiAuto.Main.LogException(e2);
                        }
                    }
                }
            }
            SiAuto.Main.LogDebug("leaving input loop");
        }
        
        // message indicate HTTP socket was opened
        //typedef void (*OnHttpSocketConnected)();
        public void OnHttpSocketConnected()
        {
            // No case in the control loop handles FEED_HTTPESTABLISHED, so the loop idles in this
            // state until another callback or method changes it.
            m_FeedState = FeedState.FEED_HTTPESTABLISHED;
            m_on_log("Connection to http source is established");
        }

        //typedef void (*OnHttpSocketDisconnected)();
        public void OnHttpSocketDisconnected()
        {
            m_on_log("Connection to http source has been dropped");
        }

        //typedef void (*OnPriceSocketConnected)();
        public void OnPriceSocketConnected()
        {
            // The control loop turns this into FEED_CONNECTED on its next pass.
            m_FeedState = FeedState.FEED_SOCKETESTABLISHED;
            m_on_log("Connection to price source is established");
        }

        //typedef void (*OnPriceSocketDisconnected)();
        public void OnPriceSocketDisconnected()
        {
            // During shutdown the state is kept so that no reconnect is scheduled; otherwise the
            // loop restarts from FEED_DICONNECTED.
            if (FeedState.FEED_SHUTDOWN != m_FeedState)
            {
                // retry connection
                m_FeedState = FeedState.FEED_DICONNECTED;
            }

            m_on_log("Connection to price source has been dropped");
        }

        //message from http interface that user is authenficated
        public void OnHttpAuthenficated()
        {
            // The next control-loop pass attempts a socket connect.
            m_FeedState = FeedState.FEED_AUTHENFICATED;
        }

        // message from http interface authenfication has failed
        //typedef void (*OnHttpAuthenficationFailed)();
        public void OnHttpAuthenficationFailed(string error)
        {
            //Mark authenfication to fail
            m_FeedState = FeedState.FEED_AUTHFAILED;

            //Inform plugin
            m_on_log(error);                            
        }
        public void OnRtData(Object list)
        {
            // Called by the socket engine and by LoopInput; a null list or a missing callback is
            // silently dropped.
            if (list != null && m_on_rt_data != null )
                m_on_rt_data(list);
        }


    }
}
