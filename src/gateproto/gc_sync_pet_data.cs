/*
 * Protobuf-net contracts for a role's pet list. S_PetInfo holds one pet's string Id and five int
 * attributes, and GC_SyncPetData nests any number of them beside a roleid. On the wire, each pet
 * is a length-delimited sub-message under tag 2 of the outer message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// Each property is a required varint or string under tags 1 to 6, and is written even when it
    /// is 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_PetInfo")]
    public class S_PetInfo : ProtoBuf.IExtensible
    {
        private string _Id;
        private int _AdultFlag;
        private int _Weight;
        private int _Speed;
        private int _Intelligence;
        private int _Familiarity;
        private ProtoBuf.IExtension extensionObject;

        public S_PetInfo() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.Default)]
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"AdultFlag", DataFormat = DataFormat.TwosComplement)]
        public int AdultFlag
        {
            get { return _AdultFlag; }
            set { _AdultFlag = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"Weight", DataFormat = DataFormat.TwosComplement)]
        public int Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"Speed", DataFormat = DataFormat.TwosComplement)]
        public int Speed
        {
            get { return _Speed; }
            set { _Speed = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"Intelligence", DataFormat = DataFormat.TwosComplement)]
        public int Intelligence
        {
            get { return _Intelligence; }
            set { _Intelligence = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"Familiarity", DataFormat = DataFormat.TwosComplement)]
        public int Familiarity
        {
            get { return _Familiarity; }
            set { _Familiarity = value; }
        }
    }

    [Serializable, ProtoContract(Name = @"GC_SyncPetData")]
    public class GC_SyncPetData : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Readonly and created with the object, so the list is never null. With zero pets, no
        /// tag-2 entries are sent and the list stays empty.
        /// </summary>
        private readonly List<S_PetInfo> _petInfo = new List<S_PetInfo>();
        private string _roleid;
        private ProtoBuf.IExtension extensionObject;

        public GC_SyncPetData() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = true, Name = @"roleid", DataFormat = DataFormat.Default)]
        public string roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
        /// <summary>
        /// Getter only: protobuf-net adds decoded items to the existing list rather than assigning
        /// a new one. The field is repeated and not packed, so three pets produce three separate
        /// entries, each starting with tag byte 0x12.
        /// </summary>
        [ProtoMember(2, Name = @"petInfo", DataFormat = DataFormat.Default)]
        public List<S_PetInfo> petInfo
        {
            get { return _petInfo; }
        }

    }

}
