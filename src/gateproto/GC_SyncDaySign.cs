/*
 * Protobuf-net message GC_SyncDaySign declaring no fields; read bytes map to no member, and
 * unknown fields go to extensionObject.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    [Serializable, ProtoContract(Name = @"GC_SyncDaySign")]
    public class GC_SyncDaySign : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        public GC_SyncDaySign() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }
}
