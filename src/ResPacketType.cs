/// <summary>
/// Request numbers that CG_CommonResponse and CG_CommonErrorResponse carry in packetType.
/// </summary>
public class ResPacketType {
    public const int EnterGame = 60008;
    public const int EnterTigeRoom = 60016;
    public const int TakeFreeGolds = 60021;
    public const int ModiNickName = 60035;
    public const int BuyVip = 60037;
}
