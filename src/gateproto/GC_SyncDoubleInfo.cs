/*
 * Describes the double message: GC_SyncDoubleInfo carries a mode number, a repeated list of
 * S_DoubleBetCardRecord cards, a win count and two balances, all bound to protobuf field numbers
 * by protobuf-net attributes. Each type keeps any field number it does not declare in its
 * extension object, so that data survives a read and re-write.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// One drawn card: cardId is an id of the Cards table.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_DoubleBetCardRecord")]
    public class S_DoubleBetCardRecord : ProtoBuf.IExtensible
    {
        private string _cardId;
        private ProtoBuf.IExtension extensionObject;

        public S_DoubleBetCardRecord() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Required, so protobuf-net writes this string as field 1 even when it is empty; the wire
        /// carries the field number, not the name, so renumbering breaks every peer.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"cardId", DataFormat = DataFormat.Default)]
        public string cardId
        {
            get { return _cardId; }
            set { _cardId = value; }
        }
    }

    /// <summary>
    /// otype 1: cardList is the record of drawn cards. otype 2: the result of a double, cardList
    /// the card drawn, wincount the win after it, and the balances.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GC_SyncDoubleInfo")]
    public class GC_SyncDoubleInfo : ProtoBuf.IExtensible
    {
        private int _otype;
        /// <summary>
        /// Getter-only and readonly: protobuf-net appends each decoded card to this list, so a
        /// reused instance keeps its old cards unless cleared first, and an empty list writes
        /// nothing.
        /// </summary>
        private readonly List<S_DoubleBetCardRecord> _cardList = new List<S_DoubleBetCardRecord>();
        private int _wincount;
        private uint _curGolds;
        private uint _curDiamond;
        private ProtoBuf.IExtension extensionObject;

        public GC_SyncDoubleInfo() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// A varint under tag byte 0x08, so otype 1 costs two bytes, 0x08 then 0x01.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"otype", DataFormat = DataFormat.TwosComplement)]
        public int otype
        {
            get { return _otype; }
            set { _otype = value; }
        }
        [ProtoMember(2, Name = @"cardList", DataFormat = DataFormat.Default)]
        public List<S_DoubleBetCardRecord> cardList
        {
            get { return _cardList; }
        }
        /// <summary>
        /// A signed varint without zigzag, so a negative wincount such as -1 takes ten bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"wincount", DataFormat = DataFormat.TwosComplement)]
        public int wincount
        {
            get { return _wincount; }
            set { _wincount = value; }
        }
        /// <summary>
        /// An unsigned varint: 300 golds encode as 0xAC 0x02 after the tag byte 0x20.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"curGolds", DataFormat = DataFormat.TwosComplement)]
        public uint curGolds
        {
            get { return _curGolds; }
            set { _curGolds = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"curDiamond", DataFormat = DataFormat.TwosComplement)]
        public uint curDiamond
        {
            get { return _curDiamond; }
            set { _curDiamond = value; }
        }
    }
}
