// Stand-in for the broker's trading terminal, which runs on the trader's machine and is not
// available here. It keeps its own symbols, moving quotes, price history, accounts, orders and
// positions, and answers the plug-ins from that state: HTTP requests with XML or plain replies on
// one port, and a price socket on the next that streams quotes, orders and positions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;

namespace BrokerTerminal
{
    public class Terminal : IDisposable
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        class Symbol
        {
            public string Code, Exchange, Category, Description, Currency;
            public double Tick, PointValue, Bid, Ask, Last, Open, High, Low, Volume;
            /// <summary>Minute closes of the last days and daily closes of the last year, oldest first.</summary>
            public readonly SortedDictionary<DateTime, double[]> Minutes = new SortedDictionary<DateTime, double[]>();
            public readonly SortedDictionary<DateTime, double[]> Days = new SortedDictionary<DateTime, double[]>();
            public Random Walk;
        }

        class Order
        {
            public long Id, Number;
            public string Symbol, Sign, Account, Status = "WAI";
            public int Quantity;
            public double Limit, Stop, ExecPrice;
            public int ExecQuantity;
            public bool Triggered;
        }

        class Client
        {
            public Socket Socket;
            public readonly HashSet<string> Quotes = new HashSet<string>();
            public bool HighLow, Orders, Positions;
        }

        readonly object m_lock = new object();
        readonly Dictionary<string, Symbol> m_symbols = new Dictionary<string, Symbol>();
        readonly Dictionary<string, string> m_accounts = new Dictionary<string, string> { { "100200", "Main" }, { "100300", "Hedge" } };
        readonly HashSet<string> m_users = new HashSet<string> { "someuser" };
        readonly HashSet<string> m_programs = new HashSet<string> { "EXTIN" };
        readonly Dictionary<long, Order> m_orders = new Dictionary<long, Order>();
        /// <summary>Positions by account and symbol: quantity and average price.</summary>
        readonly Dictionary<Tuple<string, string>, double[]> m_positions = new Dictionary<Tuple<string, string>, double[]>();
        readonly List<Client> m_clients = new List<Client>();
        readonly TimeZoneInfo m_zone;
        readonly HttpListener m_http = new HttpListener();
        readonly TcpListener m_prices;
        Timer m_timer;
        long m_next_order = 5001;

        public Terminal(string address = "127.0.0.1", int http_port = 12366, int price_port = 12367)
        {
            m_zone = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(z => z.Id == "Europe/Berlin" || z.Id == "W. Europe Standard Time") ?? TimeZoneInfo.Utc;
            m_http.Prefixes.Add(string.Format("http://{0}:{1}/", address, http_port));
            if (address == "127.0.0.1")
                m_http.Prefixes.Add(string.Format("http://localhost:{0}/", http_port));
            m_prices = new TcpListener(IPAddress.Parse(address), price_port);
            Add("FGBLM3", "EUX", "15", "Euro-Bund Future Jun 3", "EUR", 0.01, 1000, 131.50);
            Add("FIBM3", "DER", "15", "FTSE MIB Future Jun 3", "EUR", 5, 5, 27500);
            Add("ENI", "MTA", "1", "Eni", "EUR", 0.002, 1, 13.20);
            Add("EURUSD", "FOREX", "FOREX", "Euro / US Dollar", "USD", 0.0001, 100000, 1.0850);
        }

