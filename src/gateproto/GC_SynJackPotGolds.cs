/*
 * Server-to-client protobuf-net contract. It carries one required int, the jackpot pool in golds,
 * as tag 1.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// The jackpot pool.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GC_SynJackPotGolds")]
    public class GC_SynJackPotGolds : ProtoBuf.IExtensible
    {
        private int _golds;
        private ProtoBuf.IExtension extensionObject;

        public GC_SynJackPotGolds() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// An int pool tops out at 2,147,483,647 golds. Any non-negative value fits in a varint of
        /// at most five bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"golds", DataFormat = DataFormat.TwosComplement)]
        public int golds
        {
            get { return _golds; }
            set { _golds = value; }
        }
    }
}
