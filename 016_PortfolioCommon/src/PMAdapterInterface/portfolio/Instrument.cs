/*
 * Holds the full description of one chart instrument as a mutable, serializable value type. It
 * covers symbol identity, bar resolution, session, volume and chart-building options, and contract
 * figures such as strike, margin and point value. It converts to and from SymbolInfo but carries
 * only the fields SymbolInfo's constructor takes, so contract figures are lost on a round trip.
 * Equality and hashing cover all twenty-two fields. check_resolutuion and its helper
 * check_chart_type rewrite the resolution and line-break count in place and signal a change or
 * check by returning false.
 */
using System;
using ZendeDor;

namespace PMAdapterInterface.portfolio
{

    [Serializable]
    public struct Instrument : IEquatable<Instrument>
    {
        private string m_name;
        private string m_datafeed;
        private string m_exchange;
        private ESymbolCategory m_category;
        private Resolution m_resolution;
        private string m_root;
        private string m_description;
        private DateTime m_expiration;
        private RequestTimeZone m_timezone;
        private RequestQuoteField m_quote_field;
        private string m_session_name;
        private double m_strike_price;
        private OptionType m_option_type;
        private BuildVolumeOn m_bvo;
        private double m_margin;
        private double m_price_scale;
        private double m_big_point_value;
        private double m_min_move;
        private bool m_build_day_from_minutes;
        private bool m_break_on_session;
        /// <summary>
        /// Number of line breaks for a line-break chart; check_chart_type clamps it to 1..100000
        /// when ChartType is the line-break type.
        /// </summary>
        private int m_line_breaks;
        /// <summary>
        /// Kept as int and cast to ZendeDor.ChartType only inside check_chart_type; AsSymbolInfo
        /// passes it through unchanged.
        /// </summary>
        private int m_chart_type;
        

        /// <summary>
        /// Sets LineBreaks to 3 rather than the 0 of a bare struct; every other field keeps its
        /// default from this().
        /// </summary>
        public Instrument(string name, string dataFeed)
            : this()
        {
            Name = name;
            DataFeed = dataFeed;
            LineBreaks = 3;
        }
        /// <summary>
        /// True when either Name or DataFeed is null or empty, so an Instrument built with
        /// Instrument(name) is always Empty.
        /// </summary>
        public bool Empty
        {
            get { return string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(DataFeed); }
        }

        /// <summary>
        /// Copies only the SymbolInfo fields that have a counterpart here. Root, Description,
        /// Expiration, TimeZone and the contract numbers stay at their defaults. Integer codes are
        /// cast straight to the enums with no range check.
        /// </summary>
        public Instrument(SymbolInfo _si)
            : this()
        {
            Name = _si.Name_;
            DataFeed = _si.DataFeed_;
            Exchange = _si.Exchange_;
            Category = (ESymbolCategory)_si.Category_;
            Resolution = new Resolution((EResolution)_si.Resolution_.Type_, (UInt32)_si.Resolution_.Size_);
            QuoteField = (RequestQuoteField)_si.FieldType_;
            // Session type 0 means no session (empty name) and 1 the fixed name "24 Hour". Any
            // other code takes the name from SymbolInfo, and AsSymbolInfo later reports that case
            // as 100.
            switch (_si.SessionType_)
            {
                case 0:
                    SessionName = "";
                    break;
                case 1:
                    SessionName = "24 Hour";
                    break;
                default:
                    SessionName = _si.SessionName_;
                    break;
            }
            BVO = (BuildVolumeOn)_si.VolumeType_;
            BuildDayFromMinutes = _si.BuildDayFromMinutes_;
            BreakOnSession = _si.BreakOnSession_;
            LineBreaks = _si.LineBreaks_;
            ChartType = _si.ChartType_;
        }
        /// <summary>
        /// Builds a new SymbolInfo on every read, so changes made to the result do not flow back
        /// into this instrument.
        /// </summary>
        public SymbolInfo AsSymbolInfo
        {
            get
            {
                int session_type = 0;
                string session_name = "";
                // Reverses the session switch in the SymbolInfo constructor: null or empty gives
                // type 0, "24 Hour" gives 1, and any other name gives 100 plus the name. A
                // SymbolInfo with session type 5 and name "X" therefore comes back as type 100
                // with "X".
                if (!string.IsNullOrEmpty(SessionName))
                {
                    if ("24 Hour" == SessionName)
                        session_type = 1;
                    else
                    {
                        session_type = 100;
                        session_name = SessionName;
                    }
                }
                return new SymbolInfo(Name, DataFeed, Exchange, (int)Category, new SymbolInfo.Resolution((int)Resolution.Type, (int)Resolution.Size), (int)QuoteField, session_type, session_name, (int)BVO, BuildDayFromMinutes, BreakOnSession, LineBreaks, ChartType);
            }
        }

