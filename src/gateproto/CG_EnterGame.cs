/*
 * Protobuf-net contract with no declared fields, so a fresh instance encodes to zero bytes and any
 * incoming fields end up in the extension object.
 */
using System;
using ProtoBuf;
using opcodes;


namespace gateproto
{
    [Serializable, ProtoContract(Name = @"CG_EnterGame")]
    public class CG_EnterGame : IExtensible
    {
        private IExtension extensionObject;

        public CG_EnterGame() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

}
