/*
 * Talks to a local HTTP service on port 12366 by building GET URLs for symbol search, price
 * history, trading accounts, validation, order entry and order cancellation, and reading each
 * response body synchronously to the end. For the XML replies, the text of the first
 * OUT_PARAMETERS element is split into lines. Each line goes to one of three ParseLine overloads,
 * chosen by out parameter type, which split on '|', '\\' or ',' and fill a symbol, bar or account
 * by field position. The constructor resolves the feed time zone once, and bar parsing fails
 * without it. The order methods read a "{id}message" reply as an order id, or -1 on failure.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using IxteTo;
using IxteTo.DataFeeds;
using static SiAuto;

namespace MiroNo
{
    public class IWCommands
    {
        /// <summary>
        /// Sentinel checked by IsValidBar: a bar is dropped only when both its open and its close
        /// equal this value exactly.
        /// </summary>
        private const double INVALID_PRICE = -9999;		// this is an invalid price
        /// <summary>
        /// Set once by the constructor and left null when no system zone matches; while null, every
        /// bar ParseLine call returns false with a message, so RequestHistory yields no bars.
        /// </summary>
        TimeZoneInfo feed_time_zone;
        /// <summary>
        /// Snapshot of the system time zones, taken once per instance and searched only by the
        /// constructor.
        /// </summary>
        ReadOnlyCollection<TimeZoneInfo> zone_list = TimeZoneInfo.GetSystemTimeZones();

        /// <summary>
        /// Looks for the zone whose standard name, daylight name or id equals the feed zone name;
        /// the first match is kept.
        /// </summary>
        public IWCommands()
        {
            // Feed timezone
            string feed_zone_name = "W. Europe Standard Time";
            var timezone_list = zone_list.Where((zone) => zone.StandardName == feed_zone_name || zone.DaylightName == feed_zone_name || zone.Id == feed_zone_name).ToList();
            if (timezone_list != null && timezone_list.Count > 0)
            {
                feed_time_zone = timezone_list.FirstOrDefault();
            }
        }

        #region Symbols search

        /// <summary>
        /// Parse search line from feed
        /// </summary>
        /// <param name="line">Line from feed</param>
        /// <param name="bOption">Is option or not</param>
        /// <returns></returns>
        private bool ParseLine(string line, out LannoViaSymbol symbol, bool bOption = false)
        {
            // Splits a trimmed line on '|' and assigns each trimmed segment to a symbol field by
            // its position i, with one mapping for plain securities and another when bOption is
            // set. Example: "ABC|MTA|Some desc|IT0001|0.01|" gives symbol ABC, exchange MTA,
            // description "Some desc", isin IT0001 and tick 0.01. A field is left at its default
            // when its segment fails to parse.
            IWParser iw_parser = new IWParser();
            symbol = new LannoViaSymbol();
            bool result = true;

            // A null line is the only case that returns false; any other line returns true, even
            // if no field was filled.
            if (line != null)
            {
                line = line.TrimStart();
                line = line.TrimEnd();
                string substr;
                int i = 0;
                int index = 0;
                do
                {
                    try
                    {
                        // Find segment
                        index = line.IndexOf('|');
                        // A segment exists only when a '|' follows it, so text after the last '|'
                        // is never read, and the loop ends once IndexOf returns -1.
                        if (index > -1)
                        {
                            // cut segment before |
                            substr = line.Substring(0, index);
                            if (substr != null && substr.Length > 0)
                            {
                                substr = substr.TrimStart();
                                substr = substr.TrimEnd();
                            }

                            // Check segment
                            switch (i)
                            {
                                // For options, position 0 holds the option type and position 6 the
                                // symbol. For securities, position 0 is the symbol, so
                                // FillDictionaryWithSearchResults keys each layout on a different
                                // column.
                                case 0: //SIMBOLO| ecc
                                    if (bOption) symbol.optiontype = substr;
                                    else symbol.symbol = substr;
                                    break;
                                case 1: //EXCHANGE/CATEGORIA| ecc
                                    if (bOption) symbol.category = substr;
                                    else symbol.exchange = substr;
                                    break;
                                case 2: //DESCRIZIONE/BBCODE/STRIKE|
                                    if (bOption)
                                    {
                                        // The strike is first parsed in the current culture with
                                        // thousands separators disallowed. If that fails, the
                                        // separator is swapped and parsing is retried: under a
                                        // comma-decimal culture "12.5" fails, becomes "12,5" and
                                        // parses as 12.5. If the retry also fails, the strike
                                        // stays at its default.
                                        try
                                        {
                                            symbol.strike = decimal.Parse(substr, NumberStyles.Number & ~NumberStyles.AllowThousands);
                                        }
                                        catch (Exception)
                                        {
                                            if (substr.IndexOf('.') > -1)
                                            {
                                                substr = substr.Replace('.', ',');
                                            }
                                            else
                                            {
                                                substr = substr.Replace(',', '.');
                                            }
                                            try
                                            {
                                                symbol.strike = decimal.Parse(substr, NumberStyles.Number & ~NumberStyles.AllowThousands);
                                            }
                                            catch (Exception) { }
                                        }
                                    }
                                    else symbol.description = substr;
                                    break;
                                case 3: //SCADENZA (GGMMAAAA)/IWCODE/ISIN| ecc
                                    if (bOption)
                                    {
                                        // Expiration parsing is delegated to IWParser, and any
                                        // exception it throws is ignored, leaving the expiration
                                        // as it was.
                                        try
                                        {
                                            iw_parser.Parse(substr, out symbol.expiration);
                                        }
                                        catch (Exception) { }
                                    }
                                    else symbol.isin = substr;
                                    break;
                                case 4: //VALUTA/PUNTINO/PUNTOWP|
                                    if (bOption) symbol.description = substr;
                                    else
                                    {
                                        // The tick uses the same two-step parse as the strike:
                                        // current culture first, then a retry with '.' and ','
                                        // swapped.
                                        try
                                        {
                                            symbol.tick = decimal.Parse(substr, NumberStyles.Number & ~NumberStyles.AllowThousands);
                                        }
                                        catch (Exception)
                                        {
                                            if (substr.IndexOf('.') > -1)
                                            {
                                                substr = substr.Replace('.', ',');
                                            }
                                            else
                                            {
                                                substr = substr.Replace(',', '.');
                                            }
                                            try
                                            {
                                                symbol.tick = decimal.Parse(substr, NumberStyles.Number & ~NumberStyles.AllowThousands);
                                            }
                                            catch (Exception) { }
                                        }
                                    }
                                    break;
                                case 5: //ISIN/PREZZOSTRIKE/STRIKE
                                    if (bOption) symbol.isin = substr;
                                    else symbol.iwcode = substr;
                                    break;
                                case 6: //IWCODE/SOTTOSTANTE
                                    if (bOption) symbol.symbol = substr;
                                    else symbol.currency = substr;
                                    break;
                                case 7: //TICK/EMITTENTE/BBCODE
                                    if (bOption) symbol.iwcode = substr;
                                    else symbol.underlying = substr;
                                    break;
                                case 8: //SEDE/ISIN
                                    // Position 8 fills the issuer in both layouts, and positions 9
                                    // to 11 (expiration, category, subcategory) are also shared.
                                    symbol.issuer = substr;
                                    break;
                                case 9: //ScadenzaWP
                                    try
                                    {
                                        iw_parser.Parse(substr, out symbol.expiration);
                                    }
                                    catch (Exception) { }
                                    break;
                                case 10: //CategoriaWP
                                    symbol.category = substr;
                                    break;
                                case 11: //TipoWP
                                    symbol.subcategory = substr;
                                    break;
                            }

                            // cut string
                            if (index < line.Length + 1)
                            {
                                // Drops the consumed segment and its '|' so the next IndexOf finds
                                // the following separator, and moves i on to the next field
                                // position.
                                line = line.Substring(index + 1);
                                ++i;
                            }
                            else break;
                        }
                    }
                    catch (Exception) { break; }
                } while (index >= 0);
            }
            else result = false;

            return result;
        }

        /// <summary>
        /// Queries the local service and adds every parsed line with a non-empty symbol to
        /// symbol_cache under its symbol, so a later line with the same symbol replaces an earlier
        /// one. Categories "16" and "17" are handled as options: the search string is sent as the
        /// underlying. For other categories, only exchange and category go into the request.
        /// Service error codes become a readable message, while a failed request throws to the
        /// caller.
        /// </summary>
        public void FillDictionaryWithSearchResults(string search_string, string category, string exchange, ConcurrentDictionary<string, LannoViaSymbol> symbol_cache, out string message)
        {
            message = "";
            Uri addr;

            // Candela http://127.0.0.1:12366/?RESPONSETYPE=XML&methodName=getAnagrafica&arg=&arg=&arg=FOREX&arg=F
            // Opzioni http://127.0.0.1:12366/?RESPONSETYPE=XML&methodName=getOptionList&arg=BSL20&arg=0&arg=0
            if (category == "16" || category == "17")
            {
                // Option chains are requested with the two numeric arguments fixed at 0 and
                // 100000000; the other branch ignores search_string entirely.
                addr = new Uri(string.Format("http://127.0.0.1:12366/?RESPONSETYPE=XML&methodName=getOptionList&arg={0}&arg=0&arg=100000000",
                   search_string));
            }
            else
            {
                // Classic securities call
                addr = new Uri(string.Format("http://127.0.0.1:12366/?RESPONSETYPE=XML&methodName=getAnagrafica&arg=&arg=&arg={0}&arg={1}", exchange, category));
            }

            string result = "";
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(addr);
            req.KeepAlive = false;

            // The request and read sit outside the try block, so network or HTTP errors from
            // GetResponse propagate to the caller.
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            Stream sstreamResponse = resp.GetResponseStream();

            StreamReader reader = new StreamReader(sstreamResponse);
            result = reader.ReadToEnd();

            if (result != "")
            {
                // XML or parsing failures are swallowed, leaving message empty and the cache
                // holding whatever was added before the failure.
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(result);
                    XmlNodeList list = doc.GetElementsByTagName("OUT_PARAMETERS");
                    if (list.Count > 0)
                    {
                        string outer = list[0].InnerText;
                        // A "{-" anywhere in the payload is read as an error code and the whole
                        // payload is skipped; codes -512, -516 and -515 map to fixed texts, and
                        // any other is echoed back.
                        if (!outer.Contains("{-"))
                        {
                            StringReader reader_inside = new StringReader(outer);
                            string temp = null;

                            // ReadLine returns null after the last line; ParseLine returns false
                            // for null, so the final pass adds nothing and the loop ends.
                            do
                            {
                                temp = reader_inside.ReadLine();
                                LannoViaSymbol symbol = null;
                                if (ParseLine(temp, out symbol, category == "16" || category == "17")
                                    && symbol.symbol != null && symbol.symbol.Length > 0)
                                {
                                    // Option rows get their underlying and exchange from the
                                    // request arguments rather than from the line itself.
                                    if (category == "16"
                                        || category == "17")
                                    {
                                        symbol.underlying = search_string;
                                        symbol.exchange = exchange;
                                    }
                                    symbol_cache[symbol.symbol] = symbol;
                                }
                            } while (temp != null);
                        }
                        else
                        {
                            if (outer.Contains("{-512}")) message = "The search didn’t return any result";
                            else if (outer.Contains("{-516}")) message = "Type unavailable";
                            else if (outer.Contains("{-515}")) message = "Market unavailable";
                            else message = "Undocumented error: " + outer;
                        }
                    }
                }
                catch (Exception) { }
            }
        }
        #endregion

        #region Bars
        /// <summary>
        /// Parses one history line such as "[1200\\1.10\\1.20\\1.05\\1.15\\&lt;date time&gt;]". The
        /// backslash-separated fields are volume, low, high, open and close, followed by the
        /// date-time, which is converted from the feed zone to UTC and stored as Julian date and
        /// time integers. Every bar is marked NEWBAR. The method returns false only for a null
        /// line, a missing feed zone or an exception outside the field loop; a line with missing
        /// fields still returns true with those fields at their defaults.
        /// </summary>
        private bool ParseLine(string line, out SBar bar, out string message)
        {
            bool result = true;
            bar = new SBar();
            bar.Status = SBar.Stat.NEWBAR;
            message = "";
            IWParser iw_parser = new IWParser();

            // Check for time zone info from message
            if (feed_time_zone == null)
            {
                // Checked before the line is examined, so without a feed zone even a null line
                // reports this message.
                message = "Data feed time zone isn't found";
                return false;
            }
            try
            {
                if (line != null)
                {
                    line = line.TrimStart();
                    line = line.TrimEnd();
                    // A single leading '[' and trailing ']' are removed, but only from lines
                    // longer than two characters.
                    if (line.Length > 2)
                    {
                        if (line[0] == '[') line = line.Substring(1);
                        if (line[line.Length - 1] == ']') line = line.Substring(0, line.Length - 1);
                    }

                    string substr;
                    int i = 0;
                    int index = 0;
                    do
                    {
                        try
                        {
                            // Find segment
                            index = line.IndexOf('\\');
                            // Position 5 is taken as the whole remaining text, so the date-time
                            // needs no trailing separator. When no backslash remains, index is -1:
                            // the Substring below keeps the line and the do-while condition ends
                            // the loop.
                            if (index > -1 || i == 5)
                            {
                                // cut segment before "\"
                                if (i == 5) substr = line;
                                else substr = line.Substring(0, index);
                                if (substr != null && substr.Length > 0)
                                {
                                    substr = substr.TrimStart();
                                    substr = substr.TrimEnd();
                                }

                                // Check segment
                                switch (i)
                                {
                                    case 0: //VOLUMI
                                        try
                                        {
                                            // Volume uses the current culture; on success UpVolume
                                            // copies the total. On failure the total is set to 0
                                            // and UpVolume keeps its default.
                                            bar.TotalVolume = float.Parse(substr);
                                            bar.UpVolume = bar.TotalVolume;
                                        }
                                        catch (Exception)
                                        {
                                            bar.TotalVolume = 0;
                                        }
                                        break;
                                    case 1: //LOW
                                        // IWParser turns each price text into a number that is
                                        // cast to double; if it throws, the catch below stops the
                                        // loop and the later fields stay unset.
                                        bar.Low = (double)iw_parser.Parse(substr);
                                        break;
                                    case 2: //HIGH
                                        bar.High = (double)iw_parser.Parse(substr);
                                        break;
                                    case 3: //OPEN
                                        bar.Open = (double)iw_parser.Parse(substr);
                                        break;
                                    case 4: //CLOSE
                                        bar.Close = (double)iw_parser.Parse(substr);
                                        break;
                                    case 5://ULTIMAMINUTATA (DATA+ORA)
                                        try
                                        {
                                            // On a failed parse the text is appended to message
                                            // and Date and Time stay 0; exceptions from parsing or
                                            // conversion are ignored.
                                            if (iw_parser.Parse(substr, out DateTime dt_value))
                                            {
                                                // The parsed value is read as wall-clock time in the
                                                // feed zone and shifted to UTC before being split
                                                // into the Julian date and time by Utils.
                                                dt_value = TimeZoneInfo.ConvertTime(dt_value, feed_time_zone, TimeZoneInfo.Utc);
                                                int date = 0;
                                                int time = 0;
                                                Utils.DateTime2JulianDate(dt_value, out date, out time);
                                                bar.Date = date;
                                                bar.Time = time;
                                            }
                                            else message += string.Format("Date parse error ({0}); ", substr);
                                        }
                                        catch (Exception) { }
                                        break;
                                }

                                // cut string
                                if (index < line.Length + 1)
                                {
                                    // Removes the consumed field and its backslash, then moves i
                                    // to the next field position.
                                    line = line.Substring(index + 1);
                                    ++i;
                                }
                                else break;
                            }
                        }
                        catch (Exception) { break; }
                    } while (index >= 0);
                }
                else result = false;
            }
            catch (Exception) { result = false; }

            return result;
        }

        /// <summary>
        /// Check for valid bars
        /// </summary>
        /// <param name="bar"></param>
        /// <returns></returns>
        private bool IsValidBar(SBar bar)
        {
            // Requires both values to match; a bar with only one of open or close at the sentinel
            // is kept.
            if (INVALID_PRICE == bar.Open && INVALID_PRICE == bar.Close) return false;
            else return true;
        }

        /// <summary>
        /// Requests bars for symbol at the given resolution, parses each returned line and keeps
        /// only valid bars whose time lies in the half-open range (from, to]. Forex symbols use a
        /// series call without a day limit; other symbols ask for just enough days back to cover
        /// from. Network errors propagate, parse errors return whatever was collected, and a
        /// service error yields an empty list with message set.
        /// </summary>
        public List<SBar> RequestHistory(string symbol, Resolution resoln, int resolution_qty, DateTime from, DateTime to,
            TimeZoneInfo tz_info, out string message, bool bForex = false)
        {
            string resolution = "";
            int days = 10;
            message = "";
            List<SBar> result = new List<SBar>();
            switch (resoln)
            {
                case Resolution.MINUTE:
                    resolution = "m";
                    break;
                case Resolution.HOUR:
                    resolution = "h";
                    break;
                case Resolution.DAY:
                    resolution = "d";
                    break;
                case Resolution.WEEK:
                    resolution = "w";
                    break;
                case Resolution.MONTH:
                    resolution = "month";
                    break;
            }

            // The quantity is prefixed to the unit letter: 15 with MINUTE gives "15m", and 1 with
            // MONTH gives "1month". A resolution outside the switch sends only the number.
            resolution = resolution_qty.ToString() + resolution;

            // Calculate days for history request
            TimeSpan span = DateTime.UtcNow - from;
            // Whole days from from to the current UTC time, plus one to cover the partial day: a
            // from 2.5 days ago gives (int)2.5 + 1 = 3.
            days = (int)span.TotalDays + 1;
            
            Uri addr;
            // Only the non-forex call sends the day count; the forex call sends symbol and
            // resolution alone.
            if (bForex) addr = new Uri(string.Format("http://127.0.0.1:12366/?RESPONSETYPE=XML&methodName=getForexSeries&arg={0}&arg={1}", symbol, resolution));
            else addr = new Uri(string.Format("http://127.0.0.1:12366/?RESPONSETYPE=XML&methodName=getSeriesLimited&arg={0}&arg={1}&arg={2}",
                symbol, resolution, days));
            Main.LogDebug(addr.OriginalString);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(addr);
            req.KeepAlive = false;

            // The request sits outside the try block, so connection or HTTP failures reach the
            // caller.
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            Stream sstreamResponse = resp.GetResponseStream();

            StreamReader reader = new StreamReader(sstreamResponse);
            string result_string = reader.ReadToEnd();

            Main.LogDebug("Response: {0}", result_string);

            if (result_string != "")
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(result_string);
                    XmlNodeList list = doc.GetElementsByTagName("OUT_PARAMETERS");
                    if (list.Count > 0)
                    {
                        string outer = list[0].InnerText;
                        // Any "ERROR_COD" text in the payload discards all lines and returns the
                        // payload in message.
                        if (!outer.Contains("ERROR_COD"))
                        {
                            StringReader reader_inside = new StringReader(outer);
                            string temp = null;
                            // The caller's zone is preferred and the feed zone is the fallback; if
                            // both are null, GetUtcOffset throws and the catch returns an empty
                            // list.
                            var zone_info = tz_info != null ? tz_info : feed_time_zone;
                            int seconds = (int)to.TimeOfDay.TotalSeconds;
                            // UTC offset, in seconds, of the zone at the end of the requested
                            // range; daily bars below are corrected against it.
                            int total_seconds = (int)(zone_info.GetUtcOffset(to)).TotalSeconds;
                            do
                            {
                                temp = reader_inside.ReadLine();
                                SBar bar;
                                // message is reassigned on every call, so after the loop it holds
                                // what the final null line produced (empty when the feed zone is
                                // set).
                                if (ParseLine(temp, out bar, out message))
                                {
                                    // Daily bars get the time of day of to, for example 18:00
                                    // gives 64800. The bar time is then shifted by the zone offset
                                    // at the bar's moment minus the offset at to: with +7200 at
                                    // the bar and +3600 at to, Time becomes 68400. t is computed
                                    // before this shift, so filtering uses the unshifted time.
                                    if (Resolution.DAY == resoln) bar.Time = seconds;
                                    DateTime t = Utils.JulianDate2DateTime(bar.Date, bar.Time);  // our time 
                                    if (Resolution.DAY == resoln)
                                    {
                                        // calculate offset 
                                        bar.Time += (int)zone_info.GetUtcOffset(t).TotalSeconds - total_seconds;
                                    }
                                    // The lower bound is exclusive and the upper bound inclusive,
                                    // so a bar stamped exactly at from is dropped.
                                    if (from < t && t <= to && IsValidBar(bar))
                                        result.Add(bar);
                                }
                            } while (temp != null);
                        }
                        else
                        {
                            message = "Error: " + outer;
                        }
                    }
                }
                catch (Exception) { }
            }

            return result;
        }

        #endregion

        #region Accounts

        /// <summary>
        /// Parse account line from feed
        /// </summary>
        /// <param name="line">Line from feed</param>
        /// <param name="account">Parsed account</param>
        /// <param name="message">Parse message</param>
        /// <returns></returns>
        private bool ParseLine(string line, out IWAccount account, out string message)
        {
            // Parses one account entry of the form "[alias,number]". The text before the first
            // comma becomes the alias, and everything after it becomes the number, commas
            // included. The account object is created only when a field is reached, so a line
            // without a comma leaves it null while still returning true.
            Main.LogDebug("Account message: {0}", line);
            bool result = true;
            message = "";
            account = null;

            try
            {
                if (line != null)
                {
                    line = line.TrimStart();
                    line = line.TrimEnd();
                    // Only one bracket per end is removed, and lines of two characters or less are
                    // left as they are.
                    if (line.Length > 2)
                    {
                        if (line[0] == '[') line = line.Substring(1);
                        if (line[line.Length - 1] == ']') line = line.Substring(0, line.Length - 1);
                    }

                    string substr;
                    int i = 0;
                    int index = 0;
                    do
                    {
                        try
                        {
                            // Find segment
                            index = line.IndexOf(',');
                            // Position 1 takes the rest of the line even when no further comma
                            // exists, which is what lets the last field be read.
                            if (index > -1 || i == 1)
                            {
                                // cut segment before ,
                                if (i == 1) substr = line;
                                else substr = line.Substring(0, index);
                                if (substr != null && substr.Length > 0)
                                {
                                    substr = substr.TrimStart();
                                    substr = substr.TrimEnd();
                                }

                                // Check segment
                                switch (i)
                                {
                                    case 0:		// ALIAS
                                        // Created lazily, so an empty or comma-free line yields a
                                        // null account and GetAccounts skips it.
                                        if (account == null) account = new IWAccount();
                                        account.alias = substr;
                                        break;
                                    case 1:		// Account number
                                        if (account == null) account = new IWAccount();
                                        account.number = substr;
                                        break;
                                }

                                // cut string
                                if (index < line.Length + 1)
                                {
                                    line = line.Substring(index + 1);
                                    ++i;
                                }
                                else break;
                            }
                        }
                        catch (Exception) { break; }
                    } while (index >= 0);
                }
                else result = false;
            }
            catch (Exception) { result = false; }

            return result;
        }

        /// <summary>
        /// Fetches the trading accounts and returns one IWAccount per parsed entry. Network errors
        /// propagate; a service error returns an empty list with message set.
        /// </summary>
        public List<IWAccount> GetAccounts(out string message)
        {
            Main.LogDebug("GetAccounts Start");
            List<IWAccount> result = new List<IWAccount>();
            Uri addr = new Uri("http://127.0.0.1:12366/?RESPONSETYPE=XML&methodName=getTradingAccount");
            message = "";

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(addr);
            req.KeepAlive = false;

            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            Stream sstreamResponse = resp.GetResponseStream();

            StreamReader reader = new StreamReader(sstreamResponse);
            string result_string = reader.ReadToEnd();

            Main.LogDebug("GetAccounts: result= " + result_string);

            if (result_string != "")
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(result_string);
                    XmlNodeList list = doc.GetElementsByTagName("OUT_PARAMETERS");
                    if (list.Count > 0)
                    {
                        string outer = list[0].InnerText;
                        if (!outer.Contains("ERROR_COD"))
                        {
                            // Turns the concatenated entries into one entry per line: "[A,1][B,2]"
                            // becomes "[A,1" and "B,2]", and ParseLine strips the single bracket
                            // left on each.
                            outer = outer.Replace("][", "\r\n");
                            StringReader reader_inside = new StringReader(outer);
                            string temp = null;

                            do
                            {
                                temp = reader_inside.ReadLine();
                                IWAccount account = null;
                                // message is overwritten by each call, and entries that produced
                                // no account are left out.
                                if (ParseLine(temp, out account, out message)
                                    && account != null)
                                {
                                    result.Add(account);
                                }
                            } while (temp != null);
                        }
                        else
                        {
                            message = "Error: " + outer;
                        }
                    }
                }
                catch (Exception) { }
            }

            return result;
        }
        #endregion

        #region accreditation
        /// <summary>
        /// Request user accreditation
        /// </summary>
        /// <param name="user">user string</param>
        /// <param name="program">pogram string</param>
        /// <returns></returns>
        public string CallAuthenficate(string user, string program)
        {
            // Sends user and program to the validation method and returns the raw response body
            // unparsed. Any exception is logged and yields an empty string, so callers cannot tell
            // an error from an empty reply.
            string result = "";
            try
            {
                Uri addr = new Uri(string.Format("http://127.0.0.1:12366/?methodName=checkValidation&arg={0}&arg={1}", user, program));
                Main.LogDebug(addr.AbsoluteUri);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(addr);
                req.KeepAlive = false;

                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                Stream sstreamResponse = resp.GetResponseStream();

                StreamReader reader = new StreamReader(sstreamResponse);
                result = reader.ReadToEnd();
                Main.LogMessage("AUTHENFICATION RESULT: {0}", result);
            }
            catch (Exception ex)
            {
                Main.LogException(ex);
            }
            return result;
        }
        #endregion

        #region orders
        /// <summary>
        /// Cancel order
        /// </summary>
        /// <param name="order_id"></param>
        /// <param name="program_id"></param>
        public void OrderCancel(long order_id, string program_id, bool bForex = false)
        {
            // Picks the forex or regular delete method and reads the body only to complete the
            // exchange; the reply is discarded, and network errors propagate to the caller.
            Uri addr;
            if (bForex) addr = new Uri(string.Format("http://127.0.0.1:12366/?methodName=deleteForexOrder&arg={0}&arg={1}", order_id, program_id));
            else addr = new Uri(string.Format("http://127.0.0.1:12366/?methodName=deleteOrder&arg={0}&arg={1}", order_id, program_id));
            Main.LogDebug("Cancel order {0}", addr.ToString());

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(addr);
            req.KeepAlive = false;

            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            Stream sstreamResponse = resp.GetResponseStream();
            StreamReader reader = new StreamReader(sstreamResponse);
            reader.ReadToEnd();
        }

        /// <summary>
        /// Limit order
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="sign"></param>
        /// <param name="quantity"></param>
        /// <param name="price"></param>
        /// <param name="bGoodTillDate"></param>
        /// <param name="date"></param>
        /// <param name="account"></param>
        /// <param name="program"></param>
        /// <param name="message"></param>
        /// <param name="bForex"></param>
        /// <param name="bAllOrNothing"></param>
        public long OrderExecute(string symbol, string sign, int quantity, decimal price, decimal limit_price, bool bGoodTillDate, DateTime date,
            string account, string program, out string message, bool bForex = false, bool bAllOrNothing = false)
        {
            // Places an order and returns the order id from a "{id}message" reply, or -1. Every
            // exception, including network failures, is swallowed here, leaving -1 and whatever
            // message was set. No stop price is ever sent from this method: both URLs pass 0 in
            // the stop position, and OrderStopExecute is the variant that sends one.
            long result = -1;
            message = "";
            Uri addr;

            // Execute order
            try
            {
                string limit;
                string stop;

                if (bForex)
                {
                    // Forex orders are sent only when bGoodTillDate is false; otherwise the method
                    // returns -1 with the message and makes no request.
                    if (!bGoodTillDate)
                    {
                        // Use system's separator
                        limit = string.Format("{0}", price);
                        // Decimal formatting in the current culture has no group separators, so
                        // replacing ',' with '.' changes only the decimal mark: 1.25 written as
                        // "1,25" goes out as "1.25".
                        stop = string.Format("{0}", limit_price);
                        limit = limit.Replace(',', '.');
                        // The forex request that follows sends TON for all-or-nothing and EOC
                        // otherwise, the limit price, a stop of 0, and "bid" when sign is "C" and
                        // "ask" for any other sign.
                        stop = stop.Replace(',', '.');

                        // http://127.0.0.1:12366/?methodName=insertForexOrder&arg=[simbolo]&arg=[verso(C|V)]&arg=[quantità]&arg=[TON/EOC]&arg=[limit]&arg=[stop]&arg=[ask|bid]&arg=[nomeprogramma]&arg=
                        addr = new Uri(string.Format("http://127.0.0.1:12366/?methodName=insertForexOrder&arg={0}&arg={1}&arg={2}&arg={3}&arg={4}&arg={5}&arg={6}&arg={7}",
                            symbol, sign, quantity, bAllOrNothing ? "TON" : "EOC", limit, 0, sign == "C" ? "bid" : "ask", program));
                    }
                    else
                    {
                        message = "GTC orders are the only valid for FOREX market";
                        return -1;
                    }
                }
                else
                {
                    // Use system's separator
                    limit = string.Format("{0}", price);
                    stop = string.Format("{0}", limit_price);
                    stop = stop.Replace(',', '.');
                    // The regular request that follows targets localhost and sends the limit
                    // price, a stop of 0, an expiry written as day/month/year without leading
                    // zeros (empty unless good-till-date), two fixed zeros, the account and the
                    // program.
                    limit = limit.Replace(',', '.');

                    // insertOrderAdvanced&arg=[simbolo]&arg=[verso(C|V)]&arg=[quantità]&arg=[limit]&arg=[stop]&arg=[durata]&arg=[scadenza in formato"DD/MM/YYYY"]
                    // &arg=[Iceberg]&arg=[ClickAndTrade]&arg=[account]&arg=[nomeprogramma]&arg=
                    addr = new Uri(string.Format("http://localhost:12366/?methodName=insertOrderAdvanced&arg={0}&arg={1}&arg={2}&arg={3}&arg={4}&arg={5}&arg={6}&arg={7}&arg={8}&arg={9}",
                        symbol, sign, quantity, limit, 0, bGoodTillDate ? $"{date.Day}/{date.Month}/{date.Year}"
                        : string.Empty, 0, 0, account, program));
                }
                Main.LogDebug("Execute order {0}", addr.ToString());

                // Execute request
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(addr);
                req.KeepAlive = false;

                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                Stream sstreamResponse = resp.GetResponseStream();

                // Parse response
                StreamReader reader = new StreamReader(sstreamResponse);
                string result_string = reader.ReadToEnd();

                // A reply like "{1234}OK" yields id 1234 and message "OK". A reply of "{}" leaves
                // -1, and a reply not starting with '{' becomes the message. An empty body throws
                // on the index and ends up as -1 through the catch.
                if (result_string[0] == '{')
                {
                    result_string = result_string.Substring(1);
                    int index = result_string.IndexOf('}');
                    if (index > 0)
                    {
                        string order_id = result_string.Substring(0, index);
                        if (index < result_string.Length - 1) message = result_string.Substring(index + 1);

                        // TryParse sets result to 0 on failure, so -1 is assigned again to keep
                        // the failure value.
                        if (!long.TryParse(order_id, out result))
                        {
                            result = -1;
                        }
                    }
                }
                else message = result_string;
            }
            catch (Exception) { }

            return result;
        }

        /// <summary>
        /// Stop order
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="sign"></param>
        /// <param name="quantity"></param>
        /// <param name="limit_price"></param>
        /// <param name="stop_price"></param>
        /// <param name="bGoodTillDate"></param>
        /// <param name="date"></param>
        /// <param name="account"></param>
        /// <param name="program"></param>
        /// <param name="message"></param>
        /// <param name="bForex"></param>
        /// <param name="bAllOrNothing"></param>
        public long OrderStopExecute(string symbol, string sign, int quantity, decimal limit_price, decimal stop_price, bool bGoodTillDate, DateTime date,
            string account, string program, out string message, bool bForex = false, bool bAllOrNothing = false)
        {
            // Same flow as OrderExecute, except that the stop price is actually sent: as the stop
            // argument on forex, and alongside the limit price on regular orders. The reply is
            // parsed the same way, and all exceptions are swallowed, giving -1.
            long result = -1;
            message = "";
            Uri addr;

            // Execute order
            try
            {
                string limit;
                string stop;

                if (bForex)
                {
                    // As in OrderExecute, setting bGoodTillDate on a forex order returns -1
                    // without a request.
                    if (!bGoodTillDate)
                    {
                        // Use system's separator
                        limit = string.Format("{0}", limit_price);
                        stop = string.Format("{0}", stop_price);
                        stop = stop.Replace(',', '.');
                        // Unlike OrderExecute, the forex URL built next carries both the limit and
                        // the stop text.
                        limit = limit.Replace(',', '.');

                        // http://127.0.0.1:12366/?methodName=insertForexOrder&arg=[simbolo]&arg=[verso(C|V)]&arg=[quantità]&arg=[TON/EOC]&arg=[limit]&arg=[stop]&arg=[ask|bid]&arg=[nomeprogramma]&arg=
                        addr = new Uri(string.Format("http://127.0.0.1:12366/?methodName=insertForexOrder&arg={0}&arg={1}&arg={2}&arg={3}&arg={4}&arg={5}&arg={6}&arg={7}",
                            symbol, sign, quantity, bAllOrNothing ? "TON" : "EOC", limit, stop, sign == "C" ? "bid" : "ask", program));
                    }
                    else
                    {
                        message = "GTC orders are the only valid for FOREX market";
                        return -1;
                    }
                }
                else
                {
                    // Use system's separator
                    limit = string.Format("{0}", limit_price);
                    stop = string.Format("{0}", stop_price);
                    stop = stop.Replace(',', '.');
                    // Both prices are sent with '.' as the decimal mark, so the regular request
                    // carries the real stop in its fifth argument.
                    limit = limit.Replace(',', '.');

                    // insertOrderAdvanced&arg=[simbolo]&arg=[verso(C|V)]&arg=[quantità]&arg=[limit]&arg=[stop]&arg=[durata]&arg=[scadenza in formato"DD/MM/YYYY"]
                    // &arg=[Iceberg]&arg=[ClickAndTrade]&arg=[account]&arg=[nomeprogramma]&arg=
                    addr = new Uri(string.Format("http://localhost:12366/?methodName=insertOrderAdvanced&arg={0}&arg={1}&arg={2}&arg={3}&arg={4}&arg={5}&arg={6}&arg={7}&arg={8}&arg={9}",
                        symbol, sign, quantity, limit, stop, bGoodTillDate ? $"{date.Day}/{date.Month}/{date.Year}"
                        : string.Empty, 0, 0, account, program));
                }
                Main.LogDebug("Execute order {0}", addr.ToString());

                // Execute request
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(addr);
                req.KeepAlive = false;

                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                Stream sstreamResponse = resp.GetResponseStream();

                // Parse response
                StreamReader reader = new StreamReader(sstreamResponse);
                string result_string = reader.ReadToEnd();

                // An empty body makes this index throw; the catch then leaves -1 and an empty
                // message.
                if (result_string[0] == '{')
                {
                    result_string = result_string.Substring(1);
                    int index = result_string.IndexOf('}');
                    if (index > 0)
                    {
                        string order_id = result_string.Substring(0, index);
                        if (index < result_string.Length - 1) message = result_string.Substring(index + 1);

                        if (!long.TryParse(order_id, out result))
                        {
                            result = -1;
                        }
                    }
                }
                else message = result_string;
            }
            catch (Exception) { }

            return result;
        }
        #endregion
    }
}
