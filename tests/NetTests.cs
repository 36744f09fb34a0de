/*
 * Checks the client's wire layer. Frames builds server-style frames: a 4-byte little-endian
 * length, a 2-byte opcode and a protobuf body. WireTests feeds these frames to the ring buffer
 * c_buffer, the opcode factory and net_manager.OnRecvData, with no socket. LoopbackTests connects
 * a net_manager to a TcpListener on a loopback address, writes frames from the accepted peer and
 * polls fetchPacket for them; it also reads the client's own sends off the peer's stream. The
 * loopback tests are in the game collection and derive from GameTest, so they run one at a time.
 */
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using gateproto;
using opcodes;
using ProtoBuf;
using Xunit;

/// <summary>
/// Builds the frames and sample messages used by both test classes; the assertions read only golds
/// and mail ids from them.
/// </summary>
static class Frames
{
    /// <summary>A frame as the server writes it: length L (little-endian), id, L-2 body bytes.</summary>
    public static byte[] Of(Opcodes id, IExtensible msg)
    {
        var body = new MemoryStream();
        Serializer.Serialize(body, msg);
        // The length field counts the 2-byte id plus the body, not itself: a 10-byte body gives
        // length 12 in a 16-byte frame.
        var frame = new byte[body.Length + 6];
        BinaryPrimitives.WriteUInt32LittleEndian(frame, (uint)body.Length + 2);
        BinaryPrimitives.WriteUInt16LittleEndian(frame.AsSpan(4), (ushort)id);
        body.ToArray().CopyTo(frame, 6);
        return frame;
    }

    public static CG_SyncRoleData Role(uint golds) => new CG_SyncRoleData
    {
        roleid = "r7", rolename = "Ann", golds = golds, diamond = 9, lv = 1, exp = 0,
        takeFreeGoldLeftSecond = 30, gameId = "g7", FbCountDay = 2, vip = 1,
    };

    /// <summary>
    /// Makes one mail per id with a fixed title, content, date and 100 golds; only the ids are
    /// compared by the tests.
    /// </summary>
    public static GC_SyncMail Mails(params string[] ids)
    {
        var msg = new GC_SyncMail();
        foreach (string id in ids)
            msg.mailList.Add(new S_SyncMailInfo { mailId = id, MTile = "t", MContent = "c", MDate = "d", Golds = 100 });
        return msg;
    }
}

public class WireTests
{
    [Fact]
    public void RingBufferReadsAndWritesAcrossItsEnd()
    {
        // An 8-byte ring: writing 6 and reading 4 leaves bytes 5 and 6 near the end, so the next 5
        // bytes wrap past it. Write returns 0 when it succeeds, and read returns the number of
        // bytes read.
        var ring = new c_buffer(8);
        var got = new byte[8];
        Assert.Equal(0u, ring.zmBufferWrite(new byte[] { 1, 2, 3, 4, 5, 6 }, 6));
        Assert.Equal(4u, ring.zmBufferRead(got, 4, true));
        Assert.Equal(0u, ring.zmBufferWrite(new byte[] { 7, 8, 9, 10, 11 }, 5));
        // The read with false returns 7 but leaves the data in place, as the equal read with true
        // then shows. That read consumes the data, and a read of 1 from the now empty ring returns
        // 0.
        Assert.Equal(7u, ring.zmBufferRead(got, 7, false));
        Assert.Equal(7u, ring.zmBufferRead(got, 7, true));
        Assert.Equal(new byte[] { 5, 6, 7, 8, 9, 10, 11 }, got[..7]);
        Assert.Equal(0u, ring.zmBufferRead(got, 1, true));
    }

