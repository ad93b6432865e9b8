/*
 * Records one transaction in an order's history as a protobuf-net message, held in
 * OrderStatus.transaction_status. Four members are required (status, trans_id, trans_utc_time and
 * cl_order_id); the rest are optional or repeated. Many values hold a prev_ member beside a
 * current one: order quantity, limit and stop prices, visible and minimum visible quantities,
 * fill, order type, execution instructions, duration, and good-through date and time. Optional
 * scalars start at, and default to, zero or empty, so only the members actually set are written.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace WebAPI_1
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TransactionStatus")]
    public class TransactionStatus : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Every optional scalar field is initialized to the value its DefaultValue attribute
        /// gives, which keeps reading and writing symmetric: a member absent on the wire stays at
        /// that value, and that value is never written back.
        /// </summary>
        private uint _status;
        private ulong _trans_id;
        private long _trans_utc_time;
        private ulong _ref_trans_id = default(ulong);
        private string _orig_cl_order_id = "";
        private string _cl_order_id;
        private uint _fill_qty = default(uint);
        private int _fill_price = default(int);
        /// <summary>
        /// Repeated lists are created here and exposed without setters, so they are never null and
        /// decoding adds elements to them.
        /// </summary>
        private readonly List<Trade> _trade = new List<Trade>();
        private uint _prev_order_qty = default(uint);
        private uint _order_qty = default(uint);
        private int _prev_limit_price = default(int);
        private int _limit_price = default(int);
        private int _prev_stop_price = default(int);
        private int _stop_price = default(int);
        private uint _prev_visible_qty = default(uint);
        private uint _visible_qty = default(uint);
        private uint _prev_min_visible_qty = default(uint);
        private uint _min_visible_qty = default(uint);
        private uint _prev_fill_qty = default(uint);
        private int _prev_fill_price = default(int);
        private uint _prev_order_type = default(uint);
        private uint _order_type = default(uint);
        /// <summary>
        /// prev_exec_instruction and exec_instruction are separate repeated uint lists (tags 24 and
        /// 25); an empty list writes nothing, so an absent list and an empty one read back the
        /// same.
        /// </summary>
        private readonly List<uint> _prev_exec_instruction = new List<uint>();
        private readonly List<uint> _exec_instruction = new List<uint>();
        private uint _prev_duration = default(uint);
        private uint _duration = default(uint);
        private long _prev_good_thru_date = default(long);
        private long _good_thru_date = default(long);
        private uint _reject_code = default(uint);
        private string _fill_counterparty = "";
        private string _route_cl_order_id = "";
        private string _text_message = "";
        private long _prev_good_thru_utc_time = default(long);
        private long _good_thru_utc_time = default(long);
        private uint _client_regulatory_algorithm_id = default(uint);
        private uint _effective_regulatory_algorithm_id = default(uint);
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Numeric codes for the status property, which stores them as a uint; for example, a
        /// record with status 11 is a FILL, and (uint)Status.ACK_CANCEL is 6. The nested name
        /// matches OrderStatus.Status but the numbering differs: 5 is IN_CANCEL in both, while 7 is
        /// REJECT_CANCEL here and CANCELLED there.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"Status")]
        public enum Status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"IN_TRANSIT", Value = 1)]
            IN_TRANSIT = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"REJECTED", Value = 2)]
            REJECTED = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"ACK_PLACE", Value = 3)]
            ACK_PLACE = 3,

            [global::ProtoBuf.ProtoEnum(Name = @"EXPIRED", Value = 4)]
            EXPIRED = 4,

            [global::ProtoBuf.ProtoEnum(Name = @"IN_CANCEL", Value = 5)]
            IN_CANCEL = 5,

            [global::ProtoBuf.ProtoEnum(Name = @"ACK_CANCEL", Value = 6)]
            ACK_CANCEL = 6,

            [global::ProtoBuf.ProtoEnum(Name = @"REJECT_CANCEL", Value = 7)]
            REJECT_CANCEL = 7,

            [global::ProtoBuf.ProtoEnum(Name = @"IN_MODIFY", Value = 8)]
            IN_MODIFY = 8,

            [global::ProtoBuf.ProtoEnum(Name = @"ACK_MODIFY", Value = 9)]
            ACK_MODIFY = 9,

            [global::ProtoBuf.ProtoEnum(Name = @"REJECT_MODIFY", Value = 10)]
            REJECT_MODIFY = 10,

            [global::ProtoBuf.ProtoEnum(Name = @"FILL", Value = 11)]
            FILL = 11,

            [global::ProtoBuf.ProtoEnum(Name = @"SUSPEND", Value = 12)]
            SUSPEND = 12,

            [global::ProtoBuf.ProtoEnum(Name = @"FILL_CORRECT", Value = 13)]
            FILL_CORRECT = 13,

            [global::ProtoBuf.ProtoEnum(Name = @"FILL_CANCEL", Value = 14)]
            FILL_CANCEL = 14,

            [global::ProtoBuf.ProtoEnum(Name = @"FILL_BUST", Value = 15)]
            FILL_BUST = 15,

            [global::ProtoBuf.ProtoEnum(Name = @"ACTIVEAT", Value = 16)]
            ACTIVEAT = 16,

            [global::ProtoBuf.ProtoEnum(Name = @"DISCONNECT", Value = 17)]
            DISCONNECT = 17,

            [global::ProtoBuf.ProtoEnum(Name = @"SYNTHETIC_ACTIVATED", Value = 18)]
            SYNTHETIC_ACTIVATED = 18,

            /// <summary>
            /// UPDATE (19) is the highest code, but a larger status value read from the wire still
            /// fits the property, since it is a uint rather than this enum.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"UPDATE", Value = 19)]
            UPDATE = 19
        }

        /// <summary>
        /// Required and written even when 0, a value no Status member uses.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// trans_id is an unsigned 64-bit varint; TwosComplement on a ulong writes it as it is,
        /// taking up to ten bytes for the largest values.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"trans_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong trans_id
        {
            get { return _trans_id; }
            set { _trans_id = value; }
        }

        /// <summary>
        /// Required time in ZigZag, written even when 0; 1 encodes as 2 and -1 as 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"trans_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long trans_utc_time
        {
            get { return _trans_utc_time; }
            set { _trans_utc_time = value; }
        }

        /// <summary>
        /// Optional reference to another trans_id with a default of 0, so a zero reference is never
        /// written and reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"ref_trans_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong ref_trans_id
        {
            get { return _ref_trans_id; }
            set { _ref_trans_id = value; }
        }

        /// <summary>
        /// orig_cl_order_id is optional and starts empty, while the required cl_order_id below has
        /// no initializer and is null until assigned or read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"orig_cl_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string orig_cl_order_id
        {
            get { return _orig_cl_order_id; }
            set { _orig_cl_order_id = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"cl_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cl_order_id
        {
            get { return _cl_order_id; }
            set { _cl_order_id = value; }
        }

        /// <summary>
        /// fill_qty and fill_price are optional here, unlike the required fill fields on
        /// OrderStatus; a quantity or price of 0 is left out on write.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"fill_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint fill_qty
        {
            get { return _fill_qty; }
            set { _fill_qty = value; }
        }

        /// <summary>
        /// fill_price is signed and ZigZag-encoded: a fill at -4 is written as 7, and one at 4 as
        /// 8.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"fill_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fill_price
        {
            get { return _fill_price; }
            set { _fill_price = value; }
        }

        /// <summary>
        /// Repeated nested Trade messages under tag 9; each element is written as its own
        /// length-prefixed message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name = @"trade", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Trade> trade
        {
            get { return _trade; }
        }

        /// <summary>
        /// Each prev_ member has its own tag beside its current counterpart (10 and 11 here).
        /// Because 0 stands for both a real zero and an absent value, prev_order_qty 0 with
        /// order_qty 5 can also mean the previous quantity was never sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"prev_order_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint prev_order_qty
        {
            get { return _prev_order_qty; }
            set { _prev_order_qty = value; }
        }

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"order_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint order_qty
        {
            get { return _order_qty; }
            set { _order_qty = value; }
        }

        /// <summary>
        /// Prices are signed ints in ZigZag format, so a negative limit or stop price stays short;
        /// -2 is written as 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"prev_limit_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int prev_limit_price
        {
            get { return _prev_limit_price; }
            set { _prev_limit_price = value; }
        }

        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"limit_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int limit_price
        {
            get { return _limit_price; }
            set { _limit_price = value; }
        }

        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"prev_stop_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int prev_stop_price
        {
            get { return _prev_stop_price; }
            set { _prev_stop_price = value; }
        }

        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"stop_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int stop_price
        {
            get { return _stop_price; }
            set { _stop_price = value; }
        }

        /// <summary>
        /// Visible and minimum visible quantities are unsigned varints; like the other optional
        /// uints, 0 is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"prev_visible_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint prev_visible_qty
        {
            get { return _prev_visible_qty; }
            set { _prev_visible_qty = value; }
        }

        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"visible_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint visible_qty
        {
            get { return _visible_qty; }
            set { _visible_qty = value; }
        }

        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"prev_min_visible_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint prev_min_visible_qty
        {
            get { return _prev_min_visible_qty; }
            set { _prev_min_visible_qty = value; }
        }

        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"min_visible_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint min_visible_qty
        {
            get { return _min_visible_qty; }
            set { _min_visible_qty = value; }
        }

        /// <summary>
        /// prev_fill_qty and prev_fill_price pair with fill_qty and fill_price at tags 7 and 8
        /// rather than sitting next to them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"prev_fill_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint prev_fill_qty
        {
            get { return _prev_fill_qty; }
            set { _prev_fill_qty = value; }
        }

        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"prev_fill_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int prev_fill_price
        {
            get { return _prev_fill_price; }
            set { _prev_fill_price = value; }
        }

        /// <summary>
        /// Order type, duration and reject code are raw uint codes with no enum in this class; 0 is
        /// their default and is never written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"prev_order_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint prev_order_type
        {
            get { return _prev_order_type; }
            set { _prev_order_type = value; }
        }

        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"order_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint order_type
        {
            get { return _order_type; }
            set { _order_type = value; }
        }

        /// <summary>
        /// Each list element goes out as its own varint under the same tag, since the attribute
        /// does not ask for packed encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(24, Name = @"prev_exec_instruction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> prev_exec_instruction
        {
            get { return _prev_exec_instruction; }
        }

        [global::ProtoBuf.ProtoMember(25, Name = @"exec_instruction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> exec_instruction
        {
            get { return _exec_instruction; }
        }

        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"prev_duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint prev_duration
        {
            get { return _prev_duration; }
            set { _prev_duration = value; }
        }

        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        /// <summary>
        /// The good-through date pair (tags 28 and 29) and time pair (34 and 35) are separate
        /// ZigZag longs, so either can be set without the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name = @"prev_good_thru_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long prev_good_thru_date
        {
            get { return _prev_good_thru_date; }
            set { _prev_good_thru_date = value; }
        }

        [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name = @"good_thru_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long good_thru_date
        {
            get { return _good_thru_date; }
            set { _good_thru_date = value; }
        }

        /// <summary>
        /// reject_code defaults to 0, so a record whose code is 0 carries none on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name = @"reject_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint reject_code
        {
            get { return _reject_code; }
            set { _reject_code = value; }
        }

        /// <summary>
        /// Optional strings default to empty, so unset values are skipped on write and read back as
        /// empty, never null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name = @"fill_counterparty", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string fill_counterparty
        {
            get { return _fill_counterparty; }
            set { _fill_counterparty = value; }
        }

        [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name = @"route_cl_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string route_cl_order_id
        {
            get { return _route_cl_order_id; }
            set { _route_cl_order_id = value; }
        }

        /// <summary>
        /// text_message is free text; like the other optional strings, it is left out while empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name = @"text_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string text_message
        {
            get { return _text_message; }
            set { _text_message = value; }
        }

        [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name = @"prev_good_thru_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long prev_good_thru_utc_time
        {
            get { return _prev_good_thru_utc_time; }
            set { _prev_good_thru_utc_time = value; }
        }

        /// <summary>
        /// good_thru_utc_time is signed and ZigZag-encoded, unlike the uint duration codes beside
        /// it; 0 means unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name = @"good_thru_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long good_thru_utc_time
        {
            get { return _good_thru_utc_time; }
            set { _good_thru_utc_time = value; }
        }

        /// <summary>
        /// The regulatory algorithm ids are optional uints, and 0 serves as the unset value for
        /// both.
        /// </summary>
        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name = @"client_regulatory_algorithm_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint client_regulatory_algorithm_id
        {
            get { return _client_regulatory_algorithm_id; }
            set { _client_regulatory_algorithm_id = value; }
        }

        [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name = @"effective_regulatory_algorithm_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint effective_regulatory_algorithm_id
        {
            get { return _effective_regulatory_algorithm_id; }
            set { _effective_regulatory_algorithm_id = value; }
        }

        /// <summary>
        /// protobuf-net calls this to reach the stored extension data.
        /// Extensible.GetExtensionObject creates it on demand only when createIfMissing is true,
        /// letting unknown tags read earlier be written back.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
