/// <summary>
/// Result of a packet handler: zero means unhandled, one means handled.
/// </summary>
public enum PACKET_HANDLE_STAT {
    ZM_PACKET_UNHANDLED = 0,
    PACKET_HANDLED = 1,
}