    [Fact]
    public void RingBufferRefusesWhatDoesNotFitWhole()
    {
        var ring = new c_buffer(8);
        var got = new byte[8] { 9, 9, 9, 9, 9, 9, 9, 9 };
        // Five bytes in an 8-byte ring leave 3 free, so the 4-byte write is refused whole with 1.
        // Afterwards 3 bytes fill the ring, and even a single extra byte is refused.
        Assert.Equal(0u, ring.zmBufferWrite(new byte[] { 1, 2, 3, 4, 5 }, 5));
        Assert.Equal(1u, ring.zmBufferWrite(new byte[] { 6, 7, 8, 9 }, 4));
        // Asking for 6 of the 5 stored bytes returns 0 and writes nothing into got, whose 9 at
        // index 0 stays.
        Assert.Equal(0u, ring.zmBufferRead(got, 6, true));
        Assert.Equal(9, got[0]);
        Assert.Equal(0u, ring.zmBufferWrite(new byte[] { 6, 7, 8 }, 3));
        Assert.Equal(1u, ring.zmBufferWrite(new byte[] { 0 }, 1));
        // Only the accepted writes come out, 1 to 5 and then 6 to 8, with none of the refused
        // bytes.
        Assert.Equal(8u, ring.zmBufferRead(got, 8, true));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, got);
    }

    [Fact]
    public void FactoryDecodesEachRegisteredIdToItsOwnMessage()
    {
        var factory = new cs_package_factory();
        // decodePacket is given the body without its 6-byte head, as the [6..] slice shows, and
        // the decoded message is found in content.
        Packet mail = factory.decodePacket((ushort)Opcodes.GC_SyncMail_CSR, new MemoryStream(Frames.Of(Opcodes.GC_SyncMail_CSR, Frames.Mails("m1", "m2"))[6..]));
        Assert.Equal(Opcodes.GC_SyncMail_CSR, mail.packageID);
        Assert.Equal(new[] { "m1", "m2" }, ((GC_SyncMail)mail.content).mailList.Select(m => m.mailId));

        // Every opcode is tried with an empty body, and a null Packet marks it as unregistered.
        // Each registered id must decode to the class named by the opcode up to its last
        // underscore, e.g. GC_SyncMail_CSR to GC_SyncMail. Exactly 39 ids must be registered.
        int known = 0;
        foreach (Opcodes id in Enum.GetValues<Opcodes>())
        {
            Packet pkt = factory.decodePacket((ushort)id, new MemoryStream());
            if (pkt == null) continue;
            known++;
            Assert.Equal(id.ToString()[..id.ToString().LastIndexOf('_')], pkt.content.GetType().Name);
        }
        Assert.Equal(39, known);
    }

    [Theory]
    [InlineData((ushort)Opcodes.CG_CommonNotify_CSNTF)]
    [InlineData((ushort)1)]
    public void FactoryGivesNullForAnUnknownId(ushort id)
    {
        // Both an enum member the factory does not register and a raw 1 give null, even with a
        // non-empty body.
        Assert.Null(new cs_package_factory().decodePacket(id, new MemoryStream(new byte[] { 8, 1 })));
    }

    [Theory]
    [InlineData(null, 4)]            // no more than the length field
    [InlineData(null, -1)]           // the body's last byte missing
    [InlineData(1u, 0)]              // a length that cannot hold the id
    [InlineData(0xFFFFFFFFu, 0)]     // a length past any buffer
    public void OnRecvDataKeepsEveryByteOfAPartialOrBadFrame(uint? length, int size)
    {
        // A null length keeps the frame's true length field. A size of zero or less is counted
        // from the frame's full length, so -1 drops the last byte and 0 passes the whole frame.
        byte[] frame = Frames.Of(Opcodes.CG_SyncRoleData_CSQ, Frames.Role(10));
        if (length.HasValue) BinaryPrimitives.WriteUInt32LittleEndian(frame, length.Value);
        if (size <= 0) size += frame.Length;
        var mgr = new net_manager();
        // In each case, a frame cut short, a length of 1 too small for the id, or 0xFFFFFFFF, the
        // call returns -1, reports every given byte as remaining and queues nothing.
        Assert.Equal(-1, mgr.OnRecvData(frame, size, out int remain));
        Assert.Equal(size, remain);
        Assert.False(mgr.hasPacket());
    }

    [Fact]
    public void OnRecvDataTakesOneWholeFrameAndLeavesTheNextOnesStart()
    {
        byte[] first = Frames.Of(Opcodes.CG_SyncRoleData_CSQ, Frames.Role(10));
        // A whole role frame is followed by the first 3 bytes of a mail frame. Only the first
        // frame is taken, and the 3 bytes stay in remain.
        byte[] buffer = first.Concat(Frames.Of(Opcodes.GC_SyncMail_CSR, Frames.Mails("m1"))[..3]).ToArray();
        var mgr = new net_manager();
        Assert.Equal(0, mgr.OnRecvData(buffer, buffer.Length, out int remain));
        Assert.Equal(3, remain);
        Assert.True(mgr.hasPacket());
    }
}

[Collection("game")]
public class LoopbackTests : GameTest
{
    static byte[] Read(NetworkStream stream, int count)
    {
        var data = new byte[count];
        // ReadExactly blocks until all bytes arrive; it throws at the end of the stream or once
        // the caller's ReadTimeout passes.
        stream.ReadExactly(data);
        return data;
    }

    static Packet Fetch(net_manager mgr)
    {
        // Polls up to 500 times, 10 ms apart, so about 5 seconds, because data reaches the client
        // apart from the test thread. Null means nothing came in that time.
        for (int i = 0; i < 500; i++)
        {
            Packet pkt = mgr.fetchPacket();
            if (pkt != null) return pkt;
            Thread.Sleep(10);
        }
        return null;
    }

