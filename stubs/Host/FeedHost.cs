// Part of the stand-in for the trading platform (the host; see Program.cs): its side of a data-feed
// supplier.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DorroNia;
using IxteTo.DataFeeds;

namespace Host
{
    /// <summary>
    /// The host's side of a data feed supplier: the listeners it advises, which print what they
    /// receive (bars, ticks and status lines decoded from their bytes), the symbol list the feed
    /// adds to, and the commands that make the host's requests.
    /// </summary>
    public class FeedHost : Session, IqmAddingSymbol
    {
        readonly ItsSupplier m_feed;
        readonly object m_listener, m_connections_listener;
        /// <summary>What each transaction asked for, to read its data by.</summary>
        readonly Dictionary<int, Resolution> m_requests = new Dictionary<int, Resolution>();

        public FeedHost(ItsSupplier feed, TextWriter output) : base(output)
        {
            m_feed = feed;
            m_listener = Sinks.Implement("DorroNia.ItsSupplierListener", this);
            m_connections_listener = Sinks.Implement("DorroNia.ItsConnectionsListener", this);
            m_feed.AdviseConnectionsStatus(0, m_connections_listener);
            m_feed.Advise(m_listener);
        }

        public override void Close()
        {
            m_feed.UnadviseConnectionsStatus(0, m_connections_listener);
            m_feed.Unadvise();
        }

        void Advise(int id, string symbol, string[] a, Resolution resolution, int size, DateTime from, DateTime to)
        {
            int jd_from, t_from, jd_to, t_to;
            IxteTo.Utils.DateTime2JulianDate(from, out jd_from, out t_from);
            IxteTo.Utils.DateTime2JulianDate(to, out jd_to, out t_to);
            lock (m_requests) m_requests[id] = resolution;
            m_feed.AdviseTransaction(id, 0, 0, symbol, "", int.Parse(Option(a, "category", "0")), size, (int)resolution, (int)Field.Last, 0,
                Option(a, "exchange", ""), jd_from, t_from, jd_to, t_to, "", "", "");
        }

        protected override bool Run(string command, string[] a)
        {
            object answer;
            int value;
            switch (command)
            {
                case "history":
                    // history ID SYMBOL tick|minute|day|week|month|quarter SIZE FROM TO [category=N] [exchange=X]
                    Advise(int.Parse(a[0]), a[1], a, (Resolution)Enum.Parse(typeof(Resolution), a[2], true), int.Parse(a[3]), Time(a[4]), Time(a[5]));
                    break;
                case "realtime":
                    Advise(int.Parse(a[0]), a[1], a, Resolution.Tick, 1, DateTime.UtcNow, DateTime.UtcNow.AddDays(1));
                    break;
                case "statusline":
                    lock (m_requests) m_requests[int.Parse(a[0])] = Resolution.Tick;
                    m_feed.AdviseStatusLine(int.Parse(a[0]), 0, 0, a[1], "", int.Parse(Option(a, "category", "0")), 1, (int)Resolution.Tick, (int)Field.Last, 0, Option(a, "exchange", ""), "", "");
                    break;
                case "unadvise":
                    m_feed.UnadviseTransaction(int.Parse(a[0]));
                    break;
                case "unstatusline":
                    m_feed.UnadviseStatusLine(int.Parse(a[0]));
                    break;
                case "dom":
                    var request = Activator.CreateInstance(Sinks.Find("DorroNia.SDOMRequest"));
                    request.GetType().GetField("TransactionId").SetValue(request, int.Parse(a[0]));
                    request.GetType().GetField("SymbolName").SetValue(request, a[1]);
                    m_feed.GetType().GetMethod("SubscribeDOM").Invoke(m_feed, new[] { m_listener, request });
                    Print("SubscribeDOM returned");
                    break;
                case "undom":
                    m_feed.GetType().GetMethod("UnsubscribeDOM").Invoke(m_feed, new object[] { int.Parse(a[0]) });
                    break;
                case "provide":
                    // provide MODE RESOLUTION SIZE (mode 0 history, 1 real time)
                    m_feed.IsProvide(int.Parse(a[0]), 0, 0, int.Parse(a[2]), (int)Enum.Parse(typeof(Resolution), a[1], true), (int)Field.Last, out value);
                    Print("IsProvide -> " + value);
                    break;
                case "resolutions":
                    m_feed.GetResolutions(int.Parse(a[0]), 0, 0, "", "", 0, 0, "", out answer);
                    Print("GetResolutions -> " + Show(answer));
                    break;
                case "sizes":
                    m_feed.GetResolutionSizes(int.Parse(a[0]), 0, 0, "", "", 0, (int)Enum.Parse(typeof(Resolution), a[1], true), 0, "", out answer);
                    Print("GetResolutionSizes -> " + Show(answer));
                    break;
                case "fields":
                    m_feed.GetFields(int.Parse(a[0]), 0, 0, "", "", 0, 1, (int)Resolution.Tick, 0, "", out answer);
                    Print("GetFields -> " + Show(answer));
                    break;
                case "props":
                    m_feed.ShowProperties(0);
                    break;
                case "addsymbols":
                    m_feed.IsProvideAddingSymbols(out value);
                    Print("IsProvideAddingSymbols -> " + value);
                    m_feed.DoAddingSymbols(0, this);
                    break;
                case "info":
                    Print(string.Format("{0} ({1}) {2} by {3}, {4}; status line {5}", m_feed.Name, m_feed.ShortName, m_feed.Version, m_feed.Vendor, m_feed.get_ConnectionName(0), m_feed.ProvideStatusLine));
                    break;
                default:
                    return false;
            }
            return true;
        }

