/*
 * Fieldless protobuf-net message GC_SyncPaySuc; on decoding, fields it cannot map are held in
 * extensionObject rather than discarded.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    [Serializable, ProtoContract(Name = @"GC_SyncPaySuc")]
    public class GC_SyncPaySuc : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        public GC_SyncPaySuc() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }
}
