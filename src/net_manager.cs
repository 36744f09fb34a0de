/*
 * Sits between the socket layer and the game. connectTo builds a network object whose received
 * bytes come back through OnRecvData, and whose disconnect raises a dialog leading back to login.
 * A frame is a 4-byte length counting the 2-byte packet ID plus the protobuf payload, followed by
 * that ID and payload. OnRecvData turns one frame into a Packet through cs_package_factory and
 * queues it, fetchPacket pops packets one at a time, and SendPacket writes the same layout.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class net_manager {
	public network	m_csNetwork;
	private string m_szServerIp;
	private int m_i32ServerPort;
	private cs_package_factory	m_pktFactory;
	/// <summary>
	/// Filled inside network.DecodeData, which fetchPacket itself calls, so queueing and fetching
	/// happen on the same thread.
	/// </summary>
	private Queue<Packet>	m_pktQueue;
	
	public net_manager(){
		this.m_pktQueue = new Queue<Packet>();
		this.m_pktFactory = new cs_package_factory ();
	}
	
	private static net_manager	s_instance;
	public static net_manager getInstance(){
		if (s_instance == null) {
			s_instance = new net_manager ();
		}
		return s_instance;
	}
	
	public void connectTo(string szServerIp, int i32ServerPort, FnConnectToServerCallBack connectCallback) {
        m_szServerIp = szServerIp;
        m_i32ServerPort = i32ServerPort;
        m_csNetwork = new network(OnRecvData, m_szServerIp, m_i32ServerPort, connectCallback);
        m_csNetwork.funcDisconnectCallback = onServerDisconnected;
        m_csNetwork.Init ();
	}

	/// <summary>
	/// Parses at most one frame from the start of the buffer. Returning -1 leaves i32RemainSize
	/// equal to the input size, so incomplete data stays buffered for the next call. Example: 20
	/// buffered bytes with a length field of 10 form a 14-byte frame with an 8-byte payload; once
	/// the decoder reads all 8, the offset is 14 and 6 bytes remain.
	/// </summary>
	public int OnRecvData(byte[] pReciveBuffer, int i32BufferSize, out int i32RemainSize)
	{
        i32RemainSize = i32BufferSize;
        // the 2 is proto_id length
        if (i32BufferSize <= 4) {
            return -1;
        }
		int	i32Offset = 0;
		uint	u32BufferSize = MsByteUtils.readUInt(pReciveBuffer, i32Offset);
		i32Offset += 4;
		if (u32BufferSize < 2) {
            return -1;
		}
		// Waits until the whole frame, length field included, has arrived; widening to long keeps
		// the sum from overflowing uint.
		if (i32BufferSize < (long)u32BufferSize + 4) {
            return -1;
		}
		UInt16	u16PktID = MsByteUtils.readUShort(pReciveBuffer, i32Offset);
		i32Offset += 2;
		byte[] packetBuf = new byte[u32BufferSize -2];
		Array.Copy (pReciveBuffer, i32Offset, packetBuf, 0, u32BufferSize -2);
		MemoryStream ms = new MemoryStream (packetBuf, 0, (int)u32BufferSize -2, false);
		ms.Position = 0;
		Packet recvedPacket = m_pktFactory.decodePacket(u16PktID, ms);					
		i32Offset += (int)(ms.Position);
		i32RemainSize = i32BufferSize - i32Offset;
		this.m_pktQueue.Enqueue (recvedPacket);
        return 0;
    }   
    
	public void close()
	{
		UnityEngine.Debug.Log ("client close------------------------");
		if(this.m_csNetwork != null){
			this.m_csNetwork.UnInit ();
		}
	}
	
	/// <summary>
	/// Returns null when no connection was ever made or no complete frame is buffered; through
	/// DecodeData, a call may also tear down a dropped link.
	/// </summary>
	public Packet	fetchPacket()
	{
        Packet curPkt = null;
        if (m_csNetwork == null) {
			return curPkt;
		}
		this.m_csNetwork.DecodeData ();
		if (this.m_pktQueue.Count != 0) {
			curPkt = this.m_pktQueue.Dequeue ();
		}
		return curPkt;
	}

	public bool	hasPacket()
	{
		if (this.m_pktQueue.Count == 0) {
			return false;
		} else {
			return true;
		}
	}
	
	public bool isConnected()
	{
		if (this.m_csNetwork == null) {
			return false;
		}
		return this.m_csNetwork.isConnected ();
	}
	public  int SendPacket(opcodes.Opcodes packetId, IExtensible  content)
	{
		Packet pkt = new Packet ();
		pkt.packageID = packetId;
		pkt.content = content;
		return this.SendPacket (pkt);
	}

	public int	SendPacket(Packet pkt)
	{
		if (isConnected() == false) 
		{
			DebugExt.LogRed("net not connected");
			return -1;
		}
		if (pkt == null) {
			return -1;
		}
		// A zero ID is reported as success, but nothing is sent.
		if (pkt.packageID == 0)
		{
			Debug.Log(string.Format("<color=red>{0}</color>", "SendPacket with pkt 0 id"));
			return 0;
		}
		MemoryStream ms = new MemoryStream ();
		ProtoBuf.Serializer.Serialize (ms, pkt.content);	
		// An 8-byte payload gives a length field of 10 and a 14-byte frame.
		uint u32BufferSize = (uint)(ms.Length + 2);
		byte[] pTmpBuffer = new byte[u32BufferSize + 4];
		int i32Offset = 0;
		MsByteUtils.writeUInt (pTmpBuffer, i32Offset, u32BufferSize);
		i32Offset += 4;	
		UInt16	u16PktID = (UInt16)pkt.packageID;
		MsByteUtils.writeUShort (pTmpBuffer, i32Offset, u16PktID);
		i32Offset += 2;
		// GetBuffer may be longer than the stream, so only ms.Length bytes are copied.
		Array.Copy (ms.GetBuffer (), 0, pTmpBuffer, i32Offset, ms.Length);
		i32Offset += (int)ms.Length;
		this.m_csNetwork.Send (pTmpBuffer, i32Offset);
		return 0;
	}

    public void onServerDisconnected() {
        onServerDisconnected(true);
    }

    public void onServerDisconnected(bool reset) {
        // Both buttons of the dialog lead to ReturnLogin, which clears the UI stack and shows the
        // login panel.
        OkCanelPanel panel = MonoSingleton<UIManager>.instance.PushPane(typeof(OkCanelPanel), false) as OkCanelPanel;
        if(panel != null){
            panel.SetContent(MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1033"), ReturnLogin, ReturnLogin);
        }
    }

    private void ReturnLogin(object p_param) {
        MonoSingleton<UIManager>.instance.PopAll();
        MonoSingleton<UIManager>.instance.PushPane(typeof(LoginPanel), false);
    }
}
