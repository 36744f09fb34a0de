/*
 * A Unity component that starts the server connection and, every frame, feeds the packets received
 * so far into common_package_handle. Awake makes the latest instance the static one and keeps its
 * object across scene loads, and OnDestroy closes the network.
 */
using ProtoBuf;
using UnityEngine;
public class net_instance : MonoBehaviour {
	static net_instance	_instance;
	common_package_handle _pktHandle;

	[HideInInspector]
	public string m_serverIP = "192.168.1.184";
	[HideInInspector]
	public int m_serverPort = 1001;
	

	public static net_instance getInstance()
	{
		return net_instance._instance;
	}

	void Awake()
	{
		net_instance._instance = this;
        _pktHandle = common_package_handle.getInstance();
        DontDestroyOnLoad(gameObject);
    }
	
	public void connectToServer()
	{
		UnityEngine.Debug.Log ("connect to server ip:" + m_serverIP + " port:" + m_serverPort);
		net_manager.getInstance().connectTo(m_serverIP, m_serverPort, connectToServerCallback);
	}

    public void connectToServer(string ip, int port) {
        m_serverIP = ip;
        m_serverPort = port;
        connectToServer();
    }

	public void connectToServerCallback(NET_STATE netStat){
		switch(netStat)
		{
		case NET_STATE.SERVER_CONNECT_OK:
			UnityEngine.Debug.Log ("connect to server ok!");
			break;

		default:
			UnityEngine.Debug.Log ("connect to server failed!");
			break;
		}	
	}
	
	// Update is called once per frame
	void Update () {
		Packet curPkt = null;
		PACKET_HANDLE_STAT curPktHandleStat = PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;
		net_manager	netMgr = net_manager.getInstance();
		// fetchPacket decodes at most one buffered frame per call, so looping until null handles,
		// on Unity's main thread, every complete frame that has arrived.
		while ((curPkt = netMgr.fetchPacket ()) != null) {
			if (curPktHandleStat == PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED)
			{
				_pktHandle.handlePacket (curPkt);
			}
		}
	}

	void OnDestroy()
	{
		net_manager	netMgr = net_manager.getInstance();
		netMgr.close();
	}
}
