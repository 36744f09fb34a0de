/*
 * Describes the mail sync message: GC_SyncMail holds a repeated list of S_SyncMailInfo entries,
 * each seven required fields, four strings and three unsigned numbers, numbered 1 to 7 for
 * protobuf-net. Decoding fills the list by adding to it, and any field number these types do not
 * declare is kept in the extension object instead of being dropped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// One mail: title, text, date, the golds and diamonds attached, and IsTakedAttach 1 once taken.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_SyncMailInfo")]
    public class S_SyncMailInfo : ProtoBuf.IExtensible
    {
        private string _mailId;
        private string _MTile;
        private string _MContent;
        private string _MDate;
        private uint _Golds;
        private uint _Diamond;
        private uint _IsTakedAttach;
        private ProtoBuf.IExtension extensionObject;

        public S_SyncMailInfo() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = true, Name = @"mailId", DataFormat = DataFormat.Default)]
        public string mailId
        {
            get { return _mailId; }
            set { _mailId = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"MTile", DataFormat = DataFormat.Default)]
        public string MTile
        {
            get { return _MTile; }
            set { _MTile = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"MContent", DataFormat = DataFormat.Default)]
        public string MContent
        {
            get { return _MContent; }
            set { _MContent = value; }
        }
        /// <summary>
        /// Plain text, so protobuf-net does no date parsing or checking; whoever reads it must
        /// handle the format.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"MDate", DataFormat = DataFormat.Default)]
        public string MDate
        {
            get { return _MDate; }
            set { _MDate = value; }
        }
        /// <summary>
        /// An unsigned varint: a 5000-gold attachment encodes as the tag 0x28 and the two value
        /// bytes 0x88 0x27.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"Golds", DataFormat = DataFormat.TwosComplement)]
        public uint Golds
        {
            get { return _Golds; }
            set { _Golds = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"Diamond", DataFormat = DataFormat.TwosComplement)]
        public uint Diamond
        {
            get { return _Diamond; }
            set { _Diamond = value; }
        }
        /// <summary>
        /// A number rather than a bool, so values other than 0 and 1 decode without error; being
        /// required, 0 is still written.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name = @"IsTakedAttach", DataFormat = DataFormat.TwosComplement)]
        public uint IsTakedAttach
        {
            get { return _IsTakedAttach; }
            set { _IsTakedAttach = value; }
        }
    }

    /// <summary>
    /// The role's mails.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GC_SyncMail")]
    public class GC_SyncMail : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Getter-only: decoding appends each mail to this list, so clear a reused instance first,
        /// and an empty list puts no bytes on the wire.
        /// </summary>
        private readonly List<S_SyncMailInfo> _mailList = new List<S_SyncMailInfo>();
        private ProtoBuf.IExtension extensionObject;

        public GC_SyncMail() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, Name = @"mailList", DataFormat = DataFormat.Default)]
        public List<S_SyncMailInfo> mailList
        {
            get { return _mailList; }
        }
    }
}
