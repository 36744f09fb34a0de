/// <summary>
/// Room type kept in TigerGameLogic.enterRoomType and sent as CG_TigerMachine.mtype.
/// </summary>
public enum EnterRoomType {
    NORMAL = 1,
    HIGH = 2,
}
