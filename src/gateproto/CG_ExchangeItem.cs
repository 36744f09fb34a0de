/*
 * Protobuf-net contract for an exchange-shop request. It has three required fields, tags 1 to 3,
 * read from the backing fields below and written in tag order.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// Exchanges the shop item itemId for diamonds; email and extraInfo are empty for a golds item.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CG_ExchangeItem")]
    public class CG_ExchangeItem : ProtoBuf.IExtensible
    {
        private int _itemId;
        private string _email;
        private string _extraInfo;
        private ProtoBuf.IExtension extensionObject;

        public CG_ExchangeItem() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Tag 1 is a varint. An id such as 5 goes out as the key byte 0x08 followed by 0x05.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        /// <summary>
        /// Tag 2 goes out as a length-prefixed UTF-8 string. The key byte is 0x12, which is tag 2
        /// with wire type 2.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"email", DataFormat = DataFormat.Default)]
        public string email
        {
            get { return _email; }
            set { _email = value; }
        }
        /// <summary>
        /// Tag 3 is another length-prefixed string. Its key byte is 0x1A.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"extraInfo", DataFormat = DataFormat.Default)]
        public string extraInfo
        {
            get { return _extraInfo; }
            set { _extraInfo = value; }
        }
    }
}
