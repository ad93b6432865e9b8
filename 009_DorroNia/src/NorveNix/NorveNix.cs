/*
 * Exposes a market data feed engine to a COM host. The host first registers a listener through
 * Advise, then asks for history, real-time ticks and status lines; each request becomes a
 * HistoryRequest or RealTimeRequest handed to the engine. The engine answers through the callbacks
 * given to its constructor, and history and real-time payloads are put on a blocking queue. A
 * single background thread drains that queue, packs the items into bars, ticks or status lines and
 * forwards them to the listener, using the real-time request map it shares with the engine to find
 * the subscribers of each symbol. Capability queries answer from fixed tables, and Unadvise stops
 * the engine, then the output thread, and only then releases the COM sinks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MiroNo;
using DorroNia;
using PluginCommon;
using IxteTo;
using IxteTo.ActiveObject;
using IxteTo.DataFeeds;

namespace NorveNix
{
    /// <summary>
    /// AutoDual exposes the public members both through dispatch ids and through a vtable, and the
    /// host creates the object by the GUID or ProgId given here.
    /// </summary>
    [Guid("7098750c-5f8f-4aca-ada6-6b77d27c29f2"),
     ClassInterface(ClassInterfaceType.AutoDual),
     ProgId("LannoVia.NorveNix.2")]
    public class NorveNix : ItsSupplier, ItsSupplierDOM
    {

        #region MOST IMPORTANT
        /// <summary>
        /// Written to only through do_log_text, which runs on the window-message active object, so
        /// file logging never happens on the engine or output threads.
        /// </summary>
        private Logger m_logger = new Logger("LannoVia QuickTrade");
        private const string m_Name = "LannoVia QuickTrade";
        private const string m_ShortName = "IWB";
        private const string m_Description = "Website: www.onlinebank.example\r\n" +
            "Connection guide: http://www.chartsoftware.example/trading-software/index.php/QuickTrade_Guide\r\n" +
            "Amount of supplied historical data: Minute or daily bars 1 year back.";

        private const string m_Version = "1.0.0.1";
        private const string m_Vendor = "BraraVex";
        #endregion

        /// <summary>
        /// Filled by ReadSettings in the constructor and passed on to the log initialisation.
        /// </summary>
        bool bDebug;

        /// <summary>
        /// Set by Advise and used without a null check by the output thread, SendNoData,
        /// OnTransactionStatus and the transaction methods, so Advise has to come before any
        /// request.
        /// </summary>
        ItsSupplierListener m_sink;
        /// <summary>
        /// Optional listener for connection status; OnFeedStatus checks it for null, so status
        /// reports before AdviseConnectionsStatus are dropped.
        /// </summary>
        ItsConnectionsListener m_conn_status_sink;
        MiroNo.LannoViaFeedEngine engine;
        /// <summary>
        /// Created unstarted in the constructor, started in Advise and joined in Unadvise; a Thread
        /// cannot be started twice, so Advise works only once per instance.
        /// </summary>
        Thread m_OutputThread;
        /// <summary>
        /// Read by LoopOutput once per iteration; volatile so the write from Unadvise on another
        /// thread is seen without a lock.
        /// </summary>
        volatile bool bThreadActive = true;
        volatile FeedState m_FeedState;

        #region Queue work
        /// <summary>
        /// Maps a symbol name to every real-time request on it, so one incoming price can fan out
        /// to several transaction ids. The same dictionary instance is given to the engine, and the
        /// output thread and Unadvise(int) read it.
        /// </summary>
        ConcurrentDictionary<string, List<RealTimeRequest>> m_real_time_map = new ConcurrentDictionary<string, List<RealTimeRequest>>();
        /// <summary>
        /// Carries HistoryData and lists of RealTimeData or HighLowData from the engine to
        /// LoopOutput; the only null ever put in it is the wake-up item from Unadvise.
        /// </summary>
        private BlockingQueue m_OutputQueue = new BlockingQueue(10000); //max 10K objects in queue
        #endregion

        /// <summary>
        /// Runs LogText work asynchronously on the thread that pumps its window messages, so
        /// callers never wait on logging.
        /// </summary>
        readonly IxteTo.ActiveObject.ActiveObject m_call_backs;

        /// <summary>
        /// Reads settings, starts logging, prepares the output thread and builds the engine;
        /// nothing runs until Advise starts the thread and the engine.
        /// </summary>
        public NorveNix()
        {
            // Created before the engine so LogText, reached through OnFeedLogMessage, already has
            // a target when the engine is built.
            m_call_backs = new ActiveObjectOnWindowMessages(true);
            string ServerName, Path;
            // ServerName labels the log session and the startup message; Path is read but not
            // passed on from here.
            MiroNo.IWUtils.ReadSettings(out bDebug, out ServerName, out Path);

            PluginCommon.SiLogHelper.TryInitializeLog(@"LannoViaData", ServerName, bDebug);

            SiAuto.Main.LogMessage("Starting at with debug options {0}, {1}", bDebug, ServerName);

            m_OutputThread = new Thread(LoopOutput);
            // Background, so the thread alone does not keep the process alive. The engine built
            // next gets the five callbacks by position and the shared real-time map, so their
            // order must match its constructor.
            m_OutputThread.IsBackground = true;

            //create engine
            this.engine = new LannoViaFeedEngine(
                OnFeedLogMessage,
                OnFeedStatus,
                OnRtData,
                OnHistoryData,
                SendNoData,
                OnTransactionStatus,
                m_real_time_map
                );

        }

        /// <summary>
        /// Stamps the report with the current UTC time turned into a Julian date and time of day,
        /// then passes id, mode and status to the listener as integers.
        /// </summary>
        private void OnTransactionStatus(int id, RequestMode Mode, ConnectionStatus status)
        {
            int JD, Time;
            IxteTo.Utils.DateTime2JulianDate(DateTime.UtcNow, out JD, out Time);
            this.m_sink.Status(id, (int)Mode, JD, Time, (int)status);
        }

        /// <summary>
        /// Sends each engine message to both logs: the file logger through the asynchronous LogText
        /// and the debug log directly.
        /// </summary>
        public void OnFeedLogMessage(string message)
        {
            LogText(message);
            SiAuto.Main.LogDebug(message);
        }

        /// <summary>
        /// Always reports connection index 0, the only one since ConnectionsNumber is 1; the
        /// timestamp is the current UTC time, not a time from the engine.
        /// </summary>
        public void OnFeedStatus(ConnectionStatus status)
        {
            int JD, Time;
            IxteTo.Utils.DateTime2JulianDate(DateTime.UtcNow, out JD, out Time);
            if (null != this.m_conn_status_sink)
            {
                this.m_conn_status_sink.Status(JD, Time, 0, (int)status);
            }
        }

        /// <summary>
        /// Ends a transaction that has no data: a null payload, then Update, then Complete, so the
        /// host stops waiting for that id.
        /// </summary>
        private void SendNoData(int id)
        {
            this.m_sink.DataChanged(id, null);
            this.m_sink.Update(id);
            this.m_sink.Complete(id);
        }

        /// <summary>
        /// FinalReleaseComObject drops every reference the runtime wrapper holds, so neither sink
        /// may be called after this. IsComObject skips listeners that are plain managed objects,
        /// which have no wrapper to release.
        /// </summary>
        public void ReleaseCom()
        {
            if (!object.ReferenceEquals(null, this.m_sink) && Marshal.IsComObject(this.m_sink))
            {
                Marshal.FinalReleaseComObject(this.m_sink);
            }
            if (!object.ReferenceEquals(null, this.m_conn_status_sink) && Marshal.IsComObject(this.m_conn_status_sink))
            {
                Marshal.FinalReleaseComObject(this.m_conn_status_sink);
            }
        }



        /// <summary>
        /// The object is expected to be a List of RealTimeData or of HighLowData; LoopOutput
        /// matches the exact type and ignores anything else without a message.
        /// </summary>
        public void OnRtData(object list)
        {
            if (list != null)
            {
                m_OutputQueue.Enqueue(list);
            }
        }

        /// <summary>
        /// Only queues the result; packing and delivery happen later on the output thread, so this
        /// returns at once to the engine.
        /// </summary>
        public void OnHistoryData(HistoryData data)
        {
            if (data != null)
            {
                m_OutputQueue.Enqueue(data);
            }
        }


        /// <summary>
        /// Runs on m_OutputThread and is the only place that sends bars, ticks and status lines to
        /// the listener, so for a given id they arrive in queue order. The parser is made once and
        /// reused for every item.
        /// </summary>
        private void LoopOutput()
        {
            object data = null;

            IWParser parser = new IWParser();
            // The flag is checked only between items; after Unadvise clears it, the null item it
            // enqueues lets the blocked Dequeue return so this test runs again and the loop ends.
            while (this.bThreadActive)
            {
                try
                {

                    // Cleared before Dequeue so that if Dequeue throws, the previous item is not
                    // processed a second time.
                    data = null;
                    data = m_OutputQueue.Dequeue();
                }
                catch (Exception)
                {
                }
                if (data != null)
                {
                    try
                    {
                        #region history data
                        // Exact type comparison, so a subclass of HistoryData would fall through
                        // to the real-time checks and be dropped.
                        if (data.GetType() == typeof(HistoryData))
                        {
                            HistoryData h_data = data as HistoryData;
                            if (h_data != null)
                            {
                                // An empty result is only logged, but Complete below still runs,
                                // so every history request is finished even with zero bars.
                                if (h_data.list.Count > 0)
                                {
                                    LogText(string.Format("Sending {0} bars from {1} to {2}",
                                                           h_data.list.Count,
                                                           IxteTo.Utils.JulianDate2DateTime(h_data.list[0].Date, h_data.list[0].Time),
                                                           IxteTo.Utils.JulianDate2DateTime(h_data.list[h_data.list.Count - 1].Date, h_data.list[h_data.list.Count - 1].Time)));

                                    SiAuto.Main.LogDebug(string.Format("Sending {0} bars from {1} to {2}",
                                                           h_data.list.Count,
                                                           IxteTo.Utils.JulianDate2DateTime(h_data.list[0].Date, h_data.list[0].Time),
                                                           IxteTo.Utils.JulianDate2DateTime(h_data.list[h_data.list.Count - 1].Date, h_data.list[h_data.list.Count - 1].Time)));

                                    // Tick, minute and daily bars are packed as they are; week,
                                    // month and quarter bars go through BarToBarEx first and are
                                    // packed as SBarEx.
                                    if (h_data.resoln == Resolution.Tick ||
                                        h_data.resoln == Resolution.Minute ||
                                         h_data.resoln == Resolution.Day)
                                    {
                                        this.m_sink.DataChanged(h_data.id, BarsPack.Bars2Bytes(h_data.list.ToArray()));
                                    }
                                    else
                                    {
                                        List<SBarEx> l_ex = h_data.list.Select(x => parser.BarToBarEx(x)).ToList();
                                        this.m_sink.DataChanged(h_data.id, BarsPack.Bars2Bytes(l_ex.ToArray()));
                                    }

                                }
                                else
                                {
                                    LogText("Sending 0 bars");
                                    SiAuto.Main.LogDebug("Sending 0 bars");
                                }
                                // Sent after the single DataChanged call, so the whole history
                                // goes to the host in one block before the transaction closes.
                                m_sink.Complete(h_data.id);
                            }
                        }

                        #endregion
                        #region realtime data
                        else
                        {
                            // A list of RealTimeData is handled item by item; an item whose symbol
                            // has no entry in the map is dropped.
                            if (data.GetType() == typeof(List<PluginCommon.RealTimeData>))
                            {
                                List<PluginCommon.RealTimeData> rt_data = data as List<PluginCommon.RealTimeData>;

                                foreach (RealTimeData rt in rt_data)
                                {
                                    // A zero price is skipped completely, for tick subscribers and
                                    // status-line subscribers alike.
                                    if (rt.price != 0)
                                    {
                                        STick t = new STick();
                                        t.Price = (double)rt.price;
                                        t.Volume = (float)rt.size;
                                        // The item's own time, not the arrival time, becomes the
                                        // tick's Julian date and time.
                                        IxteTo.Utils.DateTime2JulianDate(rt.time, out t.Date, out t.Time);
                                        t.Status = 11;
                                        List<RealTimeRequest> req_add;

                                        if (m_real_time_map.TryGetValue(rt.symbol, out req_add))
                                        {
                                            List<RealTimeRequest> l = req_add.Where(req => req.field == rt.field).ToList();

                                            if (l != null)
                                            {
                                                try
                                                {

                                                    // Each request on the symbol is visited: status-line
                                                    // requests get the item's price in the matching
                                                    // field, the others get a tick only when the item is
                                                    // a Last price.
                                                    foreach (RealTimeRequest req in req_add)
                                                    {
                                                        if (req.bStatusLine)
                                                        {
                                                            SStatusLine str = new SStatusLine();
                                                            str.Date = t.Date;
                                                            str.Time = t.Time;
                                                            // The mask is built by adding flags, so each flag
                                                            // must be a separate bit and be added once. Example:
                                                            // a Bid item gives 1 + StatusFieldDate +
                                                            // StatusFieldBid, with only str.Bid and the date
                                                            // filled in; a field other than Last, Ask or Bid
                                                            // adds no price flag.
                                                            int mask = 0;

                                                            mask += 1;
                                                            mask += (int)StatusLineFields.StatusFieldDate;
                                                            switch (rt.field)
                                                            {
                                                                case Field.Last:
                                                                    str.Last = t.Price;
                                                                    mask += (int)StatusLineFields.StatusFieldLast;
                                                                    break;
                                                                case Field.Ask:
                                                                    str.Ask = t.Price;
                                                                    mask += (int)StatusLineFields.StatusFieldAsk;
                                                                    break;
                                                                case Field.Bid:
                                                                    str.Bid = t.Price;
                                                                    mask += (int)StatusLineFields.StatusFieldBid;
                                                                    break;

                                                            }
                                                            // Each status-line request on the symbol gets its
                                                            // own call with the same packed line and mask.
                                                            m_sink.StatusLine(req.id, BarsPack.StatusLine2Bytes(str), mask);
                                                        }
                                                        else
                                                        {
                                                            // Ask and Bid items never reach tick subscribers;
                                                            // only Last makes a one-tick DataChanged followed by
                                                            // Update.
                                                            if (rt.field == Field.Last)
                                                            {
                                                                m_sink.DataChanged(req.id, BarsPack.Bars2Bytes(new STick[] { t }));
                                                                m_sink.Update(req.id);
                                                                // Closes the transaction on the first tick sent at
                                                                // or after its end time; for example, with req.to at
                                                                // 10:00 UTC a tick handled at 10:00:05 is sent and
                                                                // then followed by Complete.
                                                                if (DateTime.UtcNow >= req.to) m_sink.Complete(req.id);
                                                            }

                                                        }
                                                    }
                                                }
                                                catch (Exception) { }
                                            }

                                        }
                                    }
                                }

                            }
                            else
                            {

                                // High/low items go only to status-line subscribers and carry no
                                // price of their own for the date.
                                if (data.GetType() == typeof(List<PluginCommon.HighLowData>))
                                {

                                    List<PluginCommon.HighLowData> hl_data = data as List<PluginCommon.HighLowData>;

                                    int JD, Time;
                                    // One timestamp from the current UTC time is used for every
                                    // item in the list.
                                    IxteTo.Utils.DateTime2JulianDate(DateTime.UtcNow, out JD, out Time);

                                    foreach (HighLowData req_add in hl_data)
                                    {
                                        List<RealTimeRequest> reqs;
                                        if (m_real_time_map.TryGetValue(req_add.symbol, out reqs))
                                        {
                                            List<RealTimeRequest> l = reqs.Where(req => req.bStatusLine == true).ToList();

                                            if (l != null)
                                            {
                                                foreach (RealTimeRequest req in l)
                                                {
                                                    SStatusLine str = new SStatusLine();
                                                    str.Date = JD;
                                                    str.Time = Time;
                                                    int mask = 0;
                                                    mask += 1;
                                                    mask += (int)StatusLineFields.StatusFieldDate;
                                                    // Zero counts as missing: its flag stays out of the
                                                    // mask and the field is not set. Example: open 0,
                                                    // high 101.5, low 100 and volume 0 give a mask of 1
                                                    // + StatusFieldDate + StatusFieldHigh +
                                                    // StatusFieldLow.
                                                    if (req_add.open != 0)
                                                    {
                                                        mask += (int)StatusLineFields.StatusFieldOpen;
                                                        str.Open = (double)req_add.open;
                                                    }
                                                    if (req_add.high != 0)
                                                    {
                                                        mask += (int)StatusLineFields.StatusFieldHigh;
                                                        str.High = (double)req_add.high;
                                                    }
                                                    if (req_add.low != 0)
                                                    {
                                                        mask += (int)StatusLineFields.StatusFieldLow;
                                                        str.Low = (double)req_add.low;
                                                    }

                                                    if (req_add.total_volume != 0)
                                                    {
                                                        mask += (int)StatusLineFields.StatusFieldTotalVolume;
                                                        str.TotalVolume = (float)req_add.total_volume;
                                                    }
                                                    m_sink.StatusLine(req.id, BarsPack.StatusLine2Bytes(str), mask);
                                                }
                                            }

                                        }

                                    }
                                }

                            }
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // An error in one item is logged and the loop goes on with the next item,
                        // so one bad payload does not stop delivery.
                        SiAuto.Main.LogException("Thread output exception", ex);
                    }


                }


            }
            SiAuto.Main.LogDebug("Leaving output loop");
        }


        /// <summary>
        /// Looks through every symbol's list for a request with this id, takes the first match,
        /// clears bAdvise and sends it to the engine again; AdviseTransaction sets the same flag to
        /// true when it subscribes. The request is not removed from the map here. An unknown id
        /// does nothing, and any exception is swallowed.
        /// </summary>
        void Unadvise(int Id)
        {

            try
            {
                List<RealTimeRequest> req_search = m_real_time_map
                    .SelectMany(reqs => reqs.Value.Where(req => req.id == Id).ToList())
                    .ToList();

                if (req_search != null && req_search.Count > 0)
                {
                    RealTimeRequest req_u = req_search.FirstOrDefault();

                    if (req_u != null)
                    {

                        req_u.bAdvise = false;
                        this.engine.Request(req_u);
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        #region ItsSupplier Members

        /// <summary>
        /// Update and Complete are sent even when no request with this id was found, so the host
        /// always sees the transaction end.
        /// </summary>
        public void UnadviseTransaction(int Id)
        {
            Unadvise(Id);
            m_sink.Update(Id);
            m_sink.Complete(Id);
        }

        #endregion

        #region ItsSupplierSettings Members

        /// <summary>
        /// Opens the settings dialog modally with empty defaults; the Datafeed argument is not
        /// used.
        /// </summary>
        public void ShowProperties(int Datafeed)
        {
            var properties = new AlvoLin.Settings("", null, 1, new List<string>(), DateTime.UtcNow);
            properties.ShowDialog();
        }

        #endregion

        #region ItsSupplierConfirm Members

        /// <summary>
        /// The previous sink is released before the new one is stored, so at most one
        /// connection-status listener is held.
        /// </summary>
        public void AdviseConnectionsStatus(int Datafeed, object pSink)
        {
            IxteTo.Utils.ReleaseComRef<ItsConnectionsListener>(ref m_conn_status_sink);
            m_conn_status_sink = (ItsConnectionsListener)pSink;
        }

        /// <summary>
        /// Drops whatever sink is held, whatever pSink is passed.
        /// </summary>
        public void UnadviseConnectionsStatus(int Datafeed, object pSink)
        {
            IxteTo.Utils.ReleaseComRef<ItsConnectionsListener>(ref m_conn_status_sink);
            m_conn_status_sink = null;
        }

        #endregion

        #region ItsSupplierConfirm2 Members

        /// <summary>
        /// Sets pVal to 1 if the mode, resolution and size can be served, else 0. In real-time mode
        /// only Tick with size 1 passes. Otherwise Minute accepts sizes 1, 3, 4, 5, 15 and 30 (size
        /// 2 gives 0), and Day through Quarter only size 1; Tick outside real-time mode and any
        /// other resolution give 0.
        /// </summary>
        public void IsProvide(int _Mode, int Symbol, int _Category, int ResolutionSize, int _Resolution, int _Field, out int pVal)
        {
            pVal = 0;

            // Only one resolution can be requested in RT mode
            // Avoid also giving a warning msg
            if (IxteTo.Utils.IsRTMode(_Mode) && (int)Resolution.Tick != _Resolution) return;
            switch ((Resolution)_Resolution)
            {
                case Resolution.Tick:
                    if (IxteTo.Utils.IsRTMode(_Mode) && 1 == ResolutionSize) pVal = 1;
                    else pVal = 0;
                    break;
                case Resolution.Minute:
                    #region historical resolution
                    switch (ResolutionSize)
                    {
                        case 1:
                        case 3:
                        case 4:
                        case 5:
                        case 15:
                        case 30:
                            pVal = 1;
                            break;
                    }

                    #endregion
                    break;
                case Resolution.Day:
                case Resolution.Week:
                case Resolution.Month:
                case Resolution.Quarter:
                    pVal = (1 == ResolutionSize ? 1 : 0);
                    break;
            }
        }

        #endregion

        #region ItsSupplierAdvise Members

        /// <summary>
        /// Stores the listener before starting the output thread and the engine, so the first
        /// callbacks already have a target.
        /// </summary>
        public void Advise(object pSink)
        {
            IxteTo.Utils.ReleaseComRef<ItsSupplierListener>(ref m_sink);
            m_sink = (ItsSupplierListener)pSink;
            this.m_OutputThread.Start();
            engine.Start();
        }

        /// <summary>
        /// Order matters: the engine stops producing first, then the flag is cleared and a null
        /// item wakes the blocked Dequeue so Join can return. The sinks are released last, once
        /// no thread calls them.
        /// </summary>
        public void Unadvise()
        {
            engine.Shutdown();
            this.bThreadActive = false;
            // Null is the wake-up item; LoopOutput skips it and then sees the cleared flag.
            m_OutputQueue.Enqueue(null);
            m_OutputThread.Join();

            IxteTo.Utils.ReleaseComRef<ItsSupplierListener>(ref m_sink);

            SiAuto.Main.LogDebug("Trying to release refs");

            // Also final-releases the connection-status sink if one is still held.
            this.ReleaseCom();
        }

        #endregion

        #region Debug Members

        /// <summary>
        /// Queues the write on the active object and returns at once; s is captured by the lambda,
        /// so the text is fixed at the time of the call.
        /// </summary>
        protected void LogText(string s)
        {
            m_call_backs.DoAsync(() => do_log_text(s));

        }

        private void do_log_text(string s)
        {
            if (m_logger != null)
                m_logger.LogText(string.Format("{0}", s));
        }
        #endregion

        #region ItsSupplierAdviseTransaction Members

        /// <summary>
        /// Turns the Julian start and finish into DateTime values and lets IsHistoryRequest choose
        /// between a history and a real-time request. History results come back through
        /// OnHistoryData and the output queue; real-time prices come through OnRtData.
        /// </summary>
        public void AdviseTransaction(int Id, int Datafeed, int Symbol,
                                  string SymbolName, string _Description,
                                  int _Category, int ResolutionSize,
                                  int _Resolution, int _Field, int Exchange,
                                   string ExchangeName, int StartDate, int StartTime,
                                   int FinishDate, int FinishTime,
                                   string Sessions, string SessionsTimeZoneInformation,
                                   string ExchangeTimeZoneInformation)
        {
            #region basic history and RealTime request

            DateTime StartDateTime = IxteTo.Utils.JulianDate2DateTime(StartDate, StartTime);
            DateTime FinishDateTime = IxteTo.Utils.JulianDate2DateTime(FinishDate, FinishTime);

            if (IxteTo.Utils.IsHistoryRequest(StartDateTime, FinishDateTime))
            {
                LogText(string.Format("Process history transaction [{0}, {1}, {2}, {3}, {4}, {5}]", Id, SymbolName, StartDateTime, FinishDateTime, (Resolution)_Resolution, ResolutionSize));
                SiAuto.Main.LogDebug(string.Format("Process history transaction [{0}, {1}, {2}, {3}, {4}, {5}]", Id, SymbolName, StartDateTime, FinishDateTime, (Resolution)_Resolution, ResolutionSize));
                // Tick history is not served: the transaction is completed at once with no data,
                // in line with IsProvide returning 0 for Tick outside real-time mode.
                if (_Resolution == (int)Resolution.Tick)
                {
                    this.m_sink.Complete(Id);
                    return;
                }

                HistoryRequest req = new HistoryRequest(Id, SymbolName, (SymbolCategory)_Category, ExchangeName, StartDateTime, FinishDateTime, (Resolution)_Resolution, ResolutionSize, Sessions, SessionsTimeZoneInformation, ExchangeTimeZoneInformation, (Field)_Field);
                engine.Request(req);
            }
            else
            {
                SiAuto.Main.LogDebug(string.Format("Process real time transaction [{0}, {1}]", StartDateTime, FinishDateTime));
                RealTimeRequest req = new RealTimeRequest(Id, SymbolName, (SymbolCategory)_Category, ExchangeName, (Field)_Field, StartDateTime, FinishDateTime);
                // Update goes to the host before the engine is asked, and bAdvise marks the
                // request as a subscription, the flag Unadvise(int) later clears.
                this.m_sink.Update(req.id);
                req.bAdvise = true;
                engine.Request(req);
            }


            #endregion

        }

        #endregion

        #region ItsSupplierConfirm3 Members

        /// <summary>
        /// Answer is a boxed uint array of resolution codes: only Tick in real-time mode, otherwise
        /// Tick, Minute, Day, Week, Month and Quarter.
        /// </summary>
        public void GetResolutions(int _Mode, int Datafeed, int Symbol,
                                   string SymbolName, string _Description,
                                   int _Category, int Exchange, string ExchangeName,
                                    out object Answer)
        {
            if (IxteTo.Utils.IsRTMode(_Mode))
                Answer = new[] { (uint)IxteTo.DataFeeds.Resolution.Tick };
            else
                Answer = new[] {
                    (uint)IxteTo.DataFeeds.Resolution.Tick,
                    (uint)IxteTo.DataFeeds.Resolution.Minute,
                    (uint)IxteTo.DataFeeds.Resolution.Day,
                    (uint)IxteTo.DataFeeds.Resolution.Week,
                    (uint)IxteTo.DataFeeds.Resolution.Month,
                    (uint)IxteTo.DataFeeds.Resolution.Quarter };
        }

        /// <summary>
        /// Real-time mode returns a boxed int 1 rather than an array. Tick and any resolution not
        /// listed leave Answer null.
        /// </summary>
        public void GetResolutionSizes(int Mode, int Datafeed, int Symbol,
                                       string SymbolName, string _Description,
                                       int Category, int Resoln, int Exchange,
                                       string ExchangeName, out object Answer)
        {
            Answer = null;

            if (IxteTo.Utils.IsRTMode(Mode))
            {
                Answer = (int)1;
                return;
            }

            switch ((IxteTo.DataFeeds.Resolution)Resoln)
            {

                case IxteTo.DataFeeds.Resolution.Minute:
                    // The Minute sizes offered in this list; IsProvide also accepts a size of 4.
                    Answer = new uint[] { 1, 3, 5, 15, 30 };
                    break;
                case IxteTo.DataFeeds.Resolution.Day:
                    Answer = new uint[] { 1 };

                    break;
                case IxteTo.DataFeeds.Resolution.Week:
                    Answer = new uint[] { 1 };

                    break;
                case IxteTo.DataFeeds.Resolution.Month:
                    Answer = new uint[] { 1 };
                    break;

                case IxteTo.DataFeeds.Resolution.Quarter:
                    Answer = new uint[] { 1 };
                    break;
            }
        }

        /// <summary>
        /// Answer stays an empty array outside real-time mode; in real-time mode it lists Ask, Bid
        /// and Last, the three fields the output loop can map into a status line.
        /// </summary>
        public void GetFields(int _Mode, int Datafeed, int Symbol,
                              string SymbolName, string _Description,
                              int _Category, int ResolutionSize, int _Resolution,
                              int Exchange, string ExchangeName, out object Answer)
        {
            Answer = new uint[] { };
            if (IxteTo.Utils.IsRTMode(_Mode))
            {
                Answer = new[] { (uint)IxteTo.DataFeeds.Field.Ask, 
                              (uint)IxteTo.DataFeeds.Field.Bid, 
                              (uint)IxteTo.DataFeeds.Field.Last};
            }
        }

        #endregion

        #region ItsSupplierStatusLine Members

        public void AdviseStatusLine(int Id, int Datafeed, int Symbol,
                                     string SymbolName, string _Description,
                                     int _Category, int ResolutionSize, int _Resolution,
                                     int _Field, int Exchange, string ExchangeName,
                                      string _Sessions, string SessionsTimeZoneInformation)
        {
            // Start and end are both the current UTC time, and bStatusLine sends every later
            // update for this id down the StatusLine path in LoopOutput rather than as ticks.
            RealTimeRequest req = new RealTimeRequest(Id, SymbolName, (IxteTo.DataFeeds.SymbolCategory)_Category, ExchangeName, (Field)_Field, DateTime.UtcNow, DateTime.UtcNow);
            req.bStatusLine = true;
            engine.Request(req);

        }

        /// <summary>
        /// Same cancel sequence as UnadviseTransaction: engine request by id, then Update and
        /// Complete whether or not the id was found.
        /// </summary>
        public void UnadviseStatusLine(int Id)
        {
            Unadvise(Id);
            m_sink.Update(Id);
            m_sink.Complete(Id);
        }

        #endregion


        #region ItsSupplierAddingSymbol Members


        public void IsProvideAddingSymbols(out int pVal)
        {
            pVal = 1;
        }

        /// <summary>
        /// Shows the add-symbol dialog modally with the engine's symbol cache. The cast is outside
        /// the try, so a Portfolio of the wrong type throws to the caller instead of showing a
        /// message box; once the cast succeeds, the finally block releases the COM reference even
        /// if the dialog fails.
        /// </summary>
        public void DoAddingSymbols(int Datafeed, object Portfolio)
        {
            IqmAddingSymbol pif = (IqmAddingSymbol)Portfolio;
            try
            {
                AddSymbol addSymbolDlg = new AddSymbol(pif, Datafeed, engine.symbol_cache);
                addSymbolDlg.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Utils.ReleaseComRef<IqmAddingSymbol>(ref pif);

            }
        }

        #endregion

        /// <summary>
        /// Returns 1 for yes; CanReadFromStorage below answers the same way.
        /// </summary>
        public int CanSaveToStorage()
        {
            return 1;
        }

        public int CanReadFromStorage()
        {
            return 1;
        }

        #region Properties
        public string Name
        {
            get { return m_Name; }
        }

        public string ShortName
        {
            get { return m_ShortName; }
        }

        public string Description
        {
            get { return m_Description; }
        }

        public string Version
        {
            get { return m_Version; }
        }

        public string Vendor
        {
            get { return m_Vendor; }
        }

        /// <summary>
        /// Fixed at one connection, which is why OnFeedStatus always reports index 0.
        /// </summary>
        public int ConnectionsNumber
        {
            get { return 1; }
        }

        /// <summary>
        /// Adds 1 and each status-line flag value, so the result is correct only while every flag
        /// is a separate bit added once.
        /// </summary>
        public int ProvideStatusLine
        {
            get
            {
                var res = 0;

                res += 1;
                res += (int)StatusLineFields.StatusFieldDate;
                res += (int)StatusLineFields.StatusFieldLast;
                res += (int)StatusLineFields.StatusFieldAsk;
                res += (int)StatusLineFields.StatusFieldBid;
                res += (int)StatusLineFields.StatusFieldOpen;
                res += (int)StatusLineFields.StatusFieldHigh;
                res += (int)StatusLineFields.StatusFieldLow;
                res += (int)StatusLineFields.StatusFieldClose;
                res += (int)StatusLineFields.StatusFieldTotalVolume;
                res += (int)StatusLineFields.StatusFieldInstrTradingStatus;
                res += (int)StatusLineFields.StatusFieldInactive;
                return res;
            }
        }

        public int IsAscDataFeed
        {
            get { return 0; }
        }

        /// <summary>
        /// The index is appended to a fixed prefix, so index 0 gives the prefix followed by 0.
        /// </summary>
        public string get_ConnectionName(int Index)
        {
            return "LannoVia Connection " + Index;
        }
        #endregion

        #region ItsSupplierDOM Members

        /// <summary>
        /// Polls every 50 ms and pumps Windows messages so the UI stays responsive; it returns when
        /// the engine reports online, or after 10 seconds offline.
        /// </summary>
        void DoWaitOnlineBlocking()
        {
            // The deadline is fixed once before the loop, so the wait ends within about 10 seconds
            // plus one 50 ms sleep even if the state never changes.
            DateTime until = DateTime.UtcNow.AddSeconds(10);
            while (engine.m_FeedState != FeedState.CONNECTION_ONLINE && DateTime.UtcNow < until)
            {
                Thread.Sleep(50);
                // DoEvents lets other queued window messages, including other COM calls, run while
                // this method is still waiting.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Blocks the calling thread, while pumping messages, for up to 10 seconds until the engine
        /// reports online.
        /// </summary>
        public void SubscribeDOM(object pSink, SDOMRequest request)
        {

            DoWaitOnlineBlocking();
        }

        /// <summary>
        /// Cancels through the same id lookup as the other unadvise paths, but sends no Update or
        /// Complete to the host.
        /// </summary>
        public void UnsubscribeDOM(int TransactionId)
        {
            this.Unadvise(TransactionId);
        }

        #endregion
    }
}
