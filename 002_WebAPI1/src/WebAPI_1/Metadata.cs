using System;
using ProtoBuf;

namespace WebAPI_1
{
    /// <summary>
    /// Wire contract for a contract's metadata, carried by Symbol and OrderStatus.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ContractMetadata")]
    public class ContractMetadata : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wire contract for one entry of a compound order's structure.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CompoundOrderStructureEntry")]
    public class CompoundOrderStructureEntry : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
