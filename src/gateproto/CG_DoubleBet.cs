/*
 * Protobuf-net contract for the double-up request. TigerDoubleBetPanel sets btype from the small
 * or big button and sends it under the opcode CG_DoubleBet_CSQ.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// Doubles the last gold win: btype is the player's pick, 1 small, 2 big.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CG_DoubleBet")]
    public class CG_DoubleBet : ProtoBuf.IExtensible
    {
        private int _btype;
        private ProtoBuf.IExtension extensionObject;

        public CG_DoubleBet() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Tag 1 is a plain varint. IsRequired makes protobuf-net write it even when btype is 0, so
        /// the server always finds the field.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"btype", DataFormat = DataFormat.TwosComplement)]
        public int btype
        {
            get { return _btype; }
            set { _btype = value; }
        }
    }
}