        /// <summary>
        /// Assigns every field, so unlike Instrument(name, dataFeed) LineBreaks takes exactly the
        /// value passed, including 0.
        /// </summary>
        public Instrument(string name, string dataFeed, string exchange, ESymbolCategory category, Resolution resolution, string root, string description, DateTime expiration, RequestTimeZone timeZone, RequestQuoteField quoteField, string sessionName, double strikePrice, OptionType optionType, BuildVolumeOn bvo, double margin, double priceScale, double bigPointValue, double minMove, bool buildDayFromMinutes, bool breakOnSession, int lineBreaks, int chartType) : this()
        {
            Name = name;
            DataFeed = dataFeed;
            Exchange = exchange;
            Category = category;
            Resolution = resolution;
            Root = root;
            Description = description;
            Expiration = expiration;
            TimeZone = timeZone;
            QuoteField = quoteField;
            SessionName = sessionName;
            StrikePrice = strikePrice;
            OptionType = optionType;
            BVO = bvo;
            Margin = margin;
            PriceScale = priceScale;
            BigPointValue = bigPointValue;
            MinMove = minMove;
            BuildDayFromMinutes = buildDayFromMinutes;
            BreakOnSession = breakOnSession;
            LineBreaks = lineBreaks;
            ChartType = chartType;
        }

        /// <summary>
        /// Chains to Instrument(name, dataFeed) with an empty feed, so LineBreaks is 3 and Empty is
        /// true.
        /// </summary>
        public Instrument(string name) : this(name, "") { }

        #region IEquatable

        /// <summary>
        /// Strings compare by ordinal value with two nulls equal, and doubles use double.Equals, so
        /// two NaN values match. A null and an empty string differ: SessionName null is not equal
        /// to SessionName "".
        /// </summary>
        public bool Equals(Instrument other)
        {
            return string.Equals(Name, other.Name) && string.Equals(DataFeed, other.DataFeed) && 
                string.Equals(Exchange, other.Exchange) && Category.Equals(other.Category) && 
                Resolution.Equals(other.Resolution) && string.Equals(Root, other.Root) && 
                string.Equals(Description, other.Description) && Expiration.Equals(other.Expiration) && 
                TimeZone.Equals(other.TimeZone) && QuoteField.Equals(other.QuoteField) && 
                string.Equals(SessionName, other.SessionName) && StrikePrice.Equals(other.StrikePrice) && 
                OptionType.Equals(other.OptionType) && BVO.Equals(other.BVO) && Margin.Equals(other.Margin) && 
                PriceScale.Equals(other.PriceScale) && BigPointValue.Equals(other.BigPointValue) && 
                MinMove.Equals(other.MinMove) && BuildDayFromMinutes.Equals(other.BuildDayFromMinutes) && 
                BreakOnSession.Equals(other.BreakOnSession) && LineBreaks.Equals(other.LineBreaks) && 
                ChartType.Equals(other.ChartType);
        }

        /// <summary>
        /// Only a boxed Instrument can be equal; null or any other type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is Instrument && Equals((Instrument) obj);
        }

