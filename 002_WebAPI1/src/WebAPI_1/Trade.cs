/*
 * Describes one executed trade as a protobuf-net message. Eight required members give its id,
 * contract, dates, time, price, side and quantity, and two optional ones carry counterparty text
 * and an aggressive flag. TransactionStatus holds these in its repeated trade list. Properties
 * only pass through to fields; the attributes fix tags and encodings.
 */
using System;
using ProtoBuf;

namespace WebAPI_1
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Trade")]
    public class Trade : global::ProtoBuf.IExtensible
    {
        private string _trade_id;
        private uint _contract_id;
        private long _statement_date;
        private long _trade_utc_time;
        private long _trade_date;
        private int _price;
        private uint _side;
        private uint _qty;
        /// <summary>
        /// The optional members start at their declared defaults, an empty string and false, so an
        /// untouched trade writes neither field.
        /// </summary>
        private string _trade_counterparty = "";
        private bool _is_aggressive = default(bool);
        private ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"trade_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string trade_id
        {
            get { return _trade_id; }
            set { _trade_id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"contract_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint contract_id
        {
            get { return _contract_id; }
            set { _contract_id = value; }
        }

        /// <summary>
        /// Dates and times are longs in ZigZag format, so values near zero of either sign stay
        /// short; -1 is written as 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"statement_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long statement_date
        {
            get { return _statement_date; }
            set { _statement_date = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"trade_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long trade_utc_time
        {
            get { return _trade_utc_time; }
            set { _trade_utc_time = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"trade_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long trade_date
        {
            get { return _trade_date; }
            set { _trade_date = value; }
        }

        /// <summary>
        /// Price is a signed int, also in ZigZag format: a price of -3 goes out as 5.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }

        /// <summary>
        /// side is a raw uint code, written even when 0 because it is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"side", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint side
        {
            get { return _side; }
            set { _side = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint qty
        {
            get { return _qty; }
            set { _qty = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"trade_counterparty", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string trade_counterparty
        {
            get { return _trade_counterparty; }
            set { _trade_counterparty = value; }
        }

        /// <summary>
        /// Written only when true, since false is the declared default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"is_aggressive", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_aggressive
        {
            get { return _is_aggressive; }
            set { _is_aggressive = value; }
        }
        /// <summary>
        /// Gives protobuf-net the store for unknown fields, created lazily when createIfMissing is
        /// true.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
