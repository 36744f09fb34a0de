/*
 * Protobuf-net contract holding two ints and three strings under tags 1 to 5, all marked required,
 * with an extension object for undeclared fields.
 */
using System;
using ProtoBuf;
using opcodes;


namespace gateproto
{
    [Serializable, ProtoContract(Name = @"CG_GMTools")]
    public class CG_GMTools : ProtoBuf.IExtensible
    {
        private int _type;
        private int _time;
        private string _md5;
        private string _content;
        private string _reason;
        private ProtoBuf.IExtension extensionObject;

        public CG_GMTools() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Encoded as a varint. For example, a type of 1 takes one tag byte, 0x08, and one value
        /// byte, 0x01.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// A time of 300 needs two varint bytes, 0xAC 0x02, after its tag byte 0x10.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"time", DataFormat = DataFormat.TwosComplement)]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// The three strings follow as length-delimited fields: each has a tag byte, then a byte
        /// count, then the UTF-8 text.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"md5", DataFormat = DataFormat.Default)]
        public string md5
        {
            get { return _md5; }
            set { _md5 = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"reason", DataFormat = DataFormat.Default)]
        public string reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

    }

}
