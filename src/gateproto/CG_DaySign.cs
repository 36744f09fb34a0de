/*
 * Protobuf-net message CG_DaySign with no members; whatever it sends lies in its being sent, as
 * its encoded body is empty.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    [Serializable, ProtoContract(Name = @"CG_DaySign")]
    public class CG_DaySign : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        public CG_DaySign() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }
}
