/*
 * Protobuf-net contract with one required string, the mail's id, as tag 1. The id is text rather
 * than a number, so it goes out length-prefixed.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// Takes the attachment of one mail.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CG_TakeMailAttach")]
    public class CG_TakeMailAttach : ProtoBuf.IExtensible
    {
        private string _mailId;
        private ProtoBuf.IExtension extensionObject;

        public CG_TakeMailAttach() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// The backing field starts with no value, so an id that is never set stays null.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"mailId", DataFormat = DataFormat.Default)]
        public string mailId
        {
            get { return _mailId; }
            set { _mailId = value; }
        }
    }
}
