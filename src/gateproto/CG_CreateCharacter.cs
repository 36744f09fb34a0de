/*
 * Protobuf-net contract with a string name at tag 1 and an int channelID at tag 2. Both are
 * written even at their default values because they are marked required.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    [Serializable, ProtoContract(Name = @"CG_CreateCharacter")]
    public class CG_CreateCharacter : ProtoBuf.IExtensible
    {
        private string _name;
        private int _channelID;
        private ProtoBuf.IExtension extensionObject;

        public CG_CreateCharacter() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// The tag number, not the property name, identifies the field on the wire. Renumbering
        /// breaks compatibility with the other side, while renaming does not.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"channelID", DataFormat = DataFormat.TwosComplement)]
        public int channelID
        {
            get { return _channelID; }
            set { _channelID = value; }
        }
    }
}
