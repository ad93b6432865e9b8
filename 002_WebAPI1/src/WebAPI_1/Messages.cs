/*
 * Declares protobuf-net message contracts for trading session schedules, symbol lookups, trade
 * subscriptions and order requests. Each class maps its properties to numbered protobuf fields and
 * contains no logic of its own. A serializer reads the ProtoContract and ProtoMember attributes
 * and writes each field under its tag with the chosen encoding; when reading, it creates an
 * instance and fills it back from the bytes. Nested messages, such as SessionDay inside
 * SessionSchedule or Symbol inside the reports, travel as embedded fields, so a whole tree moves
 * in one message. Every class keeps an extension object, so fields with unknown tags survive a
 * read and write round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace WebAPI_1
{
    #region Messages.Trading
    /// <summary>
    /// Root of a schedule: a required name plus repeated session days and holidays. Both lists
    /// start empty and are filled in place when the message is read.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SessionSchedule")]
    public class SessionSchedule : IExtensible
    {
        /// <summary>
        /// The public parameterless constructor lets the serializer create the object before it
        /// assigns fields. The same holds for every message class below, so removing these
        /// constructors would stop deserialization.
        /// </summary>
        public SessionSchedule() { }
        private string _name;
        /// <summary>
        /// IsRequired makes the serializer write this field even when it holds its default value,
        /// so the name tag is always part of the output.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The list is read-only, so the serializer adds decoded entries to this existing instance
        /// rather than replacing it. Callers likewise add days through session_day.Add. A message
        /// with no tag 2 leaves the list empty, not null.
        /// </summary>
        private readonly List<SessionDay> _session_day = new List<SessionDay>();
        [ProtoMember(2, Name = @"session_day", DataFormat = DataFormat.Default)]
        public List<SessionDay> session_day
        {
            get { return _session_day; }
        }

        private readonly List<SessionHoliday> _session_holiday = new List<SessionHoliday>();
        [ProtoMember(3, Name = @"session_holiday", DataFormat = DataFormat.Default)]
        public List<SessionHoliday> session_holiday
        {
            get { return _session_holiday; }
        }

        /// <summary>
        /// The initializer and the DefaultValue attribute must agree. A false value is not written,
        /// and a reader that sees no tag 4 keeps this initial false. If the two differed, a round
        /// trip would silently change the value.
        /// </summary>
        private bool _is_primary = (bool)false;
        [ProtoMember(4, IsRequired = false, Name = @"is_primary", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue((bool)false)]
        public bool is_primary
        {
            get { return _is_primary; }
            set { _is_primary = value; }
        }

        /// <summary>
        /// Stores fields whose tags no property in this class declares. The call below creates it
        /// lazily, and only when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface member, so the hook is reachable only through IExtensible
        /// and does not appear on the class's public surface.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs a set of weekdays with a single signed start offset. It uses the same day-list layout
    /// as SessionDay, but with fewer offsets.
    /// </summary>
    [Serializable, ProtoContract(Name = @"TradingDay")]
    public class TradingDay : IExtensible
    {
        public TradingDay() { }

        private readonly List<DayOfWeek> _day_of_week = new List<DayOfWeek>();
        /// <summary>
        /// Each DayOfWeek is written as its integer value in a varint. Because the field is
        /// repeated, every element appears under tag 1, in list order.
        /// </summary>
        [ProtoMember(1, Name = @"day_of_week", DataFormat = DataFormat.TwosComplement)]
        public List<DayOfWeek> day_of_week
        {
            get { return _day_of_week; }
        }

        private long _start_offset = (long)0;
        /// <summary>
        /// ZigZag keeps small negative offsets short: -1 maps to 1 and 1 maps to 2 before varint
        /// encoding. A plain two's-complement -1 stored as a long would take ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"start_offset", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue((long)0)]
        public long start_offset
        {
            get { return _start_offset; }
            set { _start_offset = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Describes one group of weekdays with four signed offsets: pre-open, open, close and
    /// post-close. Each offset defaults to zero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SessionDay")]
    public class SessionDay : IExtensible
    {
        public SessionDay() { }

        private readonly List<DayOfWeek> _day_of_week = new List<DayOfWeek>();
        [ProtoMember(1, Name = @"day_of_week", DataFormat = DataFormat.TwosComplement)]
        public List<DayOfWeek> day_of_week
        {
            get { return _day_of_week; }
        }

        /// <summary>
        /// All four offsets use ZigZag, so a negative value costs about as many bytes as its
        /// positive counterpart. Zero is the default, so it is not written at all and reads back as
        /// zero.
        /// </summary>
        private long _pre_open_offset = (long)0;
        [ProtoMember(2, IsRequired = false, Name = @"pre_open_offset", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue((long)0)]
        public long pre_open_offset
        {
            get { return _pre_open_offset; }
            set { _pre_open_offset = value; }
        }

        private long _open_offset = (long)0;
        [ProtoMember(3, IsRequired = false, Name = @"open_offset", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue((long)0)]
        public long open_offset
        {
            get { return _open_offset; }
            set { _open_offset = value; }
        }

        private long _close_offset = (long)0;
        [ProtoMember(4, IsRequired = false, Name = @"close_offset", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue((long)0)]
        public long close_offset
        {
            get { return _close_offset; }
            set { _close_offset = value; }
        }

        private long _post_close_offset = (long)0;
        [ProtoMember(5, IsRequired = false, Name = @"post_close_offset", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue((long)0)]
        public long post_close_offset
        {
            get { return _post_close_offset; }
            set { _post_close_offset = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A holiday pairs a date with a name. Both fields are required, so each entry always carries
    /// both tags.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SessionHoliday")]
    public class SessionHoliday : IExtensible
    {
        public SessionHoliday() { }

        private long _holiday_date;
        /// <summary>
        /// The date is a signed long encoded with ZigZag; this class does not fix its unit or
        /// reference point.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"holiday_date", DataFormat = DataFormat.ZigZag)]
        public long holiday_date
        {
            get { return _holiday_date; }
            set { _holiday_date = value; }
        }

        private string _holiday_name;
        [ProtoMember(2, IsRequired = true, Name = @"holiday_name", DataFormat = DataFormat.Default)]
        public string holiday_name
        {
            get { return _holiday_name; }
            set { _holiday_name = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
}

namespace WebAPI_1
{
    #region Messages.MDSModelData
    /// <summary>
    /// Request carrying a single required unsigned id for an underlying contract.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SymbolsByUnderlyingRequest")]
    public class SymbolsByUnderlyingRequest : IExtensible
    {
        public SymbolsByUnderlyingRequest() { }

        private uint _underlying_contract_id;
        /// <summary>
        /// TwosComplement on a uint writes a plain varint: an id below 128 takes one byte, and the
        /// largest uint takes five.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"underlying_contract_id", DataFormat = DataFormat.TwosComplement)]
        public uint underlying_contract_id
        {
            get { return _underlying_contract_id; }
            set { _underlying_contract_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Report carrying zero or more Symbol messages. An empty list writes no tag 1 at all, and the
    /// reader then ends with an empty list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SymbolsByUnderlyingReport")]
    public class SymbolsByUnderlyingReport : IExtensible
    {
        public SymbolsByUnderlyingReport() { }

        /// <summary>
        /// The list is read-only and is appended to during reading, so each embedded Symbol arrives
        /// in the order it was written.
        /// </summary>
        private readonly List<Symbol> _symbol = new List<Symbol>();
        [ProtoMember(1, Name = @"symbol", DataFormat = DataFormat.Default)]
        public List<Symbol> symbol
        {
            get { return _symbol; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request naming a parent symbol by its string id. Because the field is required, the
    /// serializer writes it even when it holds an empty string.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ChildSymbolsRequest")]
    public class ChildSymbolsRequest : IExtensible
    {
        public ChildSymbolsRequest() { }

        private string _parent_symbol_id;
        [ProtoMember(1, IsRequired = true, Name = @"parent_symbol_id", DataFormat = DataFormat.Default)]
        public string parent_symbol_id
        {
            get { return _parent_symbol_id; }
            set { _parent_symbol_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same shape as SymbolsByUnderlyingReport: a repeated Symbol under tag 1, so both reports
    /// decode with the same field layout.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ChildSymbolsReport")]
    public class ChildSymbolsReport : IExtensible
    {
        public ChildSymbolsReport() { }

        private readonly List<Symbol> _symbol = new List<Symbol>();
        [ProtoMember(1, Name = @"symbol", DataFormat = DataFormat.Default)]
        public List<Symbol> symbol
        {
            get { return _symbol; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request carrying the required string id of an option maturity symbol.
    /// </summary>
    [Serializable, ProtoContract(Name = @"AtTheMoneyStrikeRequest")]
    public class AtTheMoneyStrikeRequest : IExtensible
    {
        public AtTheMoneyStrikeRequest() { }

        private string _option_maturity_symbol_id;
        [ProtoMember(1, IsRequired = true, Name = @"option_maturity_symbol_id", DataFormat = DataFormat.Default)]
        public string option_maturity_symbol_id
        {
            get { return _option_maturity_symbol_id; }
            set { _option_maturity_symbol_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"AtTheMoneyStrikeReport")]
    public class AtTheMoneyStrikeReport : IExtensible
    {
        public AtTheMoneyStrikeReport() { }

        /// <summary>
        /// The strike is optional and ZigZag-encoded. A strike of zero equals the default, so it is
        /// not written, and a reader cannot tell it apart from an absent strike.
        /// </summary>
        private int _strike = default(int);
        [ProtoMember(1, IsRequired = false, Name = @"strike", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int strike
        {
            get { return _strike; }
            set { _strike = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Describes one instrument. Four of its ten fields are required; the other six fall back to
    /// their initializers when their tags are absent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Symbol")]
    public class Symbol : IExtensible
    {
        public Symbol() { }

        private string _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _description;
        [ProtoMember(3, IsRequired = true, Name = @"description", DataFormat = DataFormat.Default)]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// An empty string is the default, so an empty code is left off the wire and read back as
        /// empty rather than null.
        /// </summary>
        private string _cfi_code = "";
        [ProtoMember(4, IsRequired = false, Name = @"cfi_code", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string cfi_code
        {
            get { return _cfi_code; }
            set { _cfi_code = value; }
        }

        /// <summary>
        /// The optional flags here default to false and are written only when they are true.
        /// </summary>
        private bool _has_child_symbols = default(bool);
        [ProtoMember(5, IsRequired = false, Name = @"has_child_symbols", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool has_child_symbols
        {
            get { return _has_child_symbols; }
            set { _has_child_symbols = value; }
        }

        /// <summary>
        /// An embedded message whose default is null. A symbol without metadata sends no tag 6 and
        /// reads back with null here, so readers must check before dereferencing it.
        /// </summary>
        private ContractMetadata _contract_metadata = null;
        [ProtoMember(6, IsRequired = false, Name = @"contract_metadata", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ContractMetadata contract_metadata
        {
            get { return _contract_metadata; }
            set { _contract_metadata = value; }
        }

        private bool _deleted = default(bool);
        [ProtoMember(7, IsRequired = false, Name = @"deleted", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }

        /// <summary>
        /// A signed long encoded with ZigZag. Zero is the default and is omitted, so a zero and an
        /// absent value read back the same.
        /// </summary>
        private long _last_trading_date = default(long);
        [ProtoMember(8, IsRequired = false, Name = @"last_trading_date", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long last_trading_date
        {
            get { return _last_trading_date; }
            set { _last_trading_date = value; }
        }

        private string _maturity_month_year = "";
        [ProtoMember(9, IsRequired = false, Name = @"maturity_month_year", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string maturity_month_year
        {
            get { return _maturity_month_year; }
            set { _maturity_month_year = value; }
        }

        /// <summary>
        /// Tag 10 is declared after the optional fields but is still required, so the serializer
        /// always writes it.
        /// </summary>
        private string _instrument_group_name;
        [ProtoMember(10, IsRequired = true, Name = @"instrument_group_name", DataFormat = DataFormat.Default)]
        public string instrument_group_name
        {
            get { return _instrument_group_name; }
            set { _instrument_group_name = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
}

namespace WebAPI_1
{
    #region Messages.Trading
    /// <summary>
    /// A subscription message: a required id and subscribe flag, plus optional settings whose zero,
    /// false or empty defaults are not written.
    /// </summary>
    [Serializable, ProtoContract(Name = @"TradeSubscription")]
    public class TradeSubscription : IExtensible
    {
        public TradeSubscription() { }

        private uint _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Repeated uint scopes. The nested SubscriptionScope enum defines values 1 to 3, but the
        /// list itself accepts and round-trips any uint.
        /// </summary>
        private readonly List<uint> _subscription_scope = new List<uint>();
        [ProtoMember(2, Name = @"subscription_scope", DataFormat = DataFormat.TwosComplement)]
        public List<uint> subscription_scope
        {
            get { return _subscription_scope; }
        }

        /// <summary>
        /// This field and the two algorithm fields are plain uints, not the nested enum types, so
        /// any uint round-trips. Zero, which none of those enums defines, is the default and is not
        /// written.
        /// </summary>
        private uint _publication_type = default(uint);
        [ProtoMember(3, IsRequired = false, Name = @"publication_type", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint publication_type
        {
            get { return _publication_type; }
            set { _publication_type = value; }
        }

        private uint _account_id = default(uint);
        [ProtoMember(4, IsRequired = false, Name = @"account_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }

        private string _sales_series_number = "";
        [ProtoMember(5, IsRequired = false, Name = @"sales_series_number", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string sales_series_number
        {
            get { return _sales_series_number; }
            set { _sales_series_number = value; }
        }

        private uint _brokerage_id = default(uint);
        [ProtoMember(6, IsRequired = false, Name = @"brokerage_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint brokerage_id
        {
            get { return _brokerage_id; }
            set { _brokerage_id = value; }
        }

        /// <summary>
        /// Required, so false is written explicitly rather than dropped as a default. The peer
        /// therefore always sees the flag.
        /// </summary>
        private bool _subscribe;
        [ProtoMember(7, IsRequired = true, Name = @"subscribe", DataFormat = DataFormat.Default)]
        public bool subscribe
        {
            get { return _subscribe; }
            set { _subscribe = value; }
        }

        /// <summary>
        /// An optional ZigZag long. Zero is the default and is left out, so a zero time and an
        /// absent time read back the same.
        /// </summary>
        private long _last_order_update_utc_time = default(long);
        [ProtoMember(8, IsRequired = false, Name = @"last_order_update_utc_time", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long last_order_update_utc_time
        {
            get { return _last_order_update_utc_time; }
            set { _last_order_update_utc_time = value; }
        }

        /// <summary>
        /// Optional flags default to false. Only a true value adds the tag to the message.
        /// </summary>
        private bool _skip_orders_snapshot = default(bool);
        [ProtoMember(9, IsRequired = false, Name = @"skip_orders_snapshot", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool skip_orders_snapshot
        {
            get { return _skip_orders_snapshot; }
            set { _skip_orders_snapshot = value; }
        }

        private bool _confirmed_positions_only = default(bool);
        [ProtoMember(10, IsRequired = false, Name = @"confirmed_positions_only", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool confirmed_positions_only
        {
            get { return _confirmed_positions_only; }
            set { _confirmed_positions_only = value; }
        }

        private uint _matching_algorithm = default(uint);
        [ProtoMember(11, IsRequired = false, Name = @"matching_algorithm", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint matching_algorithm
        {
            get { return _matching_algorithm; }
            set { _matching_algorithm = value; }
        }

        private bool _match_intraday_first = default(bool);
        [ProtoMember(12, IsRequired = false, Name = @"match_intraday_first", DataFormat = DataFormat.Default, Options = MemberSerializationOptions.Required)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool match_intraday_first
        {
            get { return _match_intraday_first; }
            set { _match_intraday_first = value; }
        }

        private uint _historical_matching_algorithm = default(uint);
        [ProtoMember(13, IsRequired = false, Name = @"historical_matching_algorithm", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint historical_matching_algorithm
        {
            get { return _historical_matching_algorithm; }
            set { _historical_matching_algorithm = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// ProtoEnum fixes each wire value. Renumbering a member changes what a peer decodes for
        /// the same name, while reordering the declarations does not.
        /// </summary>
        [ProtoContract(Name = @"PublicationType")]
        public enum PublicationType
        {
            [ProtoEnum(Name = @"ACCOUNT", Value = 1)]
            ACCOUNT = 1,
            [ProtoEnum(Name = @"SALES_SERIES", Value = 2)]
            SALES_SERIES = 2,
            [ProtoEnum(Name = @"BROKERAGE", Value = 3)]
            BROKERAGE = 3,
            [ProtoEnum(Name = @"ALL_AUTHORIZED", Value = 4)]
            ALL_AUTHORIZED = 4,
        }

        /// <summary>
        /// Values 1 to 3 match what callers place in the subscription_scope list above.
        /// </summary>
        [ProtoContract(Name = @"SubscriptionScope")]
        public enum SubscriptionScope
        {
            [ProtoEnum(Name = @"ORDERS", Value = 1)]
            ORDERS = 1,
            [ProtoEnum(Name = @"POSITIONS", Value = 2)]
            POSITIONS = 2,
            [ProtoEnum(Name = @"COLLATERAL", Value = 3)]
            COLLATERAL = 3,
        }

        /// <summary>
        /// Like the other nested enums, it starts at 1, so no member shares the zero default of the
        /// uint field.
        /// </summary>
        [ProtoContract(Name = @"MatchingAlgorithm")]
        public enum MatchingAlgorithm
        {
            [ProtoEnum(Name = @"FIFO", Value = 1)]
            FIFO = 1,
            [ProtoEnum(Name = @"HBHS", Value = 2)]
            HBHS = 2,
            [ProtoEnum(Name = @"LIFO", Value = 3)]
            LIFO = 3,
        }
    }

    /// <summary>
    /// A status message carrying a required id and numeric code, plus optional text that defaults
    /// to empty and is omitted when empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"TradeSubscriptionStatus")]
    public class TradeSubscriptionStatus : IExtensible
    {
        public TradeSubscriptionStatus() { }

        private uint _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        private uint _status_code;
        [ProtoMember(2, IsRequired = true, Name = @"status_code", DataFormat = DataFormat.TwosComplement)]
        public uint status_code
        {
            get { return _status_code; }
            set { _status_code = value; }
        }

        private string _text_message = "";
        [ProtoMember(3, IsRequired = false, Name = @"text_message", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string text_message
        {
            get { return _text_message; }
            set { _text_message = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// The values are not contiguous: 0 and 1, then 101 and 102. Code that maps these codes to
        /// arrays or ranges has to allow for the gap.
        /// </summary>
        [ProtoContract(Name = @"StatusCode")]
        public enum StatusCode
        {
            [ProtoEnum(Name = @"SUCCESS", Value = 0)]
            SUCCESS = 0,
            [ProtoEnum(Name = @"DISCONNECTED", Value = 1)]
            DISCONNECTED = 1,
            [ProtoEnum(Name = @"FAILURE", Value = 101)]
            FAILURE = 101,
            [ProtoEnum(Name = @"REQUEST_LIMIT_VIOLATION", Value = 102)]
            REQUEST_LIMIT_VIOLATION = 102,
        }
    }

    /// <summary>
    /// Carries a required subscription id and a repeated list of uint scopes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"TradeSnapshotCompletion")]
    public class TradeSnapshotCompletion : IExtensible
    {
        public TradeSnapshotCompletion() { }

        private readonly List<uint> _subscription_scope = new List<uint>();
        /// <summary>
        /// Declared before tag 1. Tag numbers, not declaration order, identify each field, so
        /// moving these members does not change the data on the wire.
        /// </summary>
        [ProtoMember(2, Name = @"subscription_scope", DataFormat = DataFormat.TwosComplement)]
        public List<uint> subscription_scope
        {
            get { return _subscription_scope; }
        }

        private uint _subscription_id;
        [ProtoMember(1, IsRequired = true, Name = @"subscription_id", DataFormat = DataFormat.TwosComplement)]
        public uint subscription_id
        {
            get { return _subscription_id; }
            set { _subscription_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    #endregion
}

namespace WebAPI_1
{
    #region Messages.OrderRouting
    /// <summary>
    /// Envelope for order actions: a required request id plus several optional embedded action
    /// messages, each null by default and written only when set. Nothing in this class limits how
    /// many actions are set at once.
    /// </summary>
    [Serializable, ProtoContract(Name = @"OrderRequest")]
    public class OrderRequest : IExtensible
    {
        public OrderRequest() { }

        private uint _request_id;
        [ProtoMember(1, IsRequired = true, Name = @"request_id", DataFormat = DataFormat.TwosComplement)]
        public uint request_id
        {
            get { return _request_id; }
            set { _request_id = value; }
        }

        /// <summary>
        /// Null means absent. After reading, each action that was not sent stays null, so which
        /// properties are non-null shows which actions the message carried.
        /// </summary>
        private NewOrder _new_order = null;
        [ProtoMember(2, IsRequired = false, Name = @"new_order", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NewOrder new_order
        {
            get { return _new_order; }
            set { _new_order = value; }
        }

        private ModifyOrder _modify_order = null;
        [ProtoMember(3, IsRequired = false, Name = @"modify_order", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ModifyOrder modify_order
        {
            get { return _modify_order; }
            set { _modify_order = value; }
        }

        private CancelOrder _cancel_order = null;
        [ProtoMember(4, IsRequired = false, Name = @"cancel_order", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CancelOrder cancel_order
        {
            get { return _cancel_order; }
            set { _cancel_order = value; }
        }

        private ActivateOrder _activate_order = null;
        [ProtoMember(5, IsRequired = false, Name = @"activate_order", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ActivateOrder activate_order
        {
            get { return _activate_order; }
            set { _activate_order = value; }
        }

        private ModifyUserAttributes _modify_user_attributes = null;
        [ProtoMember(6, IsRequired = false, Name = @"modify_user_attributes", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ModifyUserAttributes modify_user_attributes
        {
            get { return _modify_user_attributes; }
            set { _modify_user_attributes = value; }
        }

        /// <summary>
        /// An optional string that defaults to empty. An empty value is not written and reads back
        /// as empty.
        /// </summary>
        private string _on_behalf_of_user = "";
        [ProtoMember(7, IsRequired = false, Name = @"on_behalf_of_user", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string on_behalf_of_user
        {
            get { return _on_behalf_of_user; }
            set { _on_behalf_of_user = value; }
        }

        /// <summary>
        /// Another embedded action, following the same null-means-absent rule as the earlier action
        /// fields.
        /// </summary>
        private NewCompoundOrder _new_compound_order = null;
        [ProtoMember(8, IsRequired = false, Name = @"new_compound_order", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NewCompoundOrder new_compound_order
        {
            get { return _new_compound_order; }
            set { _new_compound_order = value; }
        }

        /// <summary>
        /// An optional uint. Zero is the default and is omitted, so a zero id and an absent id read
        /// back the same.
        /// </summary>
        private uint _client_regulatory_algorithm_id = default(uint);
        [ProtoMember(9, IsRequired = false, Name = @"client_regulatory_algorithm_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint client_regulatory_algorithm_id
        {
            get { return _client_regulatory_algorithm_id; }
            set { _client_regulatory_algorithm_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A rejection message with a required request id and reject code, plus optional text that
    /// defaults to empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"OrderRequestReject")]
    public class OrderRequestReject : IExtensible
    {
        public OrderRequestReject() { }

        private uint _request_id;
        [ProtoMember(1, IsRequired = true, Name = @"request_id", DataFormat = DataFormat.TwosComplement)]
        public uint request_id
        {
            get { return _request_id; }
            set { _request_id = value; }
        }

        /// <summary>
        /// Required, so a code of zero is still written explicitly rather than dropped as a
        /// default.
        /// </summary>
        private uint _reject_code;
        [ProtoMember(2, IsRequired = true, Name = @"reject_code", DataFormat = DataFormat.TwosComplement)]
        public uint reject_code
        {
            get { return _reject_code; }
            set { _reject_code = value; }
        }

        private string _text_message = "";
        [ProtoMember(3, IsRequired = false, Name = @"text_message", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string text_message
        {
            get { return _text_message; }
            set { _text_message = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
}
