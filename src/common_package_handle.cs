/*
 * Routes each incoming Packet to game state, through a lazily created shared instance.
 * handlePacket first offers the packet to the delegates registered with addPacketHandle; if any of
 * them reports PACKET_HANDLED, it stops there. Otherwise it picks a built-in handler by packageID.
 * That handler casts the content to the matching gateproto message, copies its fields into
 * RoleData or the static TigerGameLogic state, and then dispatches an EventManager event so
 * listeners can read the new values. A handler whose content cast fails returns early and still
 * reports PACKET_HANDLED.
 */
using System.Collections.Generic;

public class common_package_handle {
    /// <summary>
    /// Created on the first getInstance call; the public constructor still allows separate
    /// instances, each with its own delegate list.
    /// </summary>
    private static common_package_handle _instance;
    /// <summary>
    /// Delegates consulted before the built-in switch, newest first; the list keeps duplicates, and
    /// each copy is called.
    /// </summary>
    private List<FuncHadlePacket> _packetHandleList = new List<FuncHadlePacket>();

    public common_package_handle() {
    }

    public static common_package_handle getInstance() {
        if (common_package_handle._instance == null) {
            common_package_handle._instance = new common_package_handle();
        }
        return common_package_handle._instance;
    }

    public PACKET_HANDLE_STAT handlePacket(Packet pkt) {
        if (listHandlePacket(pkt) == PACKET_HANDLE_STAT.PACKET_HANDLED) {
            return PACKET_HANDLE_STAT.PACKET_HANDLED;
        }
        // The two nested switches act as one lookup on packageID: an ID not matched by the outer
        // switch falls to the inner one, and only IDs missing from both are logged as unknown.
        switch (pkt.packageID) {
            case opcodes.Opcodes.GC_SyncTigerMachineData_CSR:
                handleSyncMachineListData(pkt);
                break;
            case opcodes.Opcodes.GC_SyncSlotInfo_CSR:
                handleSyncSlotInfoData(pkt);
                break;
            case opcodes.Opcodes.GC_SyncMail_CSR:
                handleSyncMailData(pkt);
                break;
            case opcodes.Opcodes.GC_SyncScrollBroadcast_CSR:
                handleSyncScrollBroadcastData(pkt);
                break;
            default:
                {
                    switch (pkt.packageID)
                    {
                        case opcodes.Opcodes.CG_LoginSucceed_CSRT:
                            handleLoginSucc(pkt);
                            break;
                        case opcodes.Opcodes.CG_SyncRoleData_CSQ:
                            handleSyncRoleData(pkt);
                            break;
                        case opcodes.Opcodes.GC_SyncPetData_CSR:
                            handleSyncPetData(pkt);
                            break;
						case opcodes.Opcodes.GC_SyncDoubleInfo_CSR:
							handleSyncDoubleInfo(pkt);
						break;
						case opcodes.Opcodes.GC_SynJackPotGolds_CSR:
							handleSynJackPotGolds(pkt);
						break;
                        case opcodes.Opcodes.GC_SyncOffLineBonusData_CSR:
                            handleSyncOffLineBonusData(pkt);
                            break;
                        default:
                            {
                                UnityEngine.Debug.Log("unkown package id:" + pkt.packageID);
                                break;
                            }
                    }
                    break;
                }
        }
        // Reached after any built-in handler has run, and after the unknown-ID log, so this result
        // only says that no registered delegate claimed the packet; the built-in handlers' own
        // results are discarded.
        return PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;
    }

    public void addPacketHandle(FuncHadlePacket pktHandle) {
        this._packetHandleList.Add(pktHandle);
    }

    /// <summary>
    /// Removes only the first equal delegate, so a delegate added twice needs two calls.
    /// </summary>
    public void removePacketHandle(FuncHadlePacket pktHandle) {
        if (this._packetHandleList.Contains(pktHandle)) {
            this._packetHandleList.Remove(pktHandle);
        }
    }

    /// <summary>
    /// Calls every registered delegate, newest first, even after one has reported PACKET_HANDLED,
    /// so several listeners can observe the same packet; the result is PACKET_HANDLED if at least
    /// one did.
    /// </summary>
    private PACKET_HANDLE_STAT listHandlePacket(Packet pkt) {
        int size = this._packetHandleList.Count;
        PACKET_HANDLE_STAT ret = PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;
        for (int i = size - 1; i >= 0; i--) {
            // The count is re-checked because a delegate may remove entries while it is called.
            // With three delegates, if the one at index 2 removes itself and the one at index 0,
            // the count drops to 1, so index 1 is skipped instead of throwing, and index 0 is
            // still called. Null entries are skipped.
            if (i < this._packetHandleList.Count
                && this._packetHandleList[i] != null
                && this._packetHandleList[i](pkt) == PACKET_HANDLE_STAT.PACKET_HANDLED) {
                ret = PACKET_HANDLE_STAT.PACKET_HANDLED;
            }
        }
        return ret;
    }

