/*
 * Machine-table lobby. Start requests the machine list for the room type stored in TigerGameLogic.
 * The sync event then rebuilds the grid from TigerGameLogic.machineDataList in containers of up to
 * 18 machines. A common response to the sit-down request pushes the game panel. The UIBase add and
 * remove hooks attach and detach both the event listener and the packet handler.
 */
using UnityEngine;
using gateproto;
using opcodes;

public class TigerLobbyPanel: UIBase {

	public GameObject btnReturn;

	public GameObject UIGrid;

	void Start()
	{
		UIEventListener.Get(btnReturn).onClick = OnClickBtnReturn;

		QueryMachineList();
	}

	public override void AddEventLisenter()
	{
		base.AddEventLisenter();
		EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SyncTigerMachineList,onSyncTigerMachineList);
		// The packet handler joins the shared dispatcher, and RemoveEventLisenter detaches it with
		// the event listener.
		common_package_handle.getInstance().addPacketHandle(handlerPacket);

	}
	public override void RemoveEventLisenter()
	{
		base.RemoveEventLisenter();
		common_package_handle.getInstance().removePacketHandle(handlerPacket);
		EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SyncTigerMachineList,onSyncTigerMachineList);
	}

	private PACKET_HANDLE_STAT handlerPacket(Packet p_pkt){


		// Every common response or error is reported handled, whatever its packetType. Only the
		// reply to the sit-down request acts on it.
		if (p_pkt.packageID == Opcodes.CG_CommonResponse_CSRT) {
			gateproto.CG_CommonResponse rsp = p_pkt.content as gateproto.CG_CommonResponse;

			if (rsp != null) {
				if(rsp.packetType == (int)Opcodes.CG_TigerSitDown_CSQ)
				{
					// Success for the sit-down opens the game panel; the error path only logs.
					UIManager.instance.PushPane(typeof(TigerGamePanel), false);
				}
			}
			return PACKET_HANDLE_STAT.PACKET_HANDLED;  
		} 
		else if (p_pkt.packageID == Opcodes.CG_CommonErrorResponse_CSRT) {

			gateproto.CG_CommonErrorResponse rsp = p_pkt.content as gateproto.CG_CommonErrorResponse;
			if (rsp != null) {
				if(rsp.packetType == (int)Opcodes.CG_TigerSitDown_CSQ)
				{								 
					Debug.Log("tiger sit down error");
				}
			}			
			return PACKET_HANDLE_STAT.PACKET_HANDLED;  

		}
		// Packet ids other than the two common responses are returned as unhandled.
		return PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;	
	}

	void onSyncTigerMachineList(object p_param)
	{
		Debug.Log("machine Count"+TigerGameLogic.machineDataList.Count);
		ShowTabel();
	}

	void QueryMachineList()
	{

		gateproto.CG_TigerMachine cmd = new gateproto.CG_TigerMachine();
		// Uses the room type that TigerLobbySelectRoomPanel stored before this panel opened.
		cmd.mtype = TigerGameLogic.enterRoomType;
		Packet pkt = new Packet();
		pkt.packageID = Opcodes.CG_TigerMachine_CSQ;
		pkt.content = cmd;
		net_manager.getInstance().SendPacket(pkt);
	}

	void OnClickBtnReturn(GameObject go)
	{
		// Return pops back to the room selection panel.
		UIManager.instance.PopToPane(typeof(TigerLobbySelectRoomPanel), true);
	}

	void ShowTabel()
	{
		int i =0;
		int count= 0;
		int leavecount = 0;
		// Each sync rebuilds the table, so the old containers go first, at once, before the layout.
		for(i = UIGrid.transform.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(UIGrid.transform.GetChild(i).gameObject);
		}
		// Integer division gives the number of full containers. With 40 machines, count is 2 and
		// leavecount is 4; with 36, count is 2 and no partial container is built.
		count  = TigerGameLogic.machineDataList.Count/18;
		Debug.Log("count"+count);
		leavecount = TigerGameLogic.machineDataList.Count- count*18;
		for( i =0;i<count;i++)
		{
			GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/tiger/ItemTigerTableContainer"));
			go.transform.parent = UIGrid.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			
			// Container i gets machines i*18 through i*18+17.
			go.GetComponent<ItemTigerTableContainer>().ShowData(TigerGameLogic.machineDataList.GetRange(i*18,18));
		}
		if(leavecount >0)
		{
			GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/tiger/ItemTigerTableContainer"));
			go.transform.parent = UIGrid.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;

			// The last container holds the leftover machines, starting right after the last full
			// page.
			go.GetComponent<ItemTigerTableContainer>().ShowData(TigerGameLogic.machineDataList.GetRange(count*18,leavecount));
		}

		UIGrid.GetComponent<UIGrid>().Reposition();

	}
}
