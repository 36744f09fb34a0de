/*
 * Protobuf-net contract GC_SyncBattleResult without members; decoding fills nothing, and any
 * fields present end up only in the extension object.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    [Serializable, ProtoContract(Name = @"GC_SyncBattleResult")]
    public class GC_SyncBattleResult : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        public GC_SyncBattleResult() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }
}