    /// <summary>A client connected to a peer on a listener at that loopback address.</summary>
    static (net_manager, TcpClient, TcpListener) Connect(IPAddress address)
    {
        // Port 0 lets the OS choose a free port, which is read back from LocalEndpoint. The state
        // callback may run on another thread, so TrySetResult hands the first state to the test,
        // which waits up to 5 seconds for SERVER_CONNECT_OK.
        var listener = new TcpListener(address, 0);
        listener.Start();
        var state = new TaskCompletionSource<NET_STATE>();
        var mgr = new net_manager();
        mgr.connectTo(address.ToString(), ((IPEndPoint)listener.LocalEndpoint).Port, s => state.TrySetResult(s));
        TcpClient peer = listener.AcceptTcpClient();
        Assert.True(state.Task.Wait(5000));
        Assert.Equal(NET_STATE.SERVER_CONNECT_OK, state.Task.Result);
        return (mgr, peer, listener);
    }

    [Fact]
    public void MoreThanTheBufferHoldsWaitsForDecodingAndCloseEndsTheReceiveQuietly()
    {
        var (mgr, peer, listener) = Connect(IPAddress.Loopback);
        byte[] frame = Frames.Of(Opcodes.CG_SyncRoleData_CSQ, Frames.Role(1234));
        // About 100000 bytes of whole role frames go out in one write. The client must not
        // disconnect, and each of the count frames must still be fetched.
        int count = 100000 / frame.Length;
        peer.GetStream().Write(Enumerable.Repeat(frame, count).SelectMany(b => b).ToArray());
        Thread.Sleep(500);
        Assert.False(mgr.m_csNetwork.m_blDisConnect);
        for (int i = 0; i < count; i++) Assert.NotNull(Fetch(mgr));

        // The receive that close() ends must not throw on its thread, which would end the process.
        mgr.close();
        // The pause lets close() end the pending receive before the peer and the listener go.
        Thread.Sleep(300);
        peer.Close();
        listener.Stop();
    }

    [Fact]
    public void AnIPv6AddressIsJoinedOverIPv6()
    {
        // Connecting to ::1 must work over IPv6. After one frame is fetched the peer closes, and
        // the loop waits up to about 5 seconds for the client to flag the disconnect before
        // close().
        var (mgr, peer, listener) = Connect(IPAddress.IPv6Loopback);
        peer.GetStream().Write(Frames.Of(Opcodes.CG_SyncRoleData_CSQ, Frames.Role(1234)));
        Assert.NotNull(Fetch(mgr));
        peer.Close();
        for (int i = 0; i < 500 && !mgr.m_csNetwork.m_blDisConnect; i++) Thread.Sleep(10);
        mgr.close();
        listener.Stop();
    }

    [Fact]
    public void FramesGoBothWaysOverTheSocket()
    {
        var (mgr, peer, listener) = Connect(IPAddress.Loopback);
        try
        {
            NetworkStream stream = peer.GetStream();
            // The 5-second timeout makes a missing send fail the test instead of hanging it.
            stream.ReadTimeout = 5000;

            // The peer reads the 6-byte head and checks the id at offset 4. It then reads length
            // minus 2 body bytes and decodes them, the reverse of Frames.Of.
            Assert.Equal(0, mgr.SendPacket(Opcodes.CG_FeedBack_CSQ, new CG_FeedBack { email = "a@b.c", extraInfo = "hi" }));
            byte[] head = Read(stream, 6);
            Assert.Equal((ushort)Opcodes.CG_FeedBack_CSQ, BinaryPrimitives.ReadUInt16LittleEndian(head.AsSpan(4)));
            var sent = Serializer.Deserialize<CG_FeedBack>(new MemoryStream(Read(stream, (int)BinaryPrimitives.ReadUInt32LittleEndian(head) - 2)));
            Assert.Equal(("a@b.c", "hi"), (sent.email, sent.extraInfo));

            // Two frames in one write come out one a fetch, in order.
            stream.Write(Frames.Of(Opcodes.CG_SyncRoleData_CSQ, Frames.Role(1234)).Concat(Frames.Of(Opcodes.GC_SyncMail_CSR, Frames.Mails("m1"))).ToArray());
            Packet role = Fetch(mgr);
            Assert.Equal(Opcodes.CG_SyncRoleData_CSQ, role.packageID);
            Assert.Equal(1234u, ((CG_SyncRoleData)role.content).golds);
            Packet mail = Fetch(mgr);
            Assert.Equal("m1", ((GC_SyncMail)mail.content).mailList[0].mailId);
        }
        finally
        {
            // The peer hangs up first, so no receive is pending when the client closes (which
            // also ends the client's send thread).
            peer.Close();
            for (int i = 0; i < 500 && !mgr.m_csNetwork.m_blDisConnect; i++) Thread.Sleep(10);
            mgr.close();
            listener.Stop();
        }
    }
}
