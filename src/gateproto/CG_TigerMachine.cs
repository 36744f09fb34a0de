/*
 * Protobuf-net contract for entering a slot room. Its one required int, tag 1, is the room type
 * cast from EnterRoomType.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// Asks to enter a room. mtype is the room type: 1 normal, 2 high (EnterRoomType).
    /// </summary>
    [Serializable, ProtoContract(Name = @"CG_TigerMachine")]
    public class CG_TigerMachine : ProtoBuf.IExtensible
    {
        private int _mtype;
        private ProtoBuf.IExtension extensionObject;

        public CG_TigerMachine() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// TwosComplement writes the key byte 0x08 (tag 1, varint) followed by one byte. The normal
        /// room goes out as 08 01 and the high room as 08 02.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"mtype", DataFormat = DataFormat.TwosComplement)]
        public int mtype
        {
            get { return _mtype; }
            set { _mtype = value; }
        }
    }
}
