/*
 * Models one order's status report as a protobuf-net message. It has required scalars for state,
 * ids, times and fill counts, plus optional members that are left out of the output while they
 * equal their declared default. Repeated lists hold subscription ids, TransactionStatus history
 * and ContractMetadata, and Order and CompoundOrderStructure can be nested as optional messages.
 * Each property only reads or writes its backing field, so all encoding rules come from the
 * attributes: the tag number, whether the member is required, and the integer format. Unknown
 * fields met while reading are kept in the extension object so they can be written back out.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace WebAPI_1
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"OrderStatus")]
    public class OrderStatus : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Fields for optional members start at the same value their DefaultValue attribute names.
        /// An object whose field never arrived on the wire therefore holds the value the serializer
        /// treats as absent, and writes nothing for it.
        /// </summary>
        private bool _is_snapshot = default(bool);
        private uint _status;
        private string _order_id;
        private string _chain_order_id;
        private long _status_utc_time;
        private long _submission_utc_time;
        private uint _fill_qty;
        private uint _fill_cnt;
        private int _avg_fill_price;
        private long _active_at_utc_time = default(long);
        private uint _remaining_qty;
        private Order _order = null;
        private string _entered_by_user;
        private long _first_statement_date;
        private long _last_statement_date = default(long);
        private int _account_id;
        private CompoundOrderStructure _compound_order_structure = null;
        private ProtoBuf.IExtension extensionObject;



        /// <summary>
        /// Names the numeric codes the status property carries; status itself is a plain uint, so
        /// callers compare by casting, for example (uint)Status.FILLED is 8. Numbering starts at 1,
        /// so a freshly constructed object's status of 0 matches no member.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"Status")]
        public enum Status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"IN_TRANSIT", Value = 1)]
            IN_TRANSIT = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"REJECTED", Value = 2)]
            REJECTED = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"WORKING", Value = 3)]
            WORKING = 3,

            [global::ProtoBuf.ProtoEnum(Name = @"EXPIRED", Value = 4)]
            EXPIRED = 4,

            [global::ProtoBuf.ProtoEnum(Name = @"IN_CANCEL", Value = 5)]
            IN_CANCEL = 5,

            [global::ProtoBuf.ProtoEnum(Name = @"IN_MODIFY", Value = 6)]
            IN_MODIFY = 6,

            [global::ProtoBuf.ProtoEnum(Name = @"CANCELLED", Value = 7)]
            CANCELLED = 7,

            [global::ProtoBuf.ProtoEnum(Name = @"FILLED", Value = 8)]
            FILLED = 8,

            [global::ProtoBuf.ProtoEnum(Name = @"SUSPENDED", Value = 9)]
            SUSPENDED = 9,

            [global::ProtoBuf.ProtoEnum(Name = @"DISCONNECTED", Value = 10)]
            DISCONNECTED = 10,

            [global::ProtoBuf.ProtoEnum(Name = @"ACTIVEAT", Value = 11)]
            ACTIVEAT = 11

        }

        private readonly List<uint> _subscription_id = new List<uint>();
        /// <summary>
        /// Repeated tag 1, written as plain varints. With no setter, protobuf-net fills the list
        /// created above, so it is empty rather than null when no ids arrive.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"subscription_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]

        public List<uint> subscription_id
        {
            get { return _subscription_id; }
        }


        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"is_snapshot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_snapshot
        {
            get { return _is_snapshot; }
            set { _is_snapshot = value; }
        }


        /// <summary>
        /// Required, so it is written even when 0; the value is a Status code held as a uint, and
        /// any number read from the wire fits here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint status
        {
            get { return _status; }
            set { _status = value; }
        }


        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string order_id
        {
            get { return _order_id; }
            set { _order_id = value; }
        }


        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"chain_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string chain_order_id
        {
            get { return _chain_order_id; }
            set { _chain_order_id = value; }
        }

        /// <summary>
        /// The empty-string initializer equals the DefaultValue below, so an exec_order_id left
        /// unset is not written and reads back as empty rather than null.
        /// </summary>
        private string _exec_order_id = "";

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"exec_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string exec_order_id
        {
            get { return _exec_order_id; }
            set { _exec_order_id = value; }
        }


        /// <summary>
        /// ZigZag maps signed values to small varints (0 to 0, -1 to 1, 1 to 2), so negative times
        /// stay short on the wire; the other long fields in this class use the same format.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"status_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long status_utc_time
        {
            get { return _status_utc_time; }
            set { _status_utc_time = value; }
        }


        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"submission_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long submission_utc_time
        {
            get { return _submission_utc_time; }
            set { _submission_utc_time = value; }
        }


        /// <summary>
        /// fill_qty and fill_cnt are unsigned varints; TwosComplement on a uint writes the value
        /// directly, so 300 takes two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"fill_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fill_qty
        {
            get { return _fill_qty; }
            set { _fill_qty = value; }
        }


        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"fill_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fill_cnt
        {
            get { return _fill_cnt; }
            set { _fill_cnt = value; }
        }


        /// <summary>
        /// Signed price encoded ZigZag: -5 is written as 9 and 5 as 10, so a negative average costs
        /// no more space than a positive one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"avg_fill_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int avg_fill_price
        {
            get { return _avg_fill_price; }
            set { _avg_fill_price = value; }
        }


        /// <summary>
        /// Optional time where 0 doubles as unset: a value of 0 is never written, and an absent
        /// field leaves 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"active_at_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long active_at_utc_time
        {
            get { return _active_at_utc_time; }
            set { _active_at_utc_time = value; }
        }


        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"remaining_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint remaining_qty
        {
            get { return _remaining_qty; }
            set { _remaining_qty = value; }
        }


        /// <summary>
        /// Optional nested Order with null as its default, so no bytes are written for it until a
        /// value is assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Order order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// Repeated nested TransactionStatus messages, one per list item; decoding fills this
        /// existing list rather than replacing it.
        /// </summary>
        private readonly List<TransactionStatus> _transaction_status = new List<TransactionStatus>();
        [global::ProtoBuf.ProtoMember(15, Name = @"transaction_status", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<TransactionStatus> transaction_status
        {
            get { return _transaction_status; }
        }


        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name = @"entered_by_user", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string entered_by_user
        {
            get { return _entered_by_user; }
            set { _entered_by_user = value; }
        }


        [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name = @"first_statement_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long first_statement_date
        {
            get { return _first_statement_date; }
            set { _first_statement_date = value; }
        }


        /// <summary>
        /// Optional, unlike first_statement_date, so a 0 here can mean the date was absent or
        /// really zero; the two cannot be told apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"last_statement_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long last_statement_date
        {
            get { return _last_statement_date; }
            set { _last_statement_date = value; }
        }

        private readonly List<ContractMetadata> _contract_metadata = new List<ContractMetadata>();
        [global::ProtoBuf.ProtoMember(19, Name = @"contract_metadata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ContractMetadata> contract_metadata
        {
            get { return _contract_metadata; }
        }


        /// <summary>
        /// Signed like avg_fill_price and likewise ZigZag-encoded, so a negative id would still be
        /// a short varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name = @"account_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }


        /// <summary>
        /// Optional nested CompoundOrderStructure, written only when not null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"compound_order_structure", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CompoundOrderStructure compound_order_structure
        {
            get { return _compound_order_structure; }
            set { _compound_order_structure = value; }
        }

        /// <summary>
        /// Explicit IExtensible member used by protobuf-net. It hands over the stored extension,
        /// creating it on first use only when createIfMissing is true, so unknown tags seen on read
        /// survive a later write.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
