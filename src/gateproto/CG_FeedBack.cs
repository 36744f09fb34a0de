/*
 * Protobuf-net contract with two string fields, in tag order 1 then 2. The receiver matches on the
 * tag numbers, not on the property names.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// Feedback text and the e-mail to answer to.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CG_FeedBack")]
    public class CG_FeedBack : ProtoBuf.IExtensible
    {
        private string _email;
        private string _extraInfo;
        private ProtoBuf.IExtension extensionObject;

        public CG_FeedBack() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Tag 1 holds the e-mail. The Name only labels the field in the schema.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"email", DataFormat = DataFormat.Default)]
        public string email
        {
            get { return _email; }
            set { _email = value; }
        }
        /// <summary>
        /// Tag 2 holds the feedback text. It uses the field name extraInfo, which CG_ExchangeItem
        /// also uses for its tag 3.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"extraInfo", DataFormat = DataFormat.Default)]
        public string extraInfo
        {
            get { return _extraInfo; }
            set { _extraInfo = value; }
        }
    }
}
