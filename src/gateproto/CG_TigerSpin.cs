/*
 * Protobuf-net contract for one spin. It has a single required int, the bet, as tag 1.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// One spin at the bet mbet (golds).
    /// </summary>
    [Serializable, ProtoContract(Name = @"CG_TigerSpin")]
    public class CG_TigerSpin : ProtoBuf.IExtensible
    {
        private int _mbet;
        private ProtoBuf.IExtension extensionObject;

        public CG_TigerSpin() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// A bet of 100 goes out as 08 64. A bet of 128 or more needs two varint bytes; for
        /// example, 200 goes out as 08 C8 01.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"mbet", DataFormat = DataFormat.TwosComplement)]
        public int mbet
        {
            get { return _mbet; }
            set { _mbet = value; }
        }
    }
}
