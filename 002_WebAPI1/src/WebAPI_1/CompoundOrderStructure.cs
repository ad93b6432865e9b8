/*
 * Defines a protobuf-net message that groups order entries under one compound record. It holds a
 * required numeric type, a required string id and a repeated list of CompoundOrderStructureEntry
 * items. An extension slot keeps unknown fields read from the wire. OrderStatus carries it as an
 * optional nested member.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace WebAPI_1
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CompoundOrderStructure")]
    public class CompoundOrderStructure : global::ProtoBuf.IExtensible
    {
        private uint _type;
        private string _cl_compound_id;
        private readonly List<CompoundOrderStructureEntry> _compound_order_entry = new List<CompoundOrderStructureEntry>();
        private ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"cl_compound_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cl_compound_id
        {
            get { return _cl_compound_id; }
            set { _cl_compound_id = value; }
        }

        /// <summary>
        /// The list has no setter, so protobuf-net adds decoded entries to the instance created in
        /// the field initializer. The property is never null, and an empty list writes nothing for
        /// tag 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"compound_order_entry", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CompoundOrderStructureEntry> compound_order_entry
        {
            get { return _compound_order_entry; }
        }
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
