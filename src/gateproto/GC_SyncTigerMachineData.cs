/*
 * Describes a room's machine list as a repeated field of S_TigerMachineInfo entries, which declare
 * no fields of their own.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// One machine of the room's machine list. The client reads no field of it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_TigerMachineInfo")]
    public class S_TigerMachineInfo : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Any field a sender puts in a machine entry ends up here as unknown data, since the type
        /// declares none.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;

        public S_TigerMachineInfo() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    /// <summary>
    /// Machine list of a room.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GC_SyncTigerMachineData")]
    public class GC_SyncTigerMachineData : ProtoBuf.IExtensible
    {
        private readonly List<S_TigerMachineInfo> _machineList = new List<S_TigerMachineInfo>();
        private ProtoBuf.IExtension extensionObject;

        public GC_SyncTigerMachineData() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Each machine is an empty embedded message of two bytes, tag 0x0A and length 0: three
        /// machines cost six bytes, and only their count carries information.
        /// </summary>
        [ProtoMember(1, Name = @"machineList", DataFormat = DataFormat.Default)]
        public List<S_TigerMachineInfo> machineList
        {
            get { return _machineList; }
        }
    }
}
