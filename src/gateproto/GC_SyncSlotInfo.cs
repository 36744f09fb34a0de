/*
 * Describes a slot spin result: GC_SyncSlotInfo holds five repeated lists of S_SyncSlotInfo cells,
 * one per reel column, a repeated list of S_SlotLineInfo winning lines, and five required numbers
 * for winnings, free spins and balances. Every cell and line is its own embedded message, so a
 * full grid costs fifteen length-prefixed entries. Game.Evaluate in the game server stub builds
 * the same pieces from a grid indexed [column, row] from 0.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// One cell of a reel: elementId is a slot_element_id of the tigerslotconfig table.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_SyncSlotInfo")]
    public class S_SyncSlotInfo : ProtoBuf.IExtensible
    {
        private string _elementId;
        private ProtoBuf.IExtension extensionObject;

        public S_SyncSlotInfo() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Game compares cells by string equality, so an id must match the table's text exactly for
        /// cells to count as the same element.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"elementId", DataFormat = DataFormat.Default)]
        public string elementId
        {
            get { return _elementId; }
            set { _elementId = value; }
        }
    }

    /// <summary>
    /// One winning line: lineId is a lineid of the tigerline table, bcount how many cells of it
    /// (2 to 5, from the first column) pay.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_SlotLineInfo")]
    public class S_SlotLineInfo : ProtoBuf.IExtensible
    {
        private string _lineId;
        private int _bcount;
        private ProtoBuf.IExtension extensionObject;

        public S_SlotLineInfo() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = true, Name = @"lineId", DataFormat = DataFormat.Default)]
        public string lineId
        {
            get { return _lineId; }
            set { _lineId = value; }
        }
        /// <summary>
        /// Counted from the line's first cell until the element changes: cells holding A, A, A, B,
        /// A give 3, because the last A is never reached.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"bcount", DataFormat = DataFormat.TwosComplement)]
        public int bcount
        {
            get { return _bcount; }
            set { _bcount = value; }
        }
    }

    /// <summary>
    /// Result of a spin: the five reels (three cells each, rows 1 to 3), the winning lines, the
    /// golds and diamonds won, the free spins left and the balances after the spin.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GC_SyncSlotInfo")]
    public class GC_SyncSlotInfo : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Five separate fields rather than a nested grid: column n is field n, and a column with
        /// no cells is simply absent on the wire.
        /// </summary>
        private readonly List<S_SyncSlotInfo> _slotcol1 = new List<S_SyncSlotInfo>();
        private readonly List<S_SyncSlotInfo> _slotcol2 = new List<S_SyncSlotInfo>();
        private readonly List<S_SyncSlotInfo> _slotcol3 = new List<S_SyncSlotInfo>();
        private readonly List<S_SyncSlotInfo> _slotcol4 = new List<S_SyncSlotInfo>();
        private readonly List<S_SyncSlotInfo> _slotcol5 = new List<S_SyncSlotInfo>();
        /// <summary>
        /// Empty when no line paid, and then it writes nothing; Game.Evaluate also skips a line
        /// whose golds and diamonds both come to 0.
        /// </summary>
        private readonly List<S_SlotLineInfo> _lines = new List<S_SlotLineInfo>();
        private int _winCount;
        private int _winDiamond;
        private int _leftFreeCount;
        private int _curGoldsCount;
        private int _curDiamond;
        private ProtoBuf.IExtension extensionObject;

        public GC_SyncSlotInfo() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, Name = @"slotcol1", DataFormat = DataFormat.Default)]
        public List<S_SyncSlotInfo> slotcol1
        {
            get { return _slotcol1; }
        }
        [ProtoMember(2, Name = @"slotcol2", DataFormat = DataFormat.Default)]
        public List<S_SyncSlotInfo> slotcol2
        {
            get { return _slotcol2; }
        }
        [ProtoMember(3, Name = @"slotcol3", DataFormat = DataFormat.Default)]
        public List<S_SyncSlotInfo> slotcol3
        {
            get { return _slotcol3; }
        }
        [ProtoMember(4, Name = @"slotcol4", DataFormat = DataFormat.Default)]
        public List<S_SyncSlotInfo> slotcol4
        {
            get { return _slotcol4; }
        }
        [ProtoMember(5, Name = @"slotcol5", DataFormat = DataFormat.Default)]
        public List<S_SyncSlotInfo> slotcol5
        {
            get { return _slotcol5; }
        }
        [ProtoMember(6, Name = @"lines", DataFormat = DataFormat.Default)]
        public List<S_SlotLineInfo> lines
        {
            get { return _lines; }
        }
        /// <summary>
        /// In Game.Evaluate the golds come from the bet times the odds over 100: a 1000 bet in room
        /// 1 with three of the fifth non-scatter element pays 1000 × 200 / 100 = 2000 golds, plus
        /// 1000 × 300 / 10000 = 30 diamonds from the diamond table.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name = @"winCount", DataFormat = DataFormat.TwosComplement)]
        public int winCount
        {
            get { return _winCount; }
            set { _winCount = value; }
        }
        [ProtoMember(8, IsRequired = true, Name = @"winDiamond", DataFormat = DataFormat.TwosComplement)]
        public int winDiamond
        {
            get { return _winDiamond; }
            set { _winDiamond = value; }
        }
        /// <summary>
        /// In the game server stub free spins come from Game.FreeSpinsFor: 3 scatters give 5, 4
        /// give 10, fewer than 3 give none.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name = @"leftFreeCount", DataFormat = DataFormat.TwosComplement)]
        public int leftFreeCount
        {
            get { return _leftFreeCount; }
            set { _leftFreeCount = value; }
        }
        /// <summary>
        /// Signed 32-bit, unlike the uint balances of GC_SyncDoubleInfo; a negative value would
        /// cost ten bytes as a varint.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"curGoldsCount", DataFormat = DataFormat.TwosComplement)]
        public int curGoldsCount
        {
            get { return _curGoldsCount; }
            set { _curGoldsCount = value; }
        }
        [ProtoMember(11, IsRequired = true, Name = @"curDiamond", DataFormat = DataFormat.TwosComplement)]
        public int curDiamond
        {
            get { return _curDiamond; }
            set { _curDiamond = value; }
        }
    }
}
