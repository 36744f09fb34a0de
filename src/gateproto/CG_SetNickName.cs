/*
 * Protobuf-net contract with one required string, NickName, as tag 1. The body is just that
 * string's key, length and bytes.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// Sets the role's nickname.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CG_SetNickName")]
    public class CG_SetNickName : ProtoBuf.IExtensible
    {
        private string _NickName;
        private ProtoBuf.IExtension extensionObject;

        public CG_SetNickName() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// The schema name keeps the capital N of the property.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"NickName", DataFormat = DataFormat.Default)]
        public string NickName
        {
            get { return _NickName; }
            set { _NickName = value; }
        }
    }
}
