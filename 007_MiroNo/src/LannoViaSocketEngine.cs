/*
 * Talks to a price socket on the local machine through a SocketClient. Text commands go out
 * through Send, and the chunks that come back arrive on the client's receive thread in OnMessage.
 * There they are joined into whole newline-ended lines, split on ';', and turned by Parse into one
 * typed list per line for the data callback. The client's connect and disconnect reports are
 * forwarded without the socket. Connect clears the pending text, so a new connection never
 * continues a partial line left from the last one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IxteTo.DataFeeds;
using PluginCommon;

namespace MiroNo
{
    /// <summary>
    /// The terminal's price socket on this machine. Commands go out as text ("init ?SYM?",
    /// "init P All", "init O"...); what comes back is read a line at a time, fields separated by
    /// ';', and handed on as a list of one line's data:
    /// <list type="bullet">
    /// <item>Q;symbol;bid;ask;last;last size - prices (RealTimeData for bid, ask and trade)</item>
    /// <item>HL;symbol;open;high;low;total volume - the day's range (HighLowData)</item>
    /// <item>P;account;symbol;quantity;average price;profit - a position (IWPositionItem)</item>
    /// <item>O;order id;order number;symbol;sign;quantity;price;executed quantity;executed price;status - an order (IWOrder)</item>
    /// </list>
    /// </summary>
    public class LannoViaSocketEngine
    {
        readonly int m_port;
        readonly OnSocketEventDelegate m_on_connected;
        readonly OnSocketEventDelegate m_on_disconnected;
        readonly OnLogMessageDelegate m_on_log;
        readonly OnLogMessageDelegate m_on_error;
        readonly OnRtDelegate m_on_data;
        readonly SocketClient m_client = new SocketClient();
        /// <summary>
        /// Holds the text after the last newline seen, which is a line not yet complete. It is
        /// locked because OnMessage runs on the receive thread and Connect runs on the caller's.
        /// </summary>
        readonly StringBuilder m_pending = new StringBuilder();
        readonly IWParser m_parser = new IWParser();

        public LannoViaSocketEngine(int port, OnSocketEventDelegate on_connected, OnSocketEventDelegate on_disconnected,
            OnLogMessageDelegate on_log, OnLogMessageDelegate on_error, OnRtDelegate on_data)
        {
            m_port = port;
            m_on_connected = on_connected;
            m_on_disconnected = on_disconnected;
            m_on_log = on_log;
            m_on_error = on_error;
            m_on_data = on_data;
            // The client's callbacks pass the socket; the engine's owner gets only the bare
            // notification.
            m_client.Connected = s => { if (m_on_connected != null) m_on_connected(); };
            m_client.Disconncted = s => { if (m_on_disconnected != null) m_on_disconnected(); };
            m_client.MessageRecived = OnMessage;
        }

        public bool Connect()
        {
            lock (m_pending)
                m_pending.Clear();
            return m_client.Connect("127.0.0.1", m_port);
        }

        public void Disconnect()
        {
            m_client.Disconnect();
        }

        /// <summary>
        /// The text goes out as ASCII exactly as given, with no line end added. It returns false
        /// when the client has no connected socket.
        /// </summary>
        public bool Send(string text)
        {
            if (m_on_log != null)
                m_on_log(text);
            return m_client.SendMessage(Encoding.ASCII.GetBytes(text));
        }

        /// <summary>
        /// A trace: a first chunk "Q;ES;1;2" has no '\n', so it stays pending and nothing is
        /// parsed. A second chunk "3;4;5\nHL;ES" yields the line "Q;ES;1;23;4;5" and leaves "HL;ES"
        /// pending.
        /// </summary>
        void OnMessage(System.Net.Sockets.Socket socket, byte[] data, int count)
        {
            var lines = new List<string>();
            lock (m_pending)
            {
                m_pending.Append(Encoding.ASCII.GetString(data, 0, count));
                string text = m_pending.ToString();
                int end = text.LastIndexOf('\n');
                if (end < 0)
                    return;
                // Text before the last '\n' is split into lines. An empty line between two
                // newlines gives the tag "", which Parse maps to null, so no callback is made for
                // it.
                lines.AddRange(text.Substring(0, end).Split('\n'));
                m_pending.Remove(0, end + 1);
            }
            // The callbacks run outside the lock, so a slow handler never holds m_pending against
            // Connect or the next chunk.
            foreach (var line in lines)
            {
                // Each line has its own try. A line with too few fields or a number that fails to
                // parse is reported through m_on_error, and the remaining lines are still
                // delivered.
                try
                {
                    // Trim removes a trailing '\r' and spaces before splitting.
                    var list = Parse(line.Trim().Split(';'));
                    if (list != null && m_on_data != null)
                        m_on_data(list);
                }
                catch (Exception ex)
                {
                    if (m_on_error != null)
                        m_on_error(string.Format("Bad price line \"{0}\": {1}", line, ex.Message));
                }
            }
        }

        /// <summary>
        /// Returns a one-type list for a known tag, or null for any other tag; the caller gets it
        /// as object and must test its type.
        /// </summary>
        object Parse(string[] f)
        {
            switch (f[0])
            {
                case "Q":
                    // The bid, ask and trade items share one receive time, taken from this
                    // machine's clock rather than from the line.
                    var time = DateTime.UtcNow;
                    return new List<RealTimeData>
                    {
                        new RealTimeData { symbol = f[1], field = Field.BID, price = m_parser.Parse(f[2]), time = time },
                        new RealTimeData { symbol = f[1], field = Field.ASK, price = m_parser.Parse(f[3]), time = time },
                        new RealTimeData { symbol = f[1], field = Field.REALTIME, price = m_parser.Parse(f[4]), size = m_parser.Parse(f[5]), time = time }
                    };
                case "HL":
                    return new List<HighLowData> { new HighLowData { symbol = f[1], open = m_parser.Parse(f[2]), high = m_parser.Parse(f[3]), low = m_parser.Parse(f[4]), total_volume = m_parser.Parse(f[5]) } };
                case "P":
                    return new List<IWPositionItem> { new IWPositionItem { account = f[1], symbol = f[2], quantity = m_parser.Parse(f[3]), average_price = m_parser.Parse(f[4]), intraday_pl = m_parser.Parse(f[5]) } };
                case "O":
                    return new List<IWOrder>
                    {
                        new IWOrder
                        {
                            // Order ids are parsed as long; the other numeric fields go through
                            // m_parser.
                            order_id = long.Parse(f[1]), order_number = long.Parse(f[2]), symbol = f[3], sign = f[4],
                            order_quantity = m_parser.Parse(f[5]), order_price = m_parser.Parse(f[6]),
                            executed_quantity = m_parser.Parse(f[7]), executed_price = m_parser.Parse(f[8]), status = f[9]
                        }
                    };
            }
            return null;
        }
    }
}
