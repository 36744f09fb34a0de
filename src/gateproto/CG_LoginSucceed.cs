/*
 * Protobuf-net contract carrying a single string, account, at tag 1.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    [Serializable, ProtoContract(Name = @"CG_LoginSucceed")]
    public class CG_LoginSucceed : ProtoBuf.IExtensible
    {
        private string _account;
        private ProtoBuf.IExtension extensionObject;

        public CG_LoginSucceed() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Tag 1 with the length-delimited wire type gives the tag byte 0x0A. It is followed by the
        /// string's UTF-8 byte count and then its bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"account", DataFormat = DataFormat.Default)]
        public string account
        {
            get { return _account; }
            set { _account = value; }
        }
    }
}
