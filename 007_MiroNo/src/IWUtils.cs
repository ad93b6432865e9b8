/*
 * Converts between the IW instrument and exchange codes and the IxteTo.DataFeeds categories and
 * exchange names, keeps per-user settings under one registry key, and parses numbers and dates
 * from feed text. The static constructor runs once before any member is used. It fixes a default
 * root folder, then reads the install folder from the registry, fills three lookup tables, and
 * finally loads symbols.txt from that folder into fixed_symbol_cache. After the constructor,
 * nothing in this class writes the tables again, but GetExchangeList and GetCategoryList hand out
 * the shared instances themselves. IWParser stands apart: it parses decimals with culture
 * fallbacks and dates with fixed day-first patterns, and it copies bars into the extended bar
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxteTo.DataFeeds;
using static SiAuto;
using System.Reflection;
using System.IO;
using Microsoft;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Globalization;

namespace MiroNo
{
    public static class IWUtils
    {
        #region Declarations

        /// <summary>
        /// Set by the static constructor through ReadSettings' out parameter; the bDebug parameters
        /// of both ReadSettings overloads hide this field inside those methods.
        /// </summary>
        private static bool bDebug = false;
        /// <summary>
        /// Display names keyed by IW exchange code, e.g. "LSE" gives "LSE (London)"; handed to
        /// callers by GetExchangeList.
        /// </summary>
        private static Dictionary<string, string> IWExchanges = new Dictionary<string, string>();
        /// <summary>
        /// Display names keyed by IW category code; its keys are also the fallback list in
        /// GetIWCategory's default branch.
        /// </summary>
        private static Dictionary<string, string> IWCategories = new Dictionary<string, string>();
        /// <summary>
        /// IW exchange code to platform exchange name, used in both directions by GetTsExchange and
        /// GetIWExchange.
        /// </summary>
        private static Dictionary<string, string> IWTOTSExchanges = new Dictionary<string, string>();
        /// <summary>
        /// Filled from symbols.txt by the static constructor and keyed by symbol; the concurrent
        /// dictionary lets other threads read it while writers use the same instance.
        /// </summary>
        public static System.Collections.Concurrent.ConcurrentDictionary<string, LannoViaSymbolEx> fixed_symbol_cache
                                = new System.Collections.Concurrent.ConcurrentDictionary<string, LannoViaSymbolEx>();

        //default settings
        private static string user_name = "someuser"; //placeholder
        //default app id
        private static string program_id = "EXTIN";

        // Settings Keys
        private static string m_registry_key = "Software\\IxteTo\\MultiCharts\\Datafeeds\\LannoVia";

        /// <summary>
        /// Assigned only in the static constructor, and assigned before ReadSettings runs there,
        /// because ReadSettings uses it as the default for the "path" value.
        /// </summary>
        private static readonly string s_default_root_path;

        #endregion

        #region Ctor
        /// <summary>
        /// static
        /// </summary>
        static IWUtils()
        {
            // Folder of the running assembly; if it does not already contain "\LannoVia AT", that
            // subfolder is appended with a trailing backslash, e.g. "C:\MC\Plugins" becomes
            // "C:\MC\Plugins\LannoVia AT\".
            s_default_root_path = Path.GetFullPath(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            // The check is case-sensitive, so a folder named "\lannovia at" still gets the
            // subfolder appended.
            if (!s_default_root_path.Contains("\\LannoVia AT"))
            {
                s_default_root_path += "\\LannoVia AT\\";
            }
            string loghost, installDir;
            // Only installDir is used below; the log host value is read here and then dropped.
            ReadSettings(out bDebug, out loghost, out installDir);
            //IWExchanges
            IWExchanges["AMS"] = "AMS (Amsterdam)";
            IWExchanges["AMX"] = "AMX (Amex)";
            IWExchanges["ASE"] = "ASE (Athens)";
            IWExchanges["ASX"] = "ASX (Australia)";
            IWExchanges["ATX"] = "ATX (Vienna)";
            IWExchanges["BEL"] = "BEL (Bruxelles)";
            IWExchanges["BVL"] = "BVL (Lisbon)";
            IWExchanges["CBF"] = "CBOT (Commodity, CHI)";
            IWExchanges["CHI"] = "Chi-X (pan-European equity)";
            IWExchanges["CME"] = "CME (Globex, CHI)";
            IWExchanges["CMF"] = "CME (Commodity, CHI)";
            IWExchanges["COM"] = "COMEX (Comex)";
            IWExchanges["DER"] = "DER (Idem)";
            IWExchanges["ICE"] = "ICE (The ICE)";
            IWExchanges["EUX"] = "Eurex (Derivatives Frankfurt)";
            IWExchanges["EWX"] = "EWX (Euwax-Stuttgart)";
            IWExchanges["HEX"] = "HEX (Finland)";
            IWExchanges["HMT"] = "HiMtf (Hi-Mtf)";
            IWExchanges["IBX"] = "IBX (Spain (equities))";
            IWExchanges["IOX"] = "IOX (Dublin)";
            IWExchanges["JPN"] = "JPN (Japan)";
            IWExchanges["KFX"] = "KFX (Copenaghen)";
            IWExchanges["LIF"] = "Euronext.Liffe (Derivatives London)";
            IWExchanges["LSE"] = "LSE (London)";
            IWExchanges["MTA"] = "MTA (MTA Milan)";
            IWExchanges["NAR"] = "Nyse Arca (NYSE Arca)";
            IWExchanges["NDQ"] = "NDQ (Nasdaq)";
            IWExchanges["NYB"] = "NYBOT (Derivatives Nybot)";
            IWExchanges["NYM"] = "NYMEX (Commodity NY)";
            IWExchanges["NYS"] = "NYS (Nyse)";
            IWExchanges["OBX"] = "OBX (Oslo)";
            IWExchanges["OCC"] = "OCC (Usa Options)";
            IWExchanges["PAD"] = "Euronext.Liffe (Paris)";
            IWExchanges["TLX"] = "Mercato TLX (TLX ed EuroTLX)";
            IWExchanges["MOT"] = "M.O.T. (Telematic Bond Securities Market)";
            IWExchanges["MEF"] = "MEFF (Derivatives Madrid)";
            IWExchanges["OMX"] = "OMX (Stockholm)";
            IWExchanges["SBF"] = "SBF (Paris)";
            IWExchanges["MCW"] = "SEDEX (Sedex – Italian Market)";
            IWExchanges["SMI"] = "SMI (Swiss)";
            IWExchanges["STU"] = "STU (Stuttgart Stock Exchange)";
            IWExchanges["VTX"] = "VTX (Virt-X F)";


            //IWCategories
            IWCategories["1"] = "Stock";
            IWCategories["11"] = "Index";
            IWCategories["12"] = "FundShare";
            IWCategories["15"] = "Future";
            IWCategories["16"] = "OptionOnIndex";
            IWCategories["17"] = "OptionOnStocks";
            IWCategories["19"] = "FutureOnStock";
            IWCategories["2"] = "Bond";
            IWCategories["26"] = "Covered Warrant/Certificate";
            IWCategories["3"] = "Convertible";
            IWCategories["4"] = "StateBond";
            IWCategories["7"] = "Rights";
            IWCategories["71"] = "Continuous";
            IWCategories["8"] = "Warrant/CoveredWarrant";
            IWCategories["CM"] = "Future on Commodities";
            IWCategories["ETF"] = "ETF";
            IWCategories["FOREX"] = "FOREX";//FOREXSPOT

            //TOTS Exchanges
            IWTOTSExchanges["AMS"] = "ASE";
            IWTOTSExchanges["AMX"] = "AMEX";
            IWTOTSExchanges["ASE"] = "ATASE";
            IWTOTSExchanges["ASX"] = "ASX";
            IWTOTSExchanges["ATX"] = "VIESE";
            IWTOTSExchanges["BEL"] = "BRUSE";
            IWTOTSExchanges["BVL"] = "LISSE";
            IWTOTSExchanges["CBF"] = "CBOT";
            IWTOTSExchanges["CHI"] = "XETRA";
            IWTOTSExchanges["CME"] = "GLOBEX";
            IWTOTSExchanges["CMF"] = "CME";
            IWTOTSExchanges["COM"] = "COMEX";
            IWTOTSExchanges["DER"] = "IDEM";
            IWTOTSExchanges["ICE"] = "ICE";
            IWTOTSExchanges["EUX"] = "EUREX";
            IWTOTSExchanges["EWX"] = "SWB";
            IWTOTSExchanges["HEX"] = "HSE";
            IWTOTSExchanges["HMT"] = "MATIFF";
            IWTOTSExchanges["IBX"] = "IBIS";
            IWTOTSExchanges["IOX"] = "IRISE";
            IWTOTSExchanges["JPN"] = "TSEI";
            IWTOTSExchanges["KFX"] = "CSEI";
            IWTOTSExchanges["LIF"] = "LIFFE";
            IWTOTSExchanges["LSE"] = "LSE";
            IWTOTSExchanges["MTA"] = "MCEDB";
            IWTOTSExchanges["NAR"] = "ARCA";
            IWTOTSExchanges["NDQ"] = "NASDAQ";
            IWTOTSExchanges["NYB"] = "NYBOT";
            IWTOTSExchanges["NYM"] = "NYMEX";
            IWTOTSExchanges["NYS"] = "NYSE";
            IWTOTSExchanges["OBX"] = "OSL";
            IWTOTSExchanges["OCC"] = "OPRA";
            IWTOTSExchanges["PAD"] = "PAR";
            IWTOTSExchanges["TLX"] = "UNDEF";
            IWTOTSExchanges["MOT"] = "UNDEF";
            IWTOTSExchanges["MEF"] = "MEFF";
            IWTOTSExchanges["OMX"] = "OMS";
            IWTOTSExchanges["SBF"] = "SBF";
            IWTOTSExchanges["MCW"] = "UNDEF";
            IWTOTSExchanges["SMI"] = "SWEI";
            IWTOTSExchanges["STU"] = "DBX";
            IWTOTSExchanges["VTX"] = "VIRTX";
            IWTOTSExchanges["FOREX"] = "FOREX";//FOREXSPOT
            //cache fixed symbols
            IWParser p = new IWParser();
            try
            {
                // If the file is missing or unreadable, the exception goes to the outer catch,
                // which logs it and leaves fixed_symbol_cache empty.
                TextReader reader = new StreamReader(installDir + "\\symbols.txt");
                if (reader != null)
                {
                    // The whole file is read at once and then split into lines. Empty lines are
                    // skipped, and each other line becomes one cache entry.
                    StringReader sr = new StringReader(reader.ReadToEnd());
                    string line = null;
                    do
                    {
                        line = sr.ReadLine();
                        if (line != null && line.Length>0)
                        {
                            LannoViaSymbolEx tmp = new LannoViaSymbolEx();
                            // Position of the field being read: 0 symbol, 1 description, 2
                            // exchange, 3 category, 4 price scale, 5 point value, 6 daily limit, 7
                            // min movement. Any field past 7 is read and ignored.
                            int index = 0;
                            int
                            pos = 0;
                            do
                            {
                                try
                                {
                                    // Each field counts only when a ';' closes it. When no ';' is
                                    // left, pos is -1 and the loop ends, so any text after the
                                    // last ';' is dropped.
                                    pos = line.IndexOf(';');
                                    if (pos > -1)
                                    {
                                        string s = line.Substring(0, pos);
                                        if (s != null && s.Length > 0)
                                        {
                                            // With an empty character array, TrimStart and TrimEnd
                                            // remove whitespace, so " CME " becomes "CME".
                                            s = s.TrimStart(new char[0]);
                                            s = s.TrimEnd(new char[0]);
                                        }
                                        switch (index)
                                        {
                                            case 0:
                                                tmp.symbol = s;
                                                break;
                                            case 1:
                                                tmp.description = s;
                                                break;
                                            case 2:
                                                tmp.exchange = s;
                                                break;
                                            case 3:
                                                // The field holds the integer value of a
                                                // SymbolCategory, and the first IW code for it is
                                                // kept; for example, Futures maps to "15" rather
                                                // than "19" or "CM".
                                                tmp.category = GetIWCategory((SymbolCategory)Int32.Parse(s)).FirstOrDefault();
                                                break;
                                            case 4:
                                                tmp.price_scale = (PriceScaleCodes)Int32.Parse(s);
                                                break;
                                            case 5:
                                                tmp.point_value = p.Parse(s);
                                                break;
                                            case 6:
                                                tmp.daily_limit = p.Parse(s);
                                                break;
                                            case 7:
                                                tmp.min_movement = p.Parse(s);
                                                break;
                                        }
                                        // The consumed field and its ';' are cut off the front.
                                        // For example, "ES;E-mini;CME;1;2;50;0;0.25;" is read as
                                        // eight fields, while the same text without the final ';'
                                        // loses the 0.25.
                                        if (pos < line.Length - 1)
                                        {
                                            line = line.Substring(pos + 1);
                                            ++index;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // When one field fails to parse, the rest of that line is
                                    // skipped, but the partly filled record is still stored by the
                                    // next statement.
                                    break;
                                }
                            }
                            while (pos >= 0);//load all symbols
                            // If the same symbol appears twice, the later line replaces the
                            // earlier entry.
                            fixed_symbol_cache[tmp.symbol] = tmp;
                        }
                    }
                    while (line != null);
                }
            }
            catch (Exception e)
            {
                // An exception here ends loading, and the lines already stored stay in the cache.
                Main.LogException(e);
            }           
        }
        #endregion

        #region Methods

        #region Settings

        /// <summary>
        /// Returns true once the key is opened or created, even if reading its values failed.
        /// Values that could not be read keep their empty defaults.
        /// </summary>
        public static bool ReadSettings(out string UserName, out string AppID, out bool bDebug)
        {
            bool result = false;
            UserName = "";
            AppID = "";
            bDebug = false;
            try
            {
                RegistryKey key = null;
                // If the key does not exist yet, it is created, so a first run finds an empty key
                // and the code defaults apply.
                key = Registry.CurrentUser.OpenSubKey(m_registry_key, RegistryKeyPermissionCheck.Default, RegistryRights.QueryValues | RegistryRights.SetValue);

                if (key == null)
                    key = Registry.CurrentUser.CreateSubKey(m_registry_key);
                if (key != null)
                {
                    try
                    {
                        // When a value exists but is not a string, the as-cast returns null
                        // instead of throwing.
                        UserName = key.GetValue("UserId", user_name) as string;
                        AppID = key.GetValue("ProgramId", program_id) as string;
                        // Debug is read last because of how it fails. When it is absent, the
                        // default is a boxed bool, the Int32 cast throws, and the catch leaves
                        // bDebug false. UserName and AppID were already set, so they are kept.
                        bDebug = (Int32)key.GetValue("Debug", false) != 0;
                    }
                    catch (Exception e)
                    {

                    }
                    result = true;
                }
            }
            catch (Exception e)
            {

            }
            return result;
        }

        /// <summary>
        /// Works like the other overload but reads the log host and install folder instead of the
        /// user and program ids; the static constructor calls this one.
        /// </summary>
        public static bool ReadSettings(out bool bDebug, out string Loghost, out string InstallDir)
        {
            bool result = false;
            Loghost = "";
            InstallDir = "";
            bDebug = false;
            try
            {
                RegistryKey key = null;
                key = Registry.CurrentUser.OpenSubKey(m_registry_key, RegistryKeyPermissionCheck.Default, RegistryRights.QueryValues | RegistryRights.SetValue);

                if (key == null)
                    key = Registry.CurrentUser.CreateSubKey(m_registry_key);
                if (key != null)
                {
                    try
                    {
                        Loghost = key.GetValue("Loghost", "127.0.0.1") as string;
                        // When "path" is not set, the default is the assembly-based root computed
                        // in the static constructor.
                        InstallDir = key.GetValue("path", s_default_root_path) as string;
                        bDebug = (Int32)key.GetValue("Debug", false) != 0;
                    }
                    catch (Exception e)
                    {

                    }
                    result = true;
                }
            }
            catch (Exception e)
            {

            }
            return result;
        }

        /// <summary>
        /// Writes both ids as string values under the settings key. Returns false when the key
        /// can't be opened or created, or when a write throws.
        /// </summary>
        public static bool SaveSettings(string UserName, string AppID)
        {
            bool result = false;
            try
            {
                RegistryKey key = null;
                // Only SetValue rights are requested, which is enough for the two writes below.
                key = Registry.CurrentUser.OpenSubKey(m_registry_key, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.SetValue);

                if (key == null)
                    key = Registry.CurrentUser.CreateSubKey(m_registry_key);
                if (key != null)
                {
                    key.SetValue("UserId", UserName, RegistryValueKind.String);
                    key.SetValue("ProgramId", AppID, RegistryValueKind.String);
                    result = true;
                }
            }
            catch (Exception e)
            {

            }
            return result;
        }


        #endregion

        #region Symbols

        public static Dictionary<string, string> GetExchangeList()
        {
            // The shared dictionary itself is returned, so a caller's changes are seen by every
            // other caller.
            return IWExchanges;
        }

        public static Dictionary<string, string> GetCategoryList()
        {
            return IWCategories;
        }

        /// <summary>
        /// For the future categories ("15", "19", "CM"), the last two characters are dropped from
        /// the symbol; any other category returns it unchanged.
        /// </summary>
        public static string GetRoot(string symbol, string category)
        {
            string s = symbol;
            if (category == "15" || category == "19" || category=="CM")
            {
                // Example: "ABCD12" becomes "ABCD". The symbol needs at least two characters, or
                // Substring throws.
                s = symbol.Substring(0, symbol.Length - 2);
            }
            return s;
        }

        /// <summary>
        /// Maps one platform category to every IW category code that falls under it. Callers that
        /// need one code take the first entry.
        /// </summary>
        public static List<string> GetIWCategory(SymbolCategory category)
        {
            List<string> s = new List<string>();
            switch ((IxteTo.DataFeeds.SymbolCategory)category)
            {
                case SymbolCategory.Futures:
                    s.Add("15");
                    s.Add("19");
                    s.Add("CM");//future on commodities
                    break;
                // Both option kinds map to "16", but GetTsCategory maps "16" back only to
                // IndexOption, so a CurrencyOption does not round-trip.
                case SymbolCategory.CurrencyOption:
                case SymbolCategory.IndexOption:
                    s.Add("16");
                    break;
                case SymbolCategory.StockOption:
                    s.Add("17");
                    break;
                case SymbolCategory.Stocks:
                    s.Add("1");
                    break;
                case SymbolCategory.Forex:
                    s.Add("FOREX");
                    break;
                case SymbolCategory.Bond:
                    s.Add("2");
                    break;
                // Index collects every IW code that the other cases don't claim, which matches
                // GetTsCategory's Index default for those codes.
                case SymbolCategory.Index:
                    s.Add("11");
                    s.Add("12");
                    s.Add("26");
                    s.Add("3");
                    s.Add("4");
                    s.Add("7");
                    s.Add("71");
                    s.Add("8");
                    s.Add("ETF");
                    break;
                default:
                    // An unmapped platform category matches every IW code.
                    s.AddRange(IWCategories.Keys);
                    break;
            }
            return s;
        }

        /// <summary>
        /// Reverse of GetIWCategory: any code not matched below, including null, "ETF" and "26",
        /// falls back to Index.
        /// </summary>
        public static SymbolCategory GetTsCategory(string category)
        {
            SymbolCategory cat = SymbolCategory.Index;
            if (category == "15" || category == "19" || category=="CM")
            {
                cat = SymbolCategory.Futures;
            }
            else if (category == "16")
            {
                cat = SymbolCategory.IndexOption;
            }
            else if (category == "17")
            {
                cat = SymbolCategory.StockOption;
            }
            else if (category == "1")
            {
                cat = SymbolCategory.Stocks;
            }
            else if (category == "11")
            {
                cat = SymbolCategory.Index;
            }
            else if (category == "2")
            {
                cat = SymbolCategory.Bond;
            }
            else if (category == "FOREX")
            {
                cat = SymbolCategory.Forex;
            }
            return cat;
        }

        /// <summary>
        /// Linear scan by value that can return several codes: "UNDEF" gives TLX, MOT and MCW,
        /// "ASE" gives only "AMS", and an unknown name gives an empty list.
        /// </summary>
        public static List<string> GetIWExchange(string exchange)
        {
            List<string> s = new List<string>();
            s = IWTOTSExchanges.Where(pair => pair.Value == exchange).Select(p => p.Key).ToList();
            return s;
        }

        /// <summary>
        /// Forward lookup that returns the input unchanged when the code is unknown; a null
        /// exchange makes TryGetValue throw.
        /// </summary>
        public static string GetTsExchange(string exchange)
        {
            string s = null;
            if(!IWTOTSExchanges.TryGetValue(exchange,out s))
            {
                s = exchange;
            }
            return s;
        }


        #endregion

        #region Accounts
        
        /// <summary>
        /// Joins alias and number with a comma in the form that GetAccountNumber splits apart.
        /// </summary>
        public static string CreateAccountName(IWAccount account)
        {
            return account.alias + "," + account.number;
        }

        public static string GetAccountNumber(string accountAlias)
        {
            string alias = accountAlias;
            int index = alias.IndexOf(',');
            // Takes the text after the first comma only when that comma is neither first nor last.
            // "Main,12345" gives "12345", while ",12345" and "Main," come back unchanged, and
            // "A,B,1" gives "B,1".
            if (index > 0 && index < alias.Length-1)
            {
                alias = alias.Substring(index+1);
            }
                return alias;
        }

        #endregion

        #endregion

    }

    /// <summary>
    /// Holds fixed formats so that feed text parses the same way whatever the machine's culture.
    /// </summary>
    public class IWParser
    {
        private DateTimeFormatInfo info;
        private NumberFormatInfo n_info;

        public IWParser()
        {
            // A new DateTimeFormatInfo is culture-independent, so only the two patterns set here
            // differ from invariant defaults.
            info = new DateTimeFormatInfo();
            //time provided by Open API
            info.LongTimePattern = "HH:mm:ss";
            //EOS OE sends cweb date 
            info.ShortDatePattern = "dd/MM/yyyy";
            //numeric format
            n_info = new NumberFormatInfo();
            // The first decimal attempt uses '.' as the decimal point and an empty group
            // separator.
            n_info.NumberDecimalSeparator = ".";
            n_info.NumberGroupSeparator = "";
        }

        /// <summary>
        /// Tries "." decimal format, then the current culture, then swaps '.' and ',' and retries;
        /// returns 0 if all fail, so 0 also means unparseable. The second attempt accepts no group
        /// separator, so "1,5" on an English system becomes 1.5 on the third attempt.
        /// </summary>
        public decimal Parse(string tmp)
        {
            decimal result = new decimal(0);
            try
            {
                result = decimal.Parse(tmp, n_info);
            }
            catch (Exception e)
            {
                try
                {
                    result = decimal.Parse(tmp, NumberStyles.Number & ~NumberStyles.AllowThousands, System.Globalization.NumberFormatInfo.CurrentInfo);
                }
                catch (Exception ex)
                {
                    // Last attempt: the separator that is present is swapped for the other one,
                    // and the string is parsed with the current culture's default number style. If
                    // that also throws, the result stays 0.
                    if (tmp.IndexOf('.') > -1)
                    {
                        tmp = tmp.Replace('.', ',');
                    }
                    else
                    {
                        tmp = tmp.Replace(',', '.');
                    }
                    try
                    {
                        result = decimal.Parse(tmp);
                    }
                    catch (Exception ex1)
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false on failure and sets d to the current UTC time rather than a default value,
        /// so callers must check the return value and not judge by d.
        /// </summary>
        public bool Parse(string tmp,out DateTime d)
        {
            bool result = false;
            try
            {
                if (DateTime.TryParse(tmp, info, System.Globalization.DateTimeStyles.None, out d))
                {
                    result = true;
                }
                else
                {
                    // A parsed value has DateTimeKind.Unspecified, but this fallback has
                    // DateTimeKind.Utc.
                    d = DateTime.UtcNow;
                }
            }
            catch (Exception e)
            {
                d = DateTime.UtcNow;
            }
            return result;
        }

        /// <summary>
        /// Copies every SBar field one by one; OpenInterest is always 0 because SBar has no such
        /// value to copy.
        /// </summary>
        public SBarEx BarToBarEx(SBar bar)
        {
            return new SBarEx()
            {
                Close = bar.Close,
                Date = bar.Date,
                DownTicks = bar.DownTicks,
                DownVolume = bar.DownVolume,
                High = bar.High,
                Low = bar.Low,
                Open = bar.Open,
                OpenInterest = 0,
                Status = bar.Status,
                Time = bar.Time,
                TotalTicks = bar.TotalTicks,
                TotalVolume = bar.TotalVolume,
                UnchangedTicks = bar.UnchangedTicks,
                UnchangedVolume = bar.UnchangedVolume,
                UpTicks = bar.UpTicks,
                UpVolume = bar.UpVolume
            };
        }
    }
}