        /// <summary>
        /// Hashes the same fields Equals compares, multiplying by 397 and XOR-ing in the next
        /// field's hash at each step. unchecked lets the multiplication wrap on overflow instead of
        /// throwing in a checked build. Null strings contribute 0, consistent with null-safe string
        /// equality.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (DataFeed != null ? DataFeed.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Exchange != null ? Exchange.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Category.GetHashCode();
                hashCode = (hashCode*397) ^ Resolution.GetHashCode();
                hashCode = (hashCode*397) ^ (Root != null ? Root.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Description != null ? Description.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Expiration.GetHashCode();
                hashCode = (hashCode*397) ^ TimeZone.GetHashCode();
                hashCode = (hashCode*397) ^ QuoteField.GetHashCode();
                hashCode = (hashCode*397) ^ (SessionName != null ? SessionName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ StrikePrice.GetHashCode();
                hashCode = (hashCode*397) ^ OptionType.GetHashCode();
                hashCode = (hashCode*397) ^ BVO.GetHashCode();
                hashCode = (hashCode*397) ^ Margin.GetHashCode();
                hashCode = (hashCode*397) ^ PriceScale.GetHashCode();
                hashCode = (hashCode*397) ^ BigPointValue.GetHashCode();
                hashCode = (hashCode*397) ^ MinMove.GetHashCode();
                hashCode = (hashCode*397) ^ BuildDayFromMinutes.GetHashCode();
                hashCode = (hashCode*397) ^ BreakOnSession.GetHashCode();
                hashCode = (hashCode*397) ^ LineBreaks.GetHashCode();
                hashCode = (hashCode*397) ^ ChartType.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Value equality through Equals, not reference identity.
        /// </summary>
        public static bool operator ==(Instrument left, Instrument right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Instrument left, Instrument right)
        {
            return !left.Equals(right);
        }

        #endregion

        /// <summary>
        /// The listed minute, tick, volume, point-and-figure, Renko, Kagi, line-break and range
        /// types count as intraday; day and every other type return false.
        /// </summary>
        public static bool IsIntradayResolutuin(EResolution _type)
        {
            switch (_type)
            {
                case EResolution.eRESOLUTION_MINUTE:
                case EResolution.eRESOLUTION_MINUTE_TICK:
                case EResolution.eRESOLUTION_MINUTE_VOLUME:
                case EResolution.eRESOLUTION_POINT_AND_FIGURE:
                case EResolution.eRESOLUTION_RENKO:
                case EResolution.eRESOLUTION_KAGI:
                case EResolution.eRESOLUTION_LINEBREAKS:
                case EResolution.eRESOLUTION_RANGE:

                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true when nothing needed checking, and returns true for bar charts and unknown
        /// chart types. Line-break charts clamp LineBreaks to 1..100000 and return false every
        /// time, even when the value was already in range. KgRgType charts with a point-and-figure,
        /// Renko, Kagi or line-break resolution are switched to minutes and return false; other
        /// resolutions fall through to true.
        /// </summary>
        public bool check_chart_type()
        {
            switch ((ChartType)ChartType)
            {
                case ZendeDor.ChartType.BarType:
                    break;
                    
                case ZendeDor.ChartType.LineBreakType:
                        if(LineBreaks<1)
                            LineBreaks = 1;
                        if (LineBreaks > 100000)
                            LineBreaks = 100000;
                        return false;
                case ZendeDor.ChartType.KgRgType:
                    switch (Resolution.Type)
                    {
                        case EResolution.eRESOLUTION_POINT_AND_FIGURE:
                        case EResolution.eRESOLUTION_RENKO:
                        case EResolution.eRESOLUTION_KAGI:
                        case EResolution.eRESOLUTION_LINEBREAKS:

                            // Keeps Resolution.Size, so a Renko resolution of size 5 becomes a
                            // 5-minute resolution.
                            Resolution = new Resolution(EResolution.eRESOLUTION_MINUTE, Resolution.Size);
                            return false;
                    }
                    break;
            }
            return true;
        }
        /// <summary>
        /// Returns true at once for an empty DataFeed, so check_chart_type is skipped then. On the
        /// "Free Quotes" feed any intraday resolution becomes daily with size 1 and the result
        /// turns false. The chart check then runs and can also clear the result. Both checks modify
        /// this struct, so the changes stick only when called on a variable, not on a copy.
        /// </summary>
        public bool check_resolutuion()
        {
            bool ret = true;
            if (string.IsNullOrEmpty(DataFeed))
                return true;
            
            if (DataFeed.Equals("Free Quotes"))
            {
                if (IsIntradayResolutuin(Resolution.Type))
                { 
                    Resolution = new Resolution(EResolution.eRESOLUTION_DAY, 1);
                    ret = false;
                }
            }
            if(!check_chart_type())
                ret = false;
            return ret;
        }

        /// <summary>
        /// Plain accessors with no validation; values stay as assigned until check_resolutuion
        /// adjusts them.
        /// </summary>
        public string Name { get => m_name; set => m_name = value; }
        public string DataFeed { get => m_datafeed; set => m_datafeed = value; }
        public string Exchange { get => m_exchange; set => m_exchange = value; }
        public ESymbolCategory Category { get => m_category; set => m_category = value; }
        public Resolution Resolution { get => m_resolution; set => m_resolution = value; }
        public string Root { get => m_root; set => m_root = value; }
        public string Description { get => m_description; set => m_description = value; }
        public DateTime Expiration { get => m_expiration; set => m_expiration = value; }
        public RequestTimeZone TimeZone { get => m_timezone; set => m_timezone = value; }
        public RequestQuoteField QuoteField { get => m_quote_field; set => m_quote_field = value; }
        public string SessionName { get => m_session_name; set => m_session_name = value; }
        public double StrikePrice { get => m_strike_price; set => m_strike_price = value; }
        public OptionType OptionType { get => m_option_type; set => m_option_type = value; }
        public BuildVolumeOn BVO { get => m_bvo; set => m_bvo = value; }
        public double Margin { get => m_margin; set => m_margin = value; }
        public double PriceScale { get => m_price_scale; set => m_price_scale = value; }
        public double BigPointValue { get => m_big_point_value; set => m_big_point_value = value; }
        public double MinMove { get => m_min_move; set => m_min_move = value; }
        public bool BuildDayFromMinutes { get => m_build_day_from_minutes; set => m_build_day_from_minutes = value; }
        public bool BreakOnSession { get => m_break_on_session; set => m_break_on_session = value; }
        public int LineBreaks { get => m_line_breaks; set => m_line_breaks = value; }
        public int ChartType { get => m_chart_type; set => m_chart_type = value; }
    }
}
