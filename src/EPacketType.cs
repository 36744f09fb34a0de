/// <summary>
/// Request numbers that common responses carry in packetType, compared as (int).
/// </summary>
public enum EPacketType {
    PacketType_Exchange = 60025,
    PacketType_FBShareGetGolds = 60036,
}
