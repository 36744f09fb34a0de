/*
 * Room-type chooser. Each room button stores NORMAL or HIGH in TigerGameLogic.enterRoomType and
 * sends a machine-list request with that type. The packet handler then opens the game panel when
 * EnterTigeRoom succeeds, or queues a tip when it fails.
 */
using UnityEngine;
using gateproto;
using opcodes;

public class TigerLobbySelectRoomPanel: UIBase {
	
	public GameObject btnReturn;

	public GameObject btnNormalRoom;
	public GameObject btnHighRoom;
	
	void Start()
	{
		UIEventListener.Get(btnReturn).onClick = OnClickReturn ;
		UIEventListener.Get(btnNormalRoom).onClick = OnNormalRoom ;
		UIEventListener.Get(btnHighRoom).onClick = OnHighRoom ;


	}
	
	public override void AddEventLisenter()
	{
		base.AddEventLisenter();
		common_package_handle.getInstance().addPacketHandle(handlerPacket);
	}
	public override void RemoveEventLisenter()
	{
		base.RemoveEventLisenter();
		common_package_handle.getInstance().removePacketHandle(handlerPacket);
	}
	
	void OnClickReturn(GameObject go)
	{
		// Return pops back to the main UI panel.
		UIManager.instance.PopToPane(typeof(MainUIPanel), true);
	}

	void OnNormalRoom(GameObject go)
	{
		// The type is stored before EnterRoom, because EnterRoom reads it. TigerLobbyPanel and
		// TigerHelpPanel also read it later.
		TigerGameLogic.enterRoomType = (int)EnterRoomType.NORMAL;
		EnterRoom();

	}
	void OnHighRoom(GameObject go)
	{
		TigerGameLogic.enterRoomType = (int)EnterRoomType.HIGH;
		EnterRoom();
	}
	void EnterRoom()
	{
		
		gateproto.CG_TigerMachine cmd = new gateproto.CG_TigerMachine();
		cmd.mtype = TigerGameLogic.enterRoomType;
		Packet pkt = new Packet();
		pkt.packageID = Opcodes.CG_TigerMachine_CSQ;
		pkt.content = cmd;
		net_manager.getInstance().SendPacket(pkt);

	}
	private PACKET_HANDLE_STAT handlerPacket(Packet p_pkt){
		if (p_pkt.packageID == Opcodes.CG_CommonResponse_CSRT) {
			gateproto.CG_CommonResponse rsp = p_pkt.content as gateproto.CG_CommonResponse;

			if (rsp != null) {
				// Success for EnterTigeRoom stores param1 as the remaining free spins before the game
				// panel opens, so the panel can read it.
				if(rsp.packetType == ResPacketType.EnterTigeRoom)
				{
					TigerGameLogic.LeftFreeSpinCount = rsp.param1;
					UIManager.instance.PushPane(typeof(TigerGamePanel), false);
				}
			}
			// Common responses of any packetType are reported handled, and other packet ids are
			// returned unhandled.
			return PACKET_HANDLE_STAT.PACKET_HANDLED;  
		} 
		else if (p_pkt.packageID == Opcodes.CG_CommonErrorResponse_CSRT) {
			gateproto.CG_CommonErrorResponse rsp = p_pkt.content as gateproto.CG_CommonErrorResponse;
		
			if (rsp != null) {
				// An EnterTigeRoom failure is queued on the scrolling tip bar with its error code and
				// param1.
				if(rsp.packetType == ResPacketType.EnterTigeRoom)
				{
					TipInfo eTipInfo = new TipInfo();
					eTipInfo.packType = rsp.packetType;
					eTipInfo.errorCode = rsp.errorCode;
					eTipInfo.param1 = rsp.param1;
					ScrollTipBarMananger.instance.Enqueue(eTipInfo);
				}
			}			
			return PACKET_HANDLE_STAT.PACKET_HANDLED;  

		}
		return PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;	
	}
	

}
