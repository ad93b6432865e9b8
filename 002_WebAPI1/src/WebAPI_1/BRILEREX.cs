/*
 * Declares the protobuf-net message contracts for order requests. NewOrder wraps one Order.
 * ModifyOrder, CancelOrder and ActivateOrder point at an existing order through its ids.
 * ModifyUserAttributes edits UserAttribute entries. NewCompoundOrder carries a CompoundOrder whose
 * entries each nest an Order or a further CompoundOrder. The classes hold data only; protobuf-net
 * reads the ProtoMember tags and data formats to write and parse them, so tag numbers, not
 * property names, fix the wire layout. Several uint properties take numbers listed by the enums
 * nested in Order and CompoundOrder, which callers cast themselves, and every class keeps an
 * extension slot so unrecognised fields survive a read followed by a rewrite.
 */
#pragma warning disable CS1591, CS0612, NS1591, NS1573
namespace WebAPI_1
{

  /// <summary>
  /// Top-level request for placing one order. protobuf-net writes the nested Order as a
  /// length-prefixed submessage under tag 1, followed by the optional suspend flag.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"NewOrder")]
  [global::System.Serializable]
  public class NewOrder : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates the instance through this public parameterless constructor before it
    /// assigns decoded fields.
    /// </summary>
    public NewOrder() {}
    
    private WebAPI_1.Order _order;
    /// <summary>
    /// Marked required, so protobuf-net writes it on every serialize instead of skipping it. The
    /// backing field starts out null, so callers assign an Order before sending.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public WebAPI_1.Order order
    {
      get { return _order; }
      set { _order = value; }
    }

    private bool _suspend = default(bool);
    /// <summary>
    /// With IsRequired false and a default of false, protobuf-net omits suspend when it is false.
    /// Only true reaches the wire, and a reader sees false both for an explicit false and for a
    /// missing field.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"suspend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool suspend
    {
      get { return _suspend; }
      set { _suspend = value; }
    }

    /// <summary>
    /// Store for fields whose tags this contract does not declare. It stays null until protobuf-net
    /// asks for it with createIfMissing set to true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible member called by protobuf-net. Extensible.GetExtensionObject fills the
    /// field through the ref only when asked to create, so a message with no unknown fields never
    /// allocates a store.
    /// </summary>
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds every attribute of a single order, using tags 1 to 24. It is the payload of NewOrder and
  /// can also sit inside a CompoundOrderEntry. The nested enums list numbered values for the uint
  /// fields with matching names, such as order_type, side, duration, exec_instruction and
  /// trailing_peg.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Order")]
  [global::System.Serializable]
  public class Order : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Needed by protobuf-net to create an empty Order before filling it from the stream.
    /// </summary>
    public Order() {}
    
    private int _account_id;
    /// <summary>
    /// ZigZag maps signed values to unsigned ones before varint encoding: 0→0, -1→1, 1→2, -2→3. A
    /// negative id therefore stays one or two bytes instead of the ten bytes a two's-complement
    /// varint needs for any negative number.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }

    private long _when_utc_time;
    /// <summary>
    /// Required, so it is written even when it is 0. It is a signed 64-bit value in zigzag form;
    /// this class sets no unit or epoch for it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"when_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long when_utc_time
    {
      get { return _when_utc_time; }
      set { _when_utc_time = value; }
    }

    private uint _contract_id;
    /// <summary>
    /// For a uint, TwosComplement is the plain varint. For example, 300 is written as the two bytes
    /// 0xAC 0x02: the low seven bits with the continuation bit set, then the remaining bits.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"contract_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint contract_id
    {
      get { return _contract_id; }
      set { _contract_id = value; }
    }

    private string _cl_order_id;
    /// <summary>
    /// Required string, written as length-prefixed UTF-8 under tag 4 on every send.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cl_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string cl_order_id
    {
      get { return _cl_order_id; }
      set { _cl_order_id = value; }
    }

    private uint _order_type;
    /// <summary>
    /// Holds an Order.OrderType number as a raw uint, for example (uint)Order.OrderType.LMT, which
    /// is 2. The property does no range check, so any other uint is kept and sent as is.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"order_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint order_type
    {
      get { return _order_type; }
      set { _order_type = value; }
    }

