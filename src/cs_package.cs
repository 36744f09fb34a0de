/*
 * Turns an incoming packet body into a typed protobuf-net message chosen by its opcode.
 * cs_package_factory fills an opcode-to-type table once in its constructor. decodePacket looks the
 * numeric id up in that table, deserializes the stream into a new instance of the mapped type and
 * wraps it with the opcode in a Packet. An id with no entry yields null instead of a packet, so
 * every caller has to handle that case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using ProtoBuf;
using ProtoBuf.Meta;
using gateproto;
using opcodes;
using UnityEngine;

public class cs_package_factory
{
    /// <summary>
    /// Written only in the constructor, so one factory can decode any number of packets from the
    /// same table.
    /// </summary>
    private Dictionary<Opcodes, Type> parser;

    public cs_package_factory()
    {
        parser = new Dictionary<Opcodes, Type>();

        // Indexer assignment means a repeated opcode would silently replace the earlier type
        // rather than throw. An opcode left out of this list is reported as unknown by
        // decodePacket.
        parser[Opcodes.CG_Login_CSQ] = typeof(gateproto.CG_Login);
        parser[Opcodes.CG_LoginSucceed_CSRT] = typeof(gateproto.CG_LoginSucceed);
        parser[Opcodes.CG_LoginOut_CSQ] = typeof(gateproto.CG_LoginOut);
        parser[Opcodes.CG_CreateCharacter_CSQ] = typeof(gateproto.CG_CreateCharacter);
        parser[Opcodes.CG_SyncRoleData_CSQ] = typeof(gateproto.CG_SyncRoleData);
        parser[Opcodes.CG_CreateRole_CSQ] = typeof(gateproto.CG_CreateRole);
        parser[Opcodes.GC_SyncPetData_CSR] = typeof(gateproto.GC_SyncPetData);
        parser[Opcodes.CG_EnterGame_CSQ] = typeof(gateproto.CG_EnterGame);
        parser[Opcodes.CG_PetFunc_CSQ] = typeof(gateproto.CG_PetFunc);
        parser[Opcodes.CG_CommonResponse_CSRT] = typeof(gateproto.CG_CommonResponse);
        parser[Opcodes.CG_CommonErrorResponse_CSRT] = typeof(gateproto.CG_CommonErrorResponse);
        parser[Opcodes.GC_SyncOffLineBonusData_CSR] = typeof(gateproto.GC_SyncOffLineBonusData);
        parser[Opcodes.CG_OffLineBonusFunc_CSQ] = typeof(gateproto.CG_OffLineBonusFunc);
        parser[Opcodes.CG_StartBattle_CSQ] = typeof(gateproto.CG_StartBattle);
        parser[Opcodes.GC_SyncBattleResult_CSR] = typeof(gateproto.GC_SyncBattleResult);
        parser[Opcodes.GC_SyncDaySign_CSR] = typeof(gateproto.GC_SyncDaySign);
        parser[Opcodes.CG_DaySign_CSQ] = typeof(gateproto.CG_DaySign);
        parser[Opcodes.CG_TigerMachine_CSQ] = typeof(gateproto.CG_TigerMachine);
        parser[Opcodes.GC_SyncTigerMachineData_CSR] = typeof(gateproto.GC_SyncTigerMachineData);
        parser[Opcodes.CG_TigerSitDown_CSQ] = typeof(gateproto.CG_TigerSitDown);
        parser[Opcodes.CG_TigerSpin_CSQ] = typeof(gateproto.CG_TigerSpin);
        parser[Opcodes.GC_SyncSlotInfo_CSR] = typeof(gateproto.GC_SyncSlotInfo);
        parser[Opcodes.CG_TakeFreeGolds_CSQ] = typeof(gateproto.CG_TakeFreeGolds);
        parser[Opcodes.CG_QueryMail_CSQ] = typeof(gateproto.CG_QueryMail);
        parser[Opcodes.GC_SyncMail_CSR] = typeof(gateproto.GC_SyncMail);
        parser[Opcodes.GC_SyncScrollBroadcast_CSR] = typeof(gateproto.GC_SyncScrollBroadcast);
        parser[Opcodes.CG_ExchangeItem_CSQ] = typeof(gateproto.CG_ExchangeItem);
        parser[Opcodes.CG_FeedBack_CSQ] = typeof(gateproto.CG_FeedBack);
        parser[Opcodes.CG_TakeMailAttach_CSQ] = typeof(gateproto.CG_TakeMailAttach);
        parser[Opcodes.CG_DoubleBet_CSQ] = typeof(gateproto.CG_DoubleBet);
        parser[Opcodes.GC_SyncDoubleInfo_CSR] = typeof(gateproto.GC_SyncDoubleInfo);
        parser[Opcodes.CG_QueryDoubleCardRec_CSQ] = typeof(gateproto.CG_QueryDoubleCardRec);
        parser[Opcodes.GC_SynJackPotGolds_CSR] = typeof(gateproto.GC_SynJackPotGolds);
        parser[Opcodes.CG_JackPotLuckyDraw_CSQ] = typeof(gateproto.CG_JackPotLuckyDraw);
        parser[Opcodes.CG_ClientHeart_CSQ] = typeof(gateproto.CG_ClientHeart);
        parser[Opcodes.CG_SetNickName_CSQ] = typeof(gateproto.CG_SetNickName);
        parser[Opcodes.CG_FBShareGetGolds_CSQ] = typeof(gateproto.CG_FBShareGetGolds);
        parser[Opcodes.GC_SyncPaySuc_CSQ] = typeof(gateproto.GC_SyncPaySuc);
        parser[Opcodes.CG_LeaveRoom_CSQ] = typeof(gateproto.CG_LeaveRoom);
    }
    /// <summary>
    /// The id arrives as a 16-bit value and is cast to Opcodes. protobuf-net reads from the
    /// stream's current position to its end, so the stream should hold only this message's body.
    /// </summary>
    public Packet decodePacket(UInt16 pktID, MemoryStream stream)
    {
        // Casting a number to an enum never fails, so this lookup is the only check on the id. For
        // example, an id with no entry here is logged and gives null.
        if (!parser.ContainsKey((Opcodes)pktID))
        {
            Debug.Log("unkonw pkt id" + pktID);
            return null;
        }
        Packet pkt = new Packet();
        pkt.packageID = (Opcodes)pktID;

        // There is no try/catch here, so an exception from malformed bytes reaches the caller. The
        // as-cast gives null content, not an exception, if the mapped type does not implement
        // IExtensible.
        pkt.content = RuntimeTypeModel.Default.Deserialize(stream, null, parser[pkt.packageID]) as IExtensible;

        return pkt;

    }
}

/// <summary>
/// Pairs an opcode with its decoded message. The empty constructor leaves content null until it is
/// set, which is how decodePacket fills it field by field.
/// </summary>
public class Packet
{
    public Opcodes packageID;
    public IExtensible content;
    public Packet()
    {

    }
    public Packet(Opcodes id, IExtensible content)
    {
        packageID = id;
        this.content = content;
    }
}