        static T[] Records<T>(object data) where T : struct
        {
            var bytes = data as byte[] ?? new byte[0];
            int size = Marshal.SizeOf(typeof(T));
            var result = new T[bytes.Length / size];
            var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                for (int i = 0; i < result.Length; i++)
                    result[i] = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject() + i * size, typeof(T));
            }
            finally
            {
                handle.Free();
            }
            return result;
        }

        static string When(int date, int time)
        {
            return IxteTo.Utils.JulianDate2DateTime(date, time).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        #region the listeners' calls, and IqmAddingSymbol
        public void DataChanged(int Id, object Data)
        {
            Resolution resolution;
            lock (m_requests)
                if (!m_requests.TryGetValue(Id, out resolution)) resolution = Resolution.Minute;
            IEnumerable<string> records;
            var bytes = Data as byte[] ?? new byte[0];
            if (resolution == Resolution.Tick && bytes.Length % Marshal.SizeOf(typeof(STick)) == 0 && bytes.Length < Marshal.SizeOf(typeof(SBar)))
                records = Records<STick>(Data).Select(t => string.Format(CultureInfo.InvariantCulture, "tick {0} {1} x {2}", When(t.Date, t.Time), t.Price, t.Volume));
            else if (resolution <= Resolution.Day)
                records = Records<SBar>(Data).Select(b => string.Format(CultureInfo.InvariantCulture, "bar {0} O={1} H={2} L={3} C={4} V={5}", When(b.Date, b.Time), b.Open, b.High, b.Low, b.Close, b.TotalVolume));
            else
                records = Records<SBarEx>(Data).Select(b => string.Format(CultureInfo.InvariantCulture, "bar {0} O={1} H={2} L={3} C={4} V={5} OI={6}", When(b.Date, b.Time), b.Open, b.High, b.Low, b.Close, b.TotalVolume, b.OpenInterest));
            var list = records.ToList();
            Call("DataChanged", Id, list.Count + " records");
            foreach (var record in list)
                Print("   " + record);
        }

        public void Update(int Id) { Call("Update", Id); }

        public void Complete(int Id) { Call("Complete", Id); }

        public void Status(int Id, int Mode, int Date, int Time, int Status)
        {
            Call("Status", Id, (RequestMode)Mode, When(Date, Time), (ConnectionStatus)Status);
        }

        public void StatusLine(int Id, object Data, int Mask)
        {
            var line = Records<SStatusLine>(Data).FirstOrDefault();
            var fields = new List<string> { "time " + When(line.Date, line.Time) };
            var values = new Dictionary<StatusLineFields, object>
            {
                { StatusLineFields.StatusFieldLast, line.Last }, { StatusLineFields.StatusFieldAsk, line.Ask }, { StatusLineFields.StatusFieldBid, line.Bid },
                { StatusLineFields.StatusFieldOpen, line.Open }, { StatusLineFields.StatusFieldHigh, line.High }, { StatusLineFields.StatusFieldLow, line.Low },
                { StatusLineFields.StatusFieldTotalVolume, line.TotalVolume }
            };
            fields.AddRange(values.Where(v => (Mask & (int)v.Key) != 0).Select(v => v.Key.ToString().Substring(11).ToLower() + " " + Show(v.Value)));
            Call("StatusLine", Id, string.Join(", ", fields));
        }

        public void Status(int Date, int Time, int Index, int Status)
        {
            Call("Connection Status", When(Date, Time), Index, (ConnectionStatus)Status);
        }

        public void AddSymbol(int Datafeed, string SymbolName, string Description, int Category, string ExchangeName)
        {
            Call("AddSymbol", Datafeed, SymbolName, Description, (SymbolCategory)Category, ExchangeName);
        }
        #endregion
    }
}