    /// <summary>
    /// Only logs; login success changes no state here.
    /// </summary>
    private PACKET_HANDLE_STAT handleLoginSucc(Packet pkt) {
        UnityEngine.Debug.Log("handleLoginSucc");
        return PACKET_HANDLE_STAT.PACKET_HANDLED;
    }
    private PACKET_HANDLE_STAT handleSyncRoleData(Packet pkt) {
        UnityEngine.Debug.Log("handleSyncRoleData");
        // A content of another type yields null, and the packet is consumed with no change.
        gateproto.CG_SyncRoleData packet = pkt.content as gateproto.CG_SyncRoleData;
        if (packet == null) return PACKET_HANDLE_STAT.PACKET_HANDLED;
        RoleData.GetInstance().RoleId = packet.roleid;
        RoleData.GetInstance().RoleName = packet.rolename;
        RoleData.GetInstance().Golds = packet.golds;
        RoleData.GetInstance().Diamond = packet.diamond;
        // Explicit cast to int; the seconds until free gold can be taken are kept in extraData
        // with the share count and VIP level.
        RoleData.GetInstance().extraData.takeFreeGoldLeftSecond = (int)packet.takeFreeGoldLeftSecond;
        RoleData.GetInstance().GameId = packet.gameId;
        RoleData.GetInstance().extraData.fbShareCountToday = packet.FbCountDay;
        RoleData.GetInstance().extraData.vipLv = packet.vip;
        UnityEngine.Debug.Log("oleData.GetInstance ().extraData.takeFreeGoldLeftSecond" + RoleData.GetInstance ().extraData.takeFreeGoldLeftSecond);
        // Dispatched only after every field is set, so listeners see a complete update; the event
        // carries no payload, and listeners read RoleData directly.
        EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncRoleData, null);
        return PACKET_HANDLE_STAT.PACKET_HANDLED;
    }
    private PACKET_HANDLE_STAT handleSyncPetData(Packet pkt) {
        UnityEngine.Debug.Log("handleSyncPetData");
        gateproto.GC_SyncPetData packet = pkt.content as gateproto.GC_SyncPetData;
        if (packet == null) return PACKET_HANDLE_STAT.PACKET_HANDLED;
        // Nothing from the pet message is stored; it only raises the role data event, the same one
        // handleSyncRoleData raises.
        EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncRoleData, null);
        return PACKET_HANDLE_STAT.PACKET_HANDLED;
    }

    private PACKET_HANDLE_STAT handleSyncOffLineBonusData(Packet pkt)
    {   
        UnityEngine.Debug.Log("handleSyncOffLineBonusData");
        gateproto.GC_SyncOffLineBonusData packet = pkt.content as gateproto.GC_SyncOffLineBonusData;
        if (packet == null) return PACKET_HANDLE_STAT.PACKET_HANDLED;

        // The bonus message's fields are not read; only the offline event is raised.
        EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncOfflineData, null);

        return PACKET_HANDLE_STAT.PACKET_HANDLED;
    }

    private PACKET_HANDLE_STAT handleSyncMachineListData(Packet pkt) {
        UnityEngine.Debug.Log("handleSyncMachineListData");
        // Clearing comes before the type check, so a mismatched content leaves the machine list
        // empty with no event raised; it also empties the old list object for any code still
        // holding it.
        TigerGameLogic.machineDataList.Clear();

        gateproto.GC_SyncTigerMachineData packet = pkt.content as gateproto.GC_SyncTigerMachineData;
        if (packet == null) return PACKET_HANDLE_STAT.PACKET_HANDLED;

        // The reference is replaced by the packet's own list, not copied into the old one.
        TigerGameLogic.machineDataList = packet.machineList;
        EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncTigerMachineList, null);
        return PACKET_HANDLE_STAT.PACKET_HANDLED;
    }
    private PACKET_HANDLE_STAT handleSyncSlotInfoData(Packet pkt) {
        gateproto.GC_SyncSlotInfo packet = pkt.content as gateproto.GC_SyncSlotInfo;
        if (packet == null) return PACKET_HANDLE_STAT.PACKET_HANDLED;

        // Each column is cleared and then replaced by the packet's list, so code still holding an
        // old column list sees it empty while TigerGameLogic points at the new one.
        TigerGameLogic.slotInfoCol1.Clear();
        TigerGameLogic.slotInfoCol1 = packet.slotcol1;
        TigerGameLogic.slotInfoCol2.Clear();
        TigerGameLogic.slotInfoCol2 = packet.slotcol2;
        TigerGameLogic.slotInfoCol3.Clear();
        TigerGameLogic.slotInfoCol3 = packet.slotcol3;
        TigerGameLogic.slotInfoCol4.Clear();
        TigerGameLogic.slotInfoCol4 = packet.slotcol4;
        TigerGameLogic.slotInfoCol5.Clear();
        TigerGameLogic.slotInfoCol5 = packet.slotcol5;
        TigerGameLogic.spinresultlines.Clear();
        TigerGameLogic.spinresultlines = packet.lines;
        TigerGameLogic.winGoldsCount = packet.winCount;
        TigerGameLogic.winDiamondCount = packet.winDiamond;
        TigerGameLogic.LeftFreeSpinCount = packet.leftFreeCount;
        // Balances are overwritten with the server's totals from this message, cast to uint.
        RoleData.GetInstance().Golds = (uint)packet.curGoldsCount;
        RoleData.GetInstance().Diamond = (uint)packet.curDiamond;

        // One event after all columns, lines, win counts, free spins and balances are set.
        EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncTigerSlotTableInfoList, null);
        return PACKET_HANDLE_STAT.PACKET_HANDLED;
    }
    private PACKET_HANDLE_STAT handleSyncMailData(Packet pkt) {
        UnityEngine.Debug.Log("handleSyncMailData");

        gateproto.GC_SyncMail packet = pkt.content as gateproto.GC_SyncMail;
        if (packet == null) return PACKET_HANDLE_STAT.PACKET_HANDLED;

        // The old list object is emptied before the reference is swapped to the packet's list.
        RoleData.GetInstance().mailList.Clear();
        RoleData.GetInstance().mailList = packet.mailList;
        
        EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncMailList, null);
        return PACKET_HANDLE_STAT.PACKET_HANDLED;
    }

    private PACKET_HANDLE_STAT handleSyncScrollBroadcastData(Packet pkt) {
        UnityEngine.Debug.Log("handleSyncScrollBroadcastData");
        gateproto.GC_SyncScrollBroadcast packet = pkt.content as gateproto.GC_SyncScrollBroadcast;
        if (packet == null) return PACKET_HANDLE_STAT.PACKET_HANDLED;
        // The whole broadcast list goes into the ScrollBroadCastManager queue; no event is
        // dispatched here.
        MonoSingleton<ScrollBroadCastManager>.instance.Enqueue(packet.scrollbroadcastList);
        return PACKET_HANDLE_STAT.PACKET_HANDLED;
    }

	private  PACKET_HANDLE_STAT handleSyncDoubleInfo(Packet pkt){
		UnityEngine.Debug.Log("handleSyncDoubleInfo");
		gateproto.GC_SyncDoubleInfo packet = pkt.content as gateproto.GC_SyncDoubleInfo;
		if (packet == null) return PACKET_HANDLE_STAT.PACKET_HANDLED;
        // otype 1 stores the card list as the double-card query record; otype 2 stores the current
        // round's win count, cards and balances; any other otype changes nothing but is still
        // reported handled.
        if(packet.otype == 1){
            RoleData.GetInstance().extraData.doubleCardList = packet.cardList;
            EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncQueryDoubleCardRec, null);
        }else if(packet.otype == 2){
            RoleData.GetInstance().doubelBetWinCount = packet.wincount;
            RoleData.GetInstance().curDoubleResult = packet.cardList;

            RoleData.GetInstance().Golds = packet.curGolds;

            RoleData.GetInstance().Diamond = packet.curDiamond;
            EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncCurDoubleCardRec, null);
        }
		return PACKET_HANDLE_STAT.PACKET_HANDLED;
	}

	private PACKET_HANDLE_STAT handleSynJackPotGolds(Packet pkt)
	{
		gateproto.GC_SynJackPotGolds packet = pkt.content as gateproto.GC_SynJackPotGolds;
		if (packet == null) return PACKET_HANDLE_STAT.PACKET_HANDLED;

		// Set before the event so that listeners read the new amount.
		TigerGameLogic.JackPotGolds = packet.golds;

		EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncJackPotGolds, null);

		return PACKET_HANDLE_STAT.PACKET_HANDLED;
	}
}