    /// <summary>
    /// Readonly and created with the object, so it is never null. On a read, protobuf-net adds
    /// decoded items to this same list rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _exec_instruction = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Repeated and not packed. Each element becomes its own tag-6 varint entry, so values 1 and 2
    /// give two entries, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"exec_instruction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> exec_instruction
    {
      // No setter exists, so callers change the contents with Add, Remove or Clear on the returned
      // list.
      get { return _exec_instruction; }
    }

    private uint _duration;
    /// <summary>
    /// Required here, so even 0 is written. Order.Duration starts at 1, so 0 matches none of its
    /// members.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint duration
    {
      get { return _duration; }
      set { _duration = value; }
    }

    private long _good_thru_date = default(long);
    /// <summary>
    /// Optional with default 0. A value of 0 is not written, and a reader of a missing field gets 0
    /// back.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"good_thru_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long good_thru_date
    {
      get { return _good_thru_date; }
      set { _good_thru_date = value; }
    }

    private uint _side;
    /// <summary>
    /// Takes an Order.Side number, for example (uint)Order.Side.SELL, which is 2. It is required,
    /// so it is written on every send.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"side", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint side
    {
      get { return _side; }
      set { _side = value; }
    }

    private int _limit_price = default(int);
    /// <summary>
    /// Signed and zigzag-encoded, so negative prices stay compact. Because 0 is the default it is
    /// omitted, and a reader cannot tell a price of 0 from an unset one.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"limit_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int limit_price
    {
      get { return _limit_price; }
      set { _limit_price = value; }
    }

    private int _stop_price = default(int);
    /// <summary>
    /// Same encoding and default handling as limit_price, under tag 11.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"stop_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int stop_price
    {
      get { return _stop_price; }
      set { _stop_price = value; }
    }

    private uint _qty;
    /// <summary>
    /// Required unsigned quantity, written as a plain varint even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint qty
    {
      get { return _qty; }
      set { _qty = value; }
    }

    private uint _visible_qty = default(uint);
    /// <summary>
    /// Optional. 0 is the default and is never written, so it reads back identically to an absent
    /// field.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"visible_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint visible_qty
    {
      get { return _visible_qty; }
      set { _visible_qty = value; }
    }

    private uint _min_visible_qty = default(uint);
    /// <summary>
    /// Same omitted-at-zero rule as visible_qty, under tag 14.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"min_visible_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint min_visible_qty
    {
      get { return _min_visible_qty; }
      set { _min_visible_qty = value; }
    }

    private bool _is_manual;
    /// <summary>
    /// Required bool, so it is written as a varint 0 or 1 even when false, unlike the optional
    /// flags that follow.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"is_manual", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_manual
    {
      get { return _is_manual; }
      set { _is_manual = value; }
    }

    private bool _is_close = default(bool);
    /// <summary>
    /// Optional flag: only true is written, and false and absent read back alike.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"is_close", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_close
    {
      get { return _is_close; }
      set { _is_close = value; }
    }

    private bool _is_aggressive = default(bool);
    /// <summary>
    /// Optional flag with the same rule: only true reaches the wire.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"is_aggressive", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_aggressive
    {
      get { return _is_aggressive; }
      set { _is_aggressive = value; }
    }

    private int _trail_offset = default(int);
    /// <summary>
    /// Signed offset in zigzag form. For example, -3 is encoded as 5; 0 is the default and is
    /// omitted.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"trail_offset", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int trail_offset
    {
      get { return _trail_offset; }
      set { _trail_offset = value; }
    }

    private uint _trailing_peg = default(uint);
    /// <summary>
    /// Takes an Order.TrailingPeg number. Those start at 1, so the default 0 matches no member and
    /// is the omitted state.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"trailing_peg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint trailing_peg
    {
      get { return _trailing_peg; }
      set { _trailing_peg = value; }
    }

    private uint _trigger_qty = default(uint);
    /// <summary>
    /// Optional unsigned count; 0 is not written.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"trigger_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint trigger_qty
    {
      get { return _trigger_qty; }
      set { _trigger_qty = value; }
    }