        void Add(string code, string exchange, string category, string description, string currency, double tick, double point_value, double price)
        {
            var s = new Symbol { Code = code, Exchange = exchange, Category = category, Description = description, Currency = currency, Tick = tick, PointValue = point_value, Walk = new Random(code.GetHashCode()) };
            var now = DateTime.UtcNow;
            var day = now.Date.AddDays(-365);
            double close = price;
            for (; day < now.Date; day = day.AddDays(1))
            {
                double open = close;
                close = Math.Max(tick, Round(s, open + tick * s.Walk.Next(-20, 21)));
                s.Days[day] = new[] { open, Math.Max(open, close) + tick * s.Walk.Next(0, 5), Math.Min(open, close) - tick * s.Walk.Next(0, 5), close, s.Walk.Next(1000, 5000) };
            }
            var minute = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerMinute)).AddDays(-5);
            for (; minute < now; minute = minute.AddMinutes(1))
            {
                double open = close;
                close = Math.Max(tick, Round(s, open + tick * s.Walk.Next(-2, 3)));
                s.Minutes[minute] = new[] { open, Math.Max(open, close), Math.Min(open, close), close, s.Walk.Next(1, 50) };
            }
            s.Last = s.Open = s.High = s.Low = close;
            s.Bid = Round(s, close - tick);
            s.Ask = Round(s, close + tick);
            m_symbols[code] = s;
        }

        static double Round(Symbol s, double price)
        {
            return Math.Round(Math.Round(price / s.Tick) * s.Tick, 6);
        }

        public void Start()
        {
            m_http.Start();
            m_prices.Start();
            new Thread(ServeHttp) { IsBackground = true, Name = "terminal http" }.Start();
            new Thread(AcceptPrices) { IsBackground = true, Name = "terminal prices" }.Start();
            m_timer = new Timer(_ => Move(), null, 1000, 1000);
        }

        public void Dispose()
        {
            if (m_timer != null) m_timer.Dispose();
            m_http.Close();
            m_prices.Stop();
            lock (m_lock)
                foreach (var c in m_clients) c.Socket.Close();
        }

        #region market
        /// <summary>Each second every quote moves by up to a tick either way.</summary>
        void Move()
        {
            lock (m_lock)
                foreach (var s in m_symbols.Values)
                {
                    double mid = Round(s, (s.Bid + s.Ask) / 2 + s.Tick * s.Walk.Next(-1, 2));
                    SetQuote(s, Round(s, mid - s.Tick), Round(s, mid + s.Tick), mid, s.Walk.Next(1, 10));
                }
        }

        /// <summary>Sets a symbol's quote as if the market moved there.</summary>
        public void Quote(string code, double bid, double ask, double last)
        {
            lock (m_lock)
                SetQuote(m_symbols[code], bid, ask, last, 1);
        }

        void SetQuote(Symbol s, double bid, double ask, double last, double size)
        {
            s.Bid = bid;
            s.Ask = ask;
            s.Last = last;
            s.High = Math.Max(s.High, last);
            s.Low = Math.Min(s.Low, last);
            s.Volume += size;
            var now = DateTime.UtcNow;
            var minute = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerMinute));
            double[] bar;
            if (s.Minutes.TryGetValue(minute, out bar))
            {
                bar[1] = Math.Max(bar[1], last); bar[2] = Math.Min(bar[2], last); bar[3] = last; bar[4] += size;
            }
            else
                s.Minutes[minute] = new[] { last, last, last, last, size };
            Send(c => c.Quotes.Contains(s.Code), string.Format(Inv, "Q;{0};{1};{2};{3};{4}", s.Code, bid, ask, last, size));
            Send(c => c.Quotes.Contains(s.Code) && c.HighLow, HighLowLine(s));
            foreach (var order in m_orders.Values.Where(o => o.Symbol == s.Code && o.Status == "WAI").ToList())
                TryFill(order);
        }

        static string HighLowLine(Symbol s)
        {
            return string.Format(Inv, "HL;{0};{1};{2};{3};{4}", s.Code, s.Open, s.High, s.Low, s.Volume);
        }

        /// <summary>
        /// Buys fill at the ask and sells at the bid: a market order at once, a limit order once
        /// the price is at its limit or better, a stop order once the price reaches its stop.
        /// </summary>
        void TryFill(Order o)
        {
            var s = m_symbols[o.Symbol];
            bool buy = o.Sign == "C";
            double price = buy ? s.Ask : s.Bid;
            if (o.Stop > 0 && !o.Triggered)
            {
                if (buy ? price < o.Stop : price > o.Stop) return;
                o.Triggered = true;
            }
            if (o.Limit > 0 && (buy ? price > o.Limit : price < o.Limit)) return;
            o.Status = "TEX";
            o.ExecQuantity = o.Quantity;
            o.ExecPrice = price;
            var key = Tuple.Create(o.Account, o.Symbol);
            double[] pos;
            if (!m_positions.TryGetValue(key, out pos))
                m_positions[key] = pos = new double[2];
            double qty = buy ? o.Quantity : -o.Quantity;
            if (pos[0] == 0 || Math.Sign(pos[0]) == Math.Sign(qty))
                pos[1] = (pos[1] * Math.Abs(pos[0]) + price * o.Quantity) / (Math.Abs(pos[0]) + o.Quantity);
            else if (Math.Abs(qty) > Math.Abs(pos[0]))
                pos[1] = price;
            pos[0] += qty;
            if (pos[0] == 0) pos[1] = 0;
            Send(c => c.Orders, OrderLine(o));
            Send(c => c.Positions, PositionLine(key));
        }

        string OrderLine(Order o)
        {
            return string.Format(Inv, "O;{0};{1};{2};{3};{4};{5};{6};{7};{8}", o.Id, o.Number, o.Symbol, o.Sign, o.Quantity, o.Limit, o.ExecQuantity, o.ExecPrice, o.Status);
        }

        /// <summary>A position's line; its open P/L is money, in the symbol's point value.</summary>
        string PositionLine(Tuple<string, string> key)
        {
            var pos = m_positions[key];
            var s = m_symbols[key.Item2];
            double price = pos[0] > 0 ? s.Bid : s.Ask;
            return string.Format(Inv, "P;{0};{1};{2};{3};{4}", key.Item1, key.Item2, pos[0], pos[1], pos[0] == 0 ? 0 : Math.Round((price - pos[1]) * pos[0] * s.PointValue, 6));
        }
        #endregion

        #region price socket
        void AcceptPrices()
        {
            try
            {
                while (true)
                {
                    var client = new Client { Socket = m_prices.AcceptSocket() };
                    lock (m_lock) m_clients.Add(client);
                    new Thread(() => ReadCommands(client)) { IsBackground = true, Name = "terminal client" }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void ReadCommands(Client client)
        {
            try
            {
                using (var reader = new StreamReader(new NetworkStream(client.Socket), Encoding.ASCII))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                        lock (m_lock) Command(client, line.Trim());
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            lock (m_lock) m_clients.Remove(client);
        }

        /// <summary>"init ?SYM?"/"init $SYM$" and "stop ?SYM?" for quotes, "init HL" for the day's range, "init P All"/"init PF" for positions, "init O"/"init OF"/"stop O" for orders.</summary>
        void Command(Client client, string line)
        {
            var words = line.Split(' ');
            if (words.Length < 2) return;
            string what = words[1];
            bool init = words[0] == "init";
            if (what.Length > 2 && (what[0] == '?' || what[0] == '$'))
            {
                string code = what.Substring(1, what.Length - 2);
                Symbol s;
                if (!m_symbols.TryGetValue(code, out s)) return;
                if (init)
                {
                    client.Quotes.Add(code);
                    Write(client, string.Format(Inv, "Q;{0};{1};{2};{3};{4}", s.Code, s.Bid, s.Ask, s.Last, 0));
                }
                else
                    client.Quotes.Remove(code);
            }
            else if (what == "HL")
            {
                client.HighLow = init;
                foreach (var code in client.Quotes) Write(client, HighLowLine(m_symbols[code]));
            }
            else if (what == "P" || what == "PF")
            {
                if (what == "PF") client.Positions = init;
                else foreach (var key in m_positions.Keys) Write(client, PositionLine(key));
            }
            else if (what == "O" || what == "OF")
            {
                if (what == "OF" || !init) client.Orders = init;
                else foreach (var o in m_orders.Values) Write(client, OrderLine(o));
            }
        }

        void Send(Func<Client, bool> to, string line)
        {
            foreach (var client in m_clients.Where(to).ToList())
                Write(client, line);
        }

        void Write(Client client, string line)
        {
            try
            {
                client.Socket.Send(Encoding.ASCII.GetBytes(line + "\n"));
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }
        #endregion

        #region http
        void ServeHttp()
        {
            try
            {
                while (true)
                {
                    var context = m_http.GetContext();
                    string reply;
                    try
                    {
                        var args = context.Request.QueryString.GetValues("arg") ?? new string[0];
                        lock (m_lock)
                            reply = Answer(context.Request.QueryString["methodName"], args, context.Request.QueryString["RESPONSETYPE"] == "XML");
                    }
                    catch (Exception ex)
                    {
                        reply = "ERROR_COD=-1 " + ex.Message;
                    }
                    var bytes = Encoding.UTF8.GetBytes(reply);
                    context.Response.ContentType = "text/xml";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        string Answer(string method, string[] args, bool xml)
        {
            string result;
            switch (method)
            {
                case "checkValidation":
                    result = m_users.Contains(Arg(args, 0)) && m_programs.Contains(Arg(args, 1)) ? "1" : "0";
                    break;
                case "getTradingAccount":
                    result = string.Concat(m_accounts.Select(a => "[" + a.Value + "," + a.Key + "]"));
                    break;
                case "getAnagrafica":
                    result = Lines(m_symbols.Values.Where(s => s.Exchange == Arg(args, 2) && s.Category == Arg(args, 3))
                        .Select(s => string.Format(Inv, "{0}|{1}|{2}|IT{0}|{3}|{0}|{4}||||{5}||", s.Code, s.Exchange, s.Description, s.Tick, s.Currency, s.Category)), "{-512}");
                    break;
                case "getOptionList":
                    result = "{-512}";
                    break;
                case "getSeriesLimited":
                case "getForexSeries":
                    result = Series(Arg(args, 0), Arg(args, 1), method == "getForexSeries" ? 10 : int.Parse(Arg(args, 2)));
                    break;
                case "insertOrderAdvanced":
                    result = Insert(args[0], args[1], args[2], args[3], args[4], args[8], args[9]);
                    break;
                case "insertForexOrder":
                    result = Insert(args[0], args[1], args[2], args[4], args[5], m_accounts.Keys.First(), args[7]);
                    break;
                case "deleteOrder":
                case "deleteForexOrder":
                    result = Delete(long.Parse(Arg(args, 0)), Arg(args, 1));
                    break;
                default:
                    result = "ERROR_COD=-2 unknown method " + method;
                    break;
            }
            return xml ? "<RESPONSE><OUT_PARAMETERS>" + SecurityElement.Escape(result) + "</OUT_PARAMETERS></RESPONSE>" : result;
        }

        static string Arg(string[] args, int i)
        {
            return i < args.Length ? args[i] : "";
        }

        static string Lines(IEnumerable<string> lines, string none)
        {
            var list = lines.ToList();
            return list.Count == 0 ? none : string.Join("\r\n", list);
        }

        /// <summary>Bars of the symbol for a resolution such as "5m", "1h", "1d", "1w" or "1month", in the terminal's time zone.</summary>
        string Series(string code, string resolution, int days)
        {
            Symbol s;
            if (!m_symbols.TryGetValue(code, out s))
                return "ERROR_COD=-512 unknown symbol";
            int size = int.Parse(new string(resolution.TakeWhile(char.IsDigit).ToArray()));
            string unit = resolution.Substring(size.ToString().Length);
            bool intraday = unit == "m" || unit == "h";
            var since = DateTime.UtcNow.AddDays(-days);
            var source = (intraday ? s.Minutes : s.Days).Where(b => b.Key >= (intraday ? since : since.Date));
            Func<DateTime, DateTime> start;
            switch (unit)
            {
                case "m": start = t => t.AddTicks(-(t.Ticks % (TimeSpan.TicksPerMinute * size))); break;
                case "h": start = t => t.AddTicks(-(t.Ticks % (TimeSpan.TicksPerHour * size))); break;
                case "w": start = t => t.AddDays(-(int)t.DayOfWeek); break;
                case "month": start = t => new DateTime(t.Year, t.Month, 1); break;
                default: start = t => t.Date.AddTicks(-(t.Date.Ticks % (TimeSpan.TicksPerDay * size))); break;
            }
            var lines = source.GroupBy(b => start(b.Key)).Select(g =>
            {
                var bars = g.Select(b => b.Value).ToList();
                // A bar is stamped with its last minute: the session close at 17:30 for days and longer.
                var time = intraday ? TimeZoneInfo.ConvertTimeFromUtc(g.Last().Key.AddMinutes(1), m_zone) : g.Last().Key;
                return string.Format(Inv, "[{0}\\{1}\\{2}\\{3}\\{4}\\{5}]", bars.Sum(b => b[4]), bars.Min(b => b[2]), bars.Max(b => b[1]), bars[0][0], bars.Last()[3],
                    time.ToString(intraday ? "dd/MM/yyyy HH:mm:ss" : "dd/MM/yyyy 17:30:00", Inv));
            });
            return Lines(lines, "ERROR_COD=-512 no data");
        }

        string Insert(string code, string sign, string quantity, string limit, string stop, string account, string program)
        {
            if (!m_programs.Contains(program))
                return "Program " + program + " is not validated";
            if (!m_accounts.ContainsKey(account))
                return "Unknown account " + account;
            if (!m_symbols.ContainsKey(code))
                return "Unknown symbol " + code;
            int qty;
            if (!int.TryParse(quantity, out qty) || qty <= 0 || (sign != "C" && sign != "V"))
                return "Invalid order";
            var order = new Order
            {
                Id = m_next_order++, Symbol = code, Sign = sign, Quantity = qty, Account = account,
                Limit = double.Parse(limit, Inv), Stop = double.Parse(stop, Inv)
            };
            order.Number = order.Id + 900000;
            m_orders[order.Id] = order;
            Send(c => c.Orders, OrderLine(order));
            TryFill(order);
            return "{" + order.Id + "}";
        }

        string Delete(long id, string program)
        {
            Order order;
            if (!m_programs.Contains(program) || !m_orders.TryGetValue(id, out order))
                return "{-1}";
            if (order.Status == "WAI")
            {
                order.Status = "NEX";
                Send(c => c.Orders, OrderLine(order));
            }
            return "{" + id + "}";
        }
        #endregion
    }
}
