/*
 * Protobuf-net contract for one role's data: string ids and name, unsigned counters, a string
 * gameId and two signed ints, each marked required. Tag 2 is not used, so the numbers run 1 and
 * then 3 to 11.
 */
using System;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    [Serializable, ProtoContract(Name = @"CG_SyncRoleData")]
    public class CG_SyncRoleData : ProtoBuf.IExtensible
    {
        private string _roleid;
        private string _rolename;
        private uint _golds;
        private uint _diamond;
        private uint _lv;
        private uint _exp;
        private uint _takeFreeGoldLeftSecond;
        private string _gameId;
        private int _FbCountDay;
        private int _vip;

        private ProtoBuf.IExtension extensionObject;

        public CG_SyncRoleData() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Tags must match the peer's schema exactly. Filling the gap at 2 or shifting later
        /// numbers would make each side misread the other's fields.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"roleid", DataFormat = DataFormat.Default)]
        public string roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"rolename", DataFormat = DataFormat.Default)]
        public string rolename
        {
            get { return _rolename; }
            set { _rolename = value; }
        }
        /// <summary>
        /// A uint with TwosComplement is a plain varint. For example, golds of 300 encodes as tag
        /// byte 0x20 and value bytes 0xAC 0x02, and the largest uint takes five value bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"golds", DataFormat = DataFormat.TwosComplement)]
        public uint golds
        {
            get { return _golds; }
            set { _golds = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"diamond", DataFormat = DataFormat.TwosComplement)]
        public uint diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"lv", DataFormat = DataFormat.TwosComplement)]
        public uint lv
        {
            get { return _lv; }
            set { _lv = value; }
        }
        [ProtoMember(7, IsRequired = true, Name = @"exp", DataFormat = DataFormat.TwosComplement)]
        public uint exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        /// <summary>
        /// Like the other counters this is unsigned, so it cannot carry a negative value. A value
        /// of 0 is still written because the field is required.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"takeFreeGoldLeftSecond", DataFormat = DataFormat.TwosComplement)]
        public uint takeFreeGoldLeftSecond
        {
            get { return _takeFreeGoldLeftSecond; }
            set { _takeFreeGoldLeftSecond = value; }
        }
        [ProtoMember(9, IsRequired = true, Name = @"gameId", DataFormat = DataFormat.Default)]
        public string gameId
        {
            get { return _gameId; }
            set { _gameId = value; }
        }
        /// <summary>
        /// FbCountDay and vip are signed ints, unlike the uint counters above. A negative value is
        /// valid here but encodes as ten varint bytes.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"FbCountDay", DataFormat = DataFormat.TwosComplement)]
        public int FbCountDay
        {
            get { return _FbCountDay; }
            set { _FbCountDay = value; }
        }
        [ProtoMember(11, IsRequired = true, Name = @"vip", DataFormat = DataFormat.TwosComplement)]
        public int vip
        {
            get { return _vip; }
            set { _vip = value; }
        }
    }

}
