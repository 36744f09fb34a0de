/*
 * Describes the broadcast push: GC_SyncScrollBroadcast carries a repeated list of
 * S_ScrollBroadcastInfo entries, each a kind number, an ordering number and three text parameters.
 * In the game server stub, Game.AddNews queues entries with MType set equal to Id, so ordering by
 * MType there groups the entries by kind.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using gateproto;

namespace gateproto
{
    /// <summary>
    /// One broadcast. Id 0 shows param1 as it is; other ids pick the text "ui_scroll_" + Id and fill it
    /// from the params. MType orders a batch.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S_ScrollBroadcastInfo")]
    public class S_ScrollBroadcastInfo : ProtoBuf.IExtensible
    {
        private int _Id;
        private int _MType;
        private string _param1;
        private string _param2;
        private string _param3;
        private ProtoBuf.IExtension extensionObject;

        public S_ScrollBroadcastInfo() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"MType", DataFormat = DataFormat.TwosComplement)]
        public int MType
        {
            get { return _MType; }
            set { _MType = value; }
        }
        /// <summary>
        /// All three params are required, so each is written even when a kind uses fewer;
        /// Game.AddNews fills an unused one with an empty string, as the title broadcast from
        /// AddGolds does for param3.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"param1", DataFormat = DataFormat.Default)]
        public string param1
        {
            get { return _param1; }
            set { _param1 = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"param2", DataFormat = DataFormat.Default)]
        public string param2
        {
            get { return _param2; }
            set { _param2 = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"param3", DataFormat = DataFormat.Default)]
        public string param3
        {
            get { return _param3; }
            set { _param3 = value; }
        }
    }

    /// <summary>
    /// Broadcasts pushed by the server.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GC_SyncScrollBroadcast")]
    public class GC_SyncScrollBroadcast : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Entries keep the order they were written in; decoding appends to this getter-only list,
        /// so a reused instance must be cleared first.
        /// </summary>
        private readonly List<S_ScrollBroadcastInfo> _scrollbroadcastList = new List<S_ScrollBroadcastInfo>();
        private ProtoBuf.IExtension extensionObject;

        public GC_SyncScrollBroadcast() { }

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, Name = @"scrollbroadcastList", DataFormat = DataFormat.Default)]
        public List<S_ScrollBroadcastInfo> scrollbroadcastList
        {
            get { return _scrollbroadcastList; }
        }
    }
}