    private long _activation_utc_time = default(long);
    /// <summary>
    /// Optional signed time value in zigzag form; 0 is treated as the default and is not written.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"activation_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long activation_utc_time
    {
      get { return _activation_utc_time; }
      set { _activation_utc_time = value; }
    }

    private long _suspension_utc_time = default(long);
    /// <summary>
    /// Same rules as activation_utc_time, under tag 22.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"suspension_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long suspension_utc_time
    {
      get { return _suspension_utc_time; }
      set { _suspension_utc_time = value; }
    }

    /// <summary>
    /// Readonly list that is never null. Each UserAttribute is written as its own nested message
    /// under tag 23, in list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<WebAPI_1.UserAttribute> _user_attribute = new global::System.Collections.Generic.List<WebAPI_1.UserAttribute>();
    [global::ProtoBuf.ProtoMember(23, Name=@"user_attribute", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WebAPI_1.UserAttribute> user_attribute
    {
      get { return _user_attribute; }
    }

    private long _good_thru_utc_time = default(long);
    /// <summary>
    /// Optional zigzag time value; 0 is omitted.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"good_thru_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long good_thru_utc_time
    {
      get { return _good_thru_utc_time; }
      set { _good_thru_utc_time = value; }
    }

      /// <summary>
      /// Per-instance store for unknown fields, filled lazily through the interface method below.
      /// </summary>
      private ProtoBuf.IExtension extensionObject;
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    /// <summary>
    /// Member numbers start at 1, and their values are the wire numbers. A duration field holding a
    /// number outside 1 to 8 matches none of them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Duration")]
    public enum Duration
    {
            
      /// <summary>
      /// The Value in ProtoEnum is the number used on the wire. It matches the C# constant, so a
      /// cast to uint gives the same number.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"DAY", Value=1)]
      DAY = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"GTC", Value=2)]
      GTC = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"GTD", Value=3)]
      GTD = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"GTT", Value=4)]
      GTT = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"FAK", Value=5)]
      FAK = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"FOK", Value=6)]
      FOK = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ATO", Value=7)]
      ATO = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ATC", Value=8)]
      ATC = 8
    }
  
    /// <summary>
    /// Numbers 1 to 7 for entries of exec_instruction. Each list entry is a separate uint, so one
    /// order can carry several.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ExecInstruction")]
    public enum ExecInstruction
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"AON", Value=1)]
      AON = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ICEBERG", Value=2)]
      ICEBERG = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"QT", Value=3)]
      QT = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"TRAIL", Value=4)]
      TRAIL = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"FUNARI", Value=5)]
      FUNARI = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"MIT", Value=6)]
      MIT = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"MLM", Value=7)]
      MLM = 7
    }
  
    /// <summary>
    /// Numbers 1 to 4 for order_type. For example, (uint)OrderType.STP is 3.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"OrderType")]
    public enum OrderType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"MKT", Value=1)]
      MKT = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"LMT", Value=2)]
      LMT = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"STP", Value=3)]
      STP = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"STL", Value=4)]
      STL = 4
    }
  
    /// <summary>
    /// Only two members, 1 and 2. A side of 0 or 3 matches neither but would still be stored and
    /// sent by the uint property.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Side")]
    public enum Side
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"BUY", Value=1)]
      BUY = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"SELL", Value=2)]
      SELL = 2
    }
  
    /// <summary>
    /// Numbers 1 to 3 for trailing_peg. Since 0 is not a member, an unset trailing_peg never
    /// collides with a real value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"TrailingPeg")]
    public enum TrailingPeg
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"BESTBID", Value=1)]
      BESTBID = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"BESTASK", Value=2)]
      BESTASK = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"LASTTRADE", Value=3)]
      LASTTRADE = 3
    }
  
  }

  /// <summary>
  /// A name/value pair plus a delete flag. It is used as a list element by Order and by
  /// ModifyUserAttributes.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"UserAttribute")]
  [global::System.Serializable]
  public class UserAttribute : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Parameterless constructor for protobuf-net to create entries while reading a repeated field.
    /// </summary>
    public UserAttribute() {}
    private string _name;
    /// <summary>
    /// Required, so the name is written on every send; it starts out null until assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// Starts as the empty string, not null. With DefaultValue("") protobuf-net skips an empty
    /// value, and a reader of a missing field also ends up with "".
    /// </summary>
    private string _value = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string value
    {
      get { return _value; }
      set { _value = value; }
    }

    private bool _delete = default(bool);
    /// <summary>
    /// Optional flag: only true is written, so a reader sees false when the field is absent.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"delete", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool delete
    {
      get { return _delete; }
      set { _delete = value; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Refers to an existing order through order_id and orig_cl_order_id and gives a fresh
  /// cl_order_id, with required tags 1 to 5. Every change field from tag 6 on is optional with a
  /// zero or false default, so only non-default values reach the wire.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ModifyOrder")]
  [global::System.Serializable]
  public class ModifyOrder : global::ProtoBuf.IExtensible
  {
    public ModifyOrder() {}
    
    private string _order_id;
    /// <summary>
    /// Required string identifying the order; it starts out null until assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string order_id
    {
      get { return _order_id; }
      set { _order_id = value; }
    }

    private int _account_id;
    /// <summary>
    /// Zigzag-encoded like the account_id in Order, so small negative ids stay short.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }

    private string _orig_cl_order_id;
    /// <summary>
    /// Required, written on every send alongside the new cl_order_id under tag 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"orig_cl_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string orig_cl_order_id
    {
      get { return _orig_cl_order_id; }
      set { _orig_cl_order_id = value; }
    }

    private string _cl_order_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cl_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string cl_order_id
    {
      get { return _cl_order_id; }
      set { _cl_order_id = value; }
    }

    private long _when_utc_time;
    /// <summary>
    /// Required signed 64-bit value, written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"when_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long when_utc_time
    {
      get { return _when_utc_time; }
      set { _when_utc_time = value; }
    }

    private uint _qty = default(uint);
    /// <summary>
    /// Optional here, unlike qty in Order. A value of 0 is omitted, so a reader gets the same
    /// result for 0 and for a missing qty.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint qty
    {
      get { return _qty; }
      set { _qty = value; }
    }

    private uint _visible_qty = default(uint);
    /// <summary>
    /// 0 is the default and is not written.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"visible_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint visible_qty
    {
      get { return _visible_qty; }
      set { _visible_qty = value; }
    }

    private uint _min_visible_qty = default(uint);
    /// <summary>
    /// Same omitted-at-zero rule, tag 8.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"min_visible_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint min_visible_qty
    {
      get { return _min_visible_qty; }
      set { _min_visible_qty = value; }
    }

    private int _limit_price = default(int);
    /// <summary>
    /// Zigzag-encoded signed price. 0 is omitted, so it reads back like an absent field.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"limit_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int limit_price
    {
      get { return _limit_price; }
      set { _limit_price = value; }
    }

    private int _stop_price = default(int);
    /// <summary>
    /// Same rules as limit_price, tag 10.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"stop_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int stop_price
    {
      get { return _stop_price; }
      set { _stop_price = value; }
    }

    private long _activation_utc_time = default(long);
    /// <summary>
    /// Optional time value. 0 is omitted, so sending 0 cannot be told apart from sending nothing.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"activation_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long activation_utc_time
    {
      get { return _activation_utc_time; }
      set { _activation_utc_time = value; }
    }

    private bool _remove_activation_time = default(bool);
    /// <summary>
    /// Written only when true. Because activation_utc_time 0 is dropped as a default, this flag is
    /// the field that can carry a request to clear the time.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"remove_activation_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool remove_activation_time
    {
      get { return _remove_activation_time; }
      set { _remove_activation_time = value; }
    }

    private long _suspension_utc_time = default(long);
    /// <summary>
    /// Optional time value; 0 is omitted like activation_utc_time.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"suspension_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long suspension_utc_time
    {
      get { return _suspension_utc_time; }
      set { _suspension_utc_time = value; }
    }

    private bool _remove_suspension_utc_time = default(bool);
    /// <summary>
    /// Paired with suspension_utc_time in the same way remove_activation_time pairs with
    /// activation_utc_time; only true is written.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"remove_suspension_utc_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool remove_suspension_utc_time
    {
      get { return _remove_suspension_utc_time; }
      set { _remove_suspension_utc_time = value; }
    }

    private uint _duration = default(uint);
    /// <summary>
    /// Optional here, unlike in Order. 0 matches no Order.Duration member and is not written.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint duration
    {
      get { return _duration; }
      set { _duration = value; }
    }

    private long _good_thru_date = default(long);
    /// <summary>
    /// Optional; 0 is not written.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"good_thru_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long good_thru_date
    {
      get { return _good_thru_date; }
      set { _good_thru_date = value; }
    }

    private long _good_thru_utc_time = default(long);
    /// <summary>
    /// Optional zigzag time value; 0 is omitted.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"good_thru_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long good_thru_utc_time
    {
      get { return _good_thru_utc_time; }
      set { _good_thru_utc_time = value; }
    }

    /// <summary>
    /// Unknown-field store, created only on demand through the interface method below.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Five required fields, with the same tags, types and formats as ActivateOrder; all five are
  /// written on every send.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CancelOrder")]
  [global::System.Serializable]
  public class CancelOrder : global::ProtoBuf.IExtensible
  {
    public CancelOrder() {}
    
    private string _order_id;
    /// <summary>
    /// Required identifier of the order to act on; it starts out null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string order_id
    {
      get { return _order_id; }
      set { _order_id = value; }
    }

    private int _account_id;
    /// <summary>
    /// Zigzag-encoded signed account number.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }

    private string _orig_cl_order_id;
    /// <summary>
    /// Required, written together with the new cl_order_id in tag 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"orig_cl_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string orig_cl_order_id
    {
      get { return _orig_cl_order_id; }
      set { _orig_cl_order_id = value; }
    }

    private string _cl_order_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cl_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string cl_order_id
    {
      get { return _cl_order_id; }
      set { _cl_order_id = value; }
    }

    private long _when_utc_time;
    /// <summary>
    /// Required signed 64-bit value, written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"when_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long when_utc_time
    {
      get { return _when_utc_time; }
      set { _when_utc_time = value; }
    }

    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Same lazy unknown-field handling as the other contracts.
    /// </summary>
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Field-for-field the same layout as CancelOrder; only the contract name differs.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ActivateOrder")]
  [global::System.Serializable]
  public class ActivateOrder : global::ProtoBuf.IExtensible
  {
    public ActivateOrder() {}
    
    private string _order_id;
    /// <summary>
    /// Required string, null until set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string order_id
    {
      get { return _order_id; }
      set { _order_id = value; }
    }

    private int _account_id;
    /// <summary>
    /// Zigzag-encoded signed account number, tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }

    private string _orig_cl_order_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"orig_cl_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string orig_cl_order_id
    {
      get { return _orig_cl_order_id; }
      set { _orig_cl_order_id = value; }
    }

    private string _cl_order_id;
    /// <summary>
    /// Required string under tag 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cl_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string cl_order_id
    {
      get { return _cl_order_id; }
      set { _cl_order_id = value; }
    }

    private long _when_utc_time;
    /// <summary>
    /// Required zigzag time value under tag 5.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"when_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long when_utc_time
    {
      get { return _when_utc_time; }
      set { _when_utc_time = value; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Targets an order through chain_order_id and carries the UserAttribute entries to apply, each
  /// with its own name, value and delete flag.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ModifyUserAttributes")]
  [global::System.Serializable]
  public class ModifyUserAttributes : global::ProtoBuf.IExtensible
  {
    public ModifyUserAttributes() {}
    
    private string _chain_order_id;
    /// <summary>
    /// Required string, written on every send; it starts out null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chain_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string chain_order_id
    {
      get { return _chain_order_id; }
      set { _chain_order_id = value; }
    }

    private int _account_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }

    /// <summary>
    /// Readonly list that is never null. Each entry is a nested UserAttribute message under tag 3,
    /// and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<WebAPI_1.UserAttribute> _user_attribute = new global::System.Collections.Generic.List<WebAPI_1.UserAttribute>();
    [global::ProtoBuf.ProtoMember(3, Name=@"user_attribute", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WebAPI_1.UserAttribute> user_attribute
    {
      get { return _user_attribute; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Top-level request for a compound order: a required CompoundOrder plus one optional flag.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"NewCompoundOrder")]
  [global::System.Serializable]
  public class NewCompoundOrder : global::ProtoBuf.IExtensible
  {
    public NewCompoundOrder() {}
    
    private WebAPI_1.CompoundOrder _compound_order;
    /// <summary>
    /// Required nested message. The field starts out null, so a CompoundOrder is assigned before
    /// sending.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"compound_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public WebAPI_1.CompoundOrder compound_order
    {
      get { return _compound_order; }
      set { _compound_order = value; }
    }

    /// <summary>
    /// Initialised to true and declared with DefaultValue(true), so protobuf-net writes it only
    /// when it is false. A reader that finds no tag 2 keeps the initial true; for example, a sender
    /// that leaves it at true produces no bytes for this field.
    /// </summary>
    private bool _partial_fills_handling = true;
    [global::System.ComponentModel.DefaultValue(true)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"partial_fills_handling", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool partial_fills_handling
    {
      get { return _partial_fills_handling; }
      set { _partial_fills_handling = value; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Groups entries under a type number and a client id. Each entry can itself hold another
  /// CompoundOrder, so the structure is a tree.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CompoundOrder")]
  [global::System.Serializable]
  public class CompoundOrder : global::ProtoBuf.IExtensible
  {
    public CompoundOrder() {}
    
    private uint _type;
    /// <summary>
    /// Takes a CompoundOrder.Type number, 1 or 2, as a raw uint; it is required, so it is written
    /// even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint type
    {
      get { return _type; }
      set { _type = value; }
    }

    private string _cl_compound_id;
    /// <summary>
    /// Required string, null until assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cl_compound_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string cl_compound_id
    {
      get { return _cl_compound_id; }
      set { _cl_compound_id = value; }
    }

    /// <summary>
    /// Readonly and never null. Entries are written in list order, each as a nested
    /// CompoundOrderEntry under tag 3.
    /// </summary>
    private readonly global::System.Collections.Generic.List<WebAPI_1.CompoundOrderEntry> _compound_order_entry = new global::System.Collections.Generic.List<WebAPI_1.CompoundOrderEntry>();
    [global::ProtoBuf.ProtoMember(3, Name=@"compound_order_entry", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WebAPI_1.CompoundOrderEntry> compound_order_entry
    {
      get { return _compound_order_entry; }
    }

      /// <summary>
      /// Unknown-field store for this message, allocated only when protobuf-net requests it.
      /// </summary>
      private ProtoBuf.IExtension extensionObject;
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    /// <summary>
    /// Values for the type field: OPO is 1 and OCO is 2. The default 0 matches neither.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Type")]
    public enum Type
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"OPO", Value=1)]
      OPO = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OCO", Value=2)]
      OCO = 2
    }
  
  }

  /// <summary>
  /// One slot in a CompoundOrder, holding an Order, a nested CompoundOrder, or both. Nothing in the
  /// class requires exactly one of them to be set.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CompoundOrderEntry")]
  [global::System.Serializable]
  public class CompoundOrderEntry : global::ProtoBuf.IExtensible
  {
    public CompoundOrderEntry() {}
    
    /// <summary>
    /// Defaults to null and is optional. A null order is not written, and a reader of a missing tag
    /// 1 leaves it null.
    /// </summary>
    private WebAPI_1.Order _order = default(WebAPI_1.Order);
    [global::System.ComponentModel.DefaultValue(default(WebAPI_1.Order))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public WebAPI_1.Order order
    {
      get { return _order; }
      set { _order = value; }
    }

    private WebAPI_1.CompoundOrder _compound_order = default(WebAPI_1.CompoundOrder);
    /// <summary>
    /// Allows a CompoundOrder inside a CompoundOrder. protobuf-net writes each level as a further
    /// length-prefixed submessage, so nesting depth is set only by the object tree the caller
    /// builds.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(WebAPI_1.CompoundOrder))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"compound_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public WebAPI_1.CompoundOrder compound_order
    {
      get { return _compound_order; }
      set { _compound_order = value; }
    }

    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Same lazy unknown-field store as the other contracts, keeping unrecognised tags of each
    /// entry.
    /// </summary>
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612, NS1591, NS1573
