/*
 * Runs a TCP client with a background thread. Init resolves the host and starts an asynchronous
 * connect; on success, the connect callback starts Run, which posts the first receive and then
 * sends queued buffers, one per 10 ms pass, until m_blExit is set. Receive callbacks append bytes
 * to a 65536-byte decode buffer under m_RecvLockobj. DecodeData, called on the consumer's thread,
 * hands that buffer to the FnOnRecvData delegate and keeps the unconsumed tail. The I/O paths
 * record link failure in m_blDisConnect, and DecodeData acts on it by calling UnInit and then
 * funcDisconnectCallback.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// Ring buffer of bytes: both positions wrap at m_u32BufferSize, and m_u32DataSize tells a full
/// buffer from an empty one when the two positions are equal.
/// </summary>
public class c_buffer
{
    private uint m_u32BufferSize = 0;   // all buffer size
    private uint m_u32WritePos = 0;     // current write pos
    private uint m_u32ReadPos = 0;      // current read pos 
    private uint m_u32DataSize = 0;     // current data buffer size
    private byte[] m_pu8Buffer;         // buffer
    public c_buffer(uint u32Size)
    {
        m_pu8Buffer = new byte[u32Size];
        m_u32BufferSize = u32Size;
    }
    /// <summary>
    /// Copies u16BufferSize bytes from the read position, in two pieces when they wrap past the
    /// end. It returns 0 without copying when fewer bytes are stored, otherwise the count. With
    /// blUpdate false, the data is only peeked and stays. Example: size 8, read position 6, write
    /// position 2, 4 bytes stored: reading 3 copies bytes 6 and 7 and then byte 0, and the read
    /// position becomes 9 - 8 = 1.
    /// </summary>
    public uint zmBufferRead(byte[] pBuffer, UInt16 u16BufferSize, bool blUpdate)
    {
        // An empty buffer rewinds both positions, so the next write starts at offset 0 in one
        // contiguous span.
        if (m_u32DataSize == 0)
        {
            m_u32ReadPos = 0;
            m_u32WritePos = 0;
        }
        uint u32LeftSize1 = 0;
        uint u32ReadPos1 = 0;
        uint u32LeftSize2 = 0;
        uint u32ReadPos2 = 0;
        if (m_u32WritePos > m_u32ReadPos)
        {
            u32LeftSize1 = m_u32WritePos - m_u32ReadPos;
            u32ReadPos1 = m_u32ReadPos;
            u32LeftSize2 = 0;
            u32ReadPos2 = 0;
        }
        else
        {
            // Equal positions mean either empty or full; the stored count decides which.
            if (m_u32DataSize == 0)	// empty buffer
            {
                u32LeftSize1 = 0;
                u32ReadPos1 = 0;
                u32LeftSize2 = 0;
                u32ReadPos2 = 0;
            }
            else	// not empty
            {
                u32LeftSize1 = m_u32BufferSize - m_u32ReadPos;
                u32ReadPos1 = m_u32ReadPos;
                u32LeftSize2 = m_u32WritePos;
                u32ReadPos2 = 0;
            }
        }

        if (u32LeftSize1 + u32LeftSize2 < u16BufferSize)
        {
            return 0;
        }

        if (u32LeftSize1 >= u16BufferSize)
        {
            Array.Copy(m_pu8Buffer, (int)u32ReadPos1, pBuffer, 0, u16BufferSize);
        }
        else
        {
            Array.Copy(m_pu8Buffer, (int)u32ReadPos1, pBuffer, 0, (int)u32LeftSize1);
            Array.Copy(m_pu8Buffer, (int)u32ReadPos2, pBuffer, (int)u32LeftSize1, (int)u16BufferSize - (int)u32LeftSize1);
        }
        if (blUpdate)
        {
            m_u32DataSize -= u16BufferSize;
            m_u32ReadPos += u16BufferSize;
            if (m_u32ReadPos >= m_u32BufferSize)
            {
                m_u32ReadPos -= m_u32BufferSize;
            }
        }
        return u16BufferSize;
    }

    /// <summary>
    /// Writes the whole block or nothing, wrapping the copy past the end like zmBufferRead; it
    /// returns 1 when free space is short and 0 after writing, so here 0 means success.
    /// </summary>
    public uint zmBufferWrite(byte[] pBuffer, UInt16 u16BufferSize)
    {
        uint u32LeftSize1 = 0;
        uint u32WritePos1 = 0;
        uint u32LeftSize2 = 0;
        uint u32WritePos2 = 0;

        // The write position is behind the read position, so the only free space is the gap up to
        // the read position.
        if (m_u32WritePos < m_u32ReadPos)
        {
            u32LeftSize1 = m_u32ReadPos - m_u32WritePos;
            u32WritePos1 = m_u32WritePos;
            u32LeftSize2 = 0;
            u32WritePos2 = 0;
        }
        else
        {
            if (m_u32DataSize == m_u32BufferSize)	// full buffer
            {
                u32LeftSize1 = 0;
                u32WritePos1 = 0;
                u32LeftSize2 = 0;
                u32WritePos2 = 0;
            }
            else	// not full
            {
                // Free space runs from the write position to the end, then from 0 up to the read
                // position.
                u32LeftSize1 = m_u32BufferSize - m_u32WritePos;
                u32WritePos1 = m_u32WritePos;
                u32LeftSize2 = m_u32ReadPos;
                u32WritePos2 = 0;
            }
        }

        if (u32LeftSize1 + u32LeftSize2 < u16BufferSize)
        {
            return 1;
        }

        if (u32LeftSize1 >= u16BufferSize)
        {
            Array.Copy(pBuffer, 0, m_pu8Buffer, (int)u32WritePos1, (int)u16BufferSize);
        }
        else
        {
            Array.Copy(pBuffer, 0, m_pu8Buffer, (int)u32WritePos1, (int)u32LeftSize1);
            Array.Copy(pBuffer, (int)u32LeftSize1, m_pu8Buffer, (int)u32WritePos2, (int)u16BufferSize - (int)u32LeftSize1);
        }
        m_u32DataSize += u16BufferSize;
        m_u32WritePos += u16BufferSize;
        if (m_u32WritePos >= m_u32BufferSize)
        {
            m_u32WritePos -= m_u32BufferSize;
        }
        return 0;
    }
}

public class network
{
    public Thread m_Thread;

    public Socket m_Socket;
    public byte[] m_pReciveBuffer;	// recieve buffer
    public byte[] m_pDecodeBuffer;	// decode buffer
    public int m_i32DecodeSize;		// decode buffer size
    private object m_Lockobj = new object();
    private object m_RecvLockobj = new object();

    private Queue<byte[]> m_pSendPacketQueue;	// send packet buffer
    public bool m_blExit;			//  close socket flag,send to  thread
    /// <summary>
    /// Starts true so that UnInit does not wait when no thread was ever started; volatile because
    /// Run sets it while UnInit polls it from another thread.
    /// </summary>
    private volatile bool m_blThreadEnd = true;			// thread end flag
    private FnOnRecvData m_OnRecvData;

    private string m_szServerIp;
    private FnConnectToServerCallBack m_connectCallback;
    public MsFunc funcDisconnectCallback;

    private int m_i32ServerPort;

    /// <summary>
    /// Starts true, so DecodeData and Send do nothing before a connection succeeds.
    /// </summary>
    public bool m_blDisConnect = true;

    /// <summary>
    /// The receive buffer takes one socket read, and the decode buffer collects bytes until
    /// DecodeData consumes them.
    /// </summary>
    public network(FnOnRecvData OnRecvData, string szServerIp, int i32ServerPort, FnConnectToServerCallBack callBack)
    {
        m_OnRecvData = OnRecvData;
        m_i32DecodeSize = 0;
        m_pReciveBuffer = new byte[65536];
        m_pDecodeBuffer = new byte[65536];
        m_pSendPacketQueue = new Queue<byte[]>();
        m_szServerIp = szServerIp;
        m_i32ServerPort = i32ServerPort;
        m_connectCallback = callBack;
    }

    /// <summary>
    /// Reports NETWORK_NOT_REACHABLE and returns when the device has no network or the host name
    /// fails to resolve; otherwise it connects asynchronously to the first resolved address.
    /// </summary>
    public void Init()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("network NotReachable!");
            if (m_connectCallback != null)
            {
                m_connectCallback(NET_STATE.NETWORK_NOT_REACHABLE);
            }
            return;
        }
        IPAddress[] addresses;

        try
        {
            Debug.Log("m_szServerIp" + m_szServerIp);
            addresses = Dns.GetHostAddresses(m_szServerIp);
        }
        catch (SocketException err)
        {
            Debug.Log(err.ToString());
            m_blDisConnect = true;
            if (m_connectCallback != null)
            {
                m_connectCallback(NET_STATE.NETWORK_NOT_REACHABLE);
            }
            return;
        }
        //create socket
        m_Socket = new Socket(addresses[0].AddressFamily, SocketType.Stream, ProtocolType.Tcp);
        //tring connect
        IPAddress remoteIpAddress = addresses[0];
        Debug.Log("ip" + remoteIpAddress);
        Debug.Log("m_i32ServerPort" + m_i32ServerPort);
        IPEndPoint remoteEndPoint = new IPEndPoint(remoteIpAddress, m_i32ServerPort);
        m_Socket.BeginConnect(remoteEndPoint, connectCallback, m_Socket);
    }
    void connectCallback(IAsyncResult ar)
    {
        Socket remoteSocket = (Socket)ar.AsyncState;
        Debug.Log("connectCallback");
        // A failed attempt only reports NETWORK_NOT_REACHABLE; the flags keep their disconnected
        // state, and no thread starts.
        if (remoteSocket.Connected == false)
        {
            if (m_connectCallback != null)
            {
                m_connectCallback(NET_STATE.NETWORK_NOT_REACHABLE);
            }
            return;
        }

        // The flags are cleared before the thread starts, so Run's loop and DecodeData see a live
        // link from the first pass.
        m_blThreadEnd = false;
        m_blDisConnect = false;
        m_blExit = false;
        m_Thread = new Thread(Run);
        m_Thread.Start();

        if (m_connectCallback != null)
        {
            m_connectCallback(NET_STATE.SERVER_CONNECT_OK);
        }
    }


    /// <summary>
    /// Must not run on Run's thread: it sets m_blExit, polls every 50 ms until Run has ended, and
    /// only then shuts down and closes the socket. Afterwards m_blDisConnect is true, so Send
    /// refuses data and DecodeData returns at once.
    /// </summary>
    public void UnInit()
    {
        Debug.Log(string.Format("<color=yellow>{0}</color>", "network UnInit"));
        m_blExit = true;

        while (m_blThreadEnd == false)
        {
            Thread.Sleep(50);
        }

        // Shutdown happens only while the link is still marked up; after a failure, the socket is
        // just closed.
        if (m_blDisConnect == false)
        {
            try
            {
                m_Socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        if (m_Socket != null)
        {
            m_Socket.Close();
            m_Socket = null;
        }
        if (m_pSendPacketQueue != null)
        {
            while (m_pSendPacketQueue.Count > 0)
            {
                m_pSendPacketQueue.Dequeue();
            }
        }
        // Nulling the queue, buffers and lock objects ends this object's use; connectTo builds a
        // new network for each connection.
        m_pSendPacketQueue = null;
        m_pReciveBuffer = null;
        m_pDecodeBuffer = null;
        m_RecvLockobj = null;
        m_Lockobj = null;
        m_blDisConnect = true;
    }

    public void DecodeData()
    {
        // Nothing to do once the link is down and Run has finished, the state UnInit leaves
        // behind.
        if (m_blDisConnect && m_blThreadEnd)
        {
            return;
        }
        // A failure flagged by the I/O side, or a socket no longer connected, is handled on the
        // caller's thread: UnInit first, then the disconnect callback. With no callback set,
        // decoding goes on.
        if (m_blDisConnect || m_Socket.Connected == false)
        {
            if (funcDisconnectCallback != null)
            {
                this.UnInit();
                funcDisconnectCallback();
                return;
            }
        }
        // try lock m_RecvLockobj
        lock (m_RecvLockobj)
        {
            // Uses the same lock as RecieveData, so no bytes are appended while the delegate reads
            // and the tail moves. Example: with 20 bytes buffered and 6 left by the delegate,
            // bytes 14 to 19 move to 0 to 5, and the size becomes 6.
            int i32RemainSize = m_i32DecodeSize;
            m_OnRecvData(m_pDecodeBuffer, m_i32DecodeSize, out i32RemainSize);
            if (i32RemainSize > 0)
            {
                Array.Copy(m_pDecodeBuffer, m_i32DecodeSize - i32RemainSize, m_pDecodeBuffer, 0, i32RemainSize);
            }
            m_i32DecodeSize = i32RemainSize;
        }
    }

    /// <summary>
    /// Async receive callback; its state is the size asked for. A zero-byte read of a non-zero ask,
    /// or a failed read (a reset, or the socket closed by UnInit), marks the link closed and posts
    /// no further receive.
    /// </summary>
    public void RecieveData(IAsyncResult iar)
    {
        // After teardown or an earlier failure, the callback ends without touching the socket.
        if (m_blDisConnect)
        {
            return;
        }
        int i32RecieveSize;
        try
        {
            i32RecieveSize = m_Socket.EndReceive(iar);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            m_blDisConnect = true;
            return;
        }

        if (i32RecieveSize == 0 && (int)iar.AsyncState > 0)
        {
            m_blDisConnect = true;
            return;
        }
        int i32NewBytesAvailable = 0;

        // try lock m_RecvLockobj
        lock (m_RecvLockobj)
        {
            // Received bytes go after the undecoded tail; the lock keeps this append apart from
            // the compaction in DecodeData.
            if (i32RecieveSize > 0)
            {
                Array.Copy(m_pReciveBuffer, 0, m_pDecodeBuffer, m_i32DecodeSize, i32RecieveSize);
                m_i32DecodeSize += i32RecieveSize;
            }
            // The next receive is capped at the free space, so the decode buffer never overflows.
            // When it is full the receive size is 0, and the zero-byte receives, paced 10 ms
            // apart, only wait until decoding frees space.
            i32NewBytesAvailable = m_pDecodeBuffer.Length - m_i32DecodeSize;
        }
        if (i32NewBytesAvailable == 0)
        {
            Thread.Sleep(10);
        }

        // Each completed receive posts the next one, passing the asked size as state so that an
        // empty result can be told from the deliberate zero-size wait.
        m_Socket.BeginReceive(m_pReciveBuffer, 0, i32NewBytesAvailable, SocketFlags.None, RecieveData, i32NewBytesAvailable);
    }

    /// <summary>
    /// Copies the first i32DataSize bytes so the caller may reuse pData, and queues the copy under
    /// m_Lockobj for Run to send; returns -1 once the link is marked down.
    /// </summary>
    public int Send(byte[] pData, int i32DataSize)
    {
        if (m_blDisConnect)
        {
            return -1;
        }
        byte[] pTDBuffer = new byte[i32DataSize];
        Array.Copy(pData, 0, pTDBuffer, 0, i32DataSize);
        // try lock m_Lockobj
        lock (m_Lockobj)
        {
            m_pSendPacketQueue.Enqueue(pTDBuffer);
        }
        return 0;
    }



	/// <summary>
	/// Network thread body: only the first receive is posted here, and RecieveData chains the later
	/// ones.
	/// </summary>
	public void Run()
	{
		uint u32ReadWriteTimes = 0;
        int i32BufferSize = 0;
        // start recieving packet
        m_Socket.BeginReceive(m_pReciveBuffer, 0, m_pReciveBuffer.Length, SocketFlags.None, RecieveData, m_pReciveBuffer.Length);
		UnityEngine.Debug.Log ("start run network thread");
        do
        {
            // send 
            if (m_pSendPacketQueue.Count > 0)
            {
                byte[] pSendBuffer;
                // At most one buffer is sent per 10 ms pass; a socket error marks the link down,
                // and the loop keeps going until UnInit sets m_blExit.
                lock (m_Lockobj)
                {
                    pSendBuffer = m_pSendPacketQueue.Dequeue();
                }
                try
                {
                    i32BufferSize = m_Socket.Send(pSendBuffer);
                }
                catch (SocketException e)
                {
                    Debug.Log(e.ToString());
                    m_blDisConnect = true;
                }
                pSendBuffer = null;
            }
            u32ReadWriteTimes++;
			 Thread.Sleep(10);
        }
        while (m_blExit == false);
		UnityEngine.Debug.Log ("End run a thread");
        m_blThreadEnd = true;
    }

    /// <summary>
    /// Reports the socket's own Connected state, not m_blDisConnect.
    /// </summary>
    public bool isConnected()
    {
        if (m_Socket == null)
        {
            return false;
        }
        return m_Socket.Connected;
    }
}
