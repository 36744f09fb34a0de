/// <summary>
/// Packet handler returning whether the packet was handled or left unhandled.
/// </summary>
public delegate PACKET_HANDLE_STAT FuncHadlePacket(Packet pkt);
