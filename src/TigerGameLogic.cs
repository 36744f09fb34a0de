using System.Collections.Generic;

/// <summary>
/// State of the slot rooms shared by the panels and the packet handlers: the room entered, the
/// bet and result of the last spin, the free spins and the jackpot.
/// </summary>
public class TigerGameLogic
{
    // 1 normal room, 2 high room (EnterRoomType).
    public static int enterRoomType;
    public static bool IsAtRoom;
    public static int LeftFreeSpinCount;
    public static int curBetCount;

    public static List<gateproto.S_TigerMachineInfo> machineDataList = new List<gateproto.S_TigerMachineInfo>();

    // The five reels of the last spin, three cells each.
    public static List<gateproto.S_SyncSlotInfo> slotInfoCol1 = new List<gateproto.S_SyncSlotInfo>();
    public static List<gateproto.S_SyncSlotInfo> slotInfoCol2 = new List<gateproto.S_SyncSlotInfo>();
    public static List<gateproto.S_SyncSlotInfo> slotInfoCol3 = new List<gateproto.S_SyncSlotInfo>();
    public static List<gateproto.S_SyncSlotInfo> slotInfoCol4 = new List<gateproto.S_SyncSlotInfo>();
    public static List<gateproto.S_SyncSlotInfo> slotInfoCol5 = new List<gateproto.S_SyncSlotInfo>();
    public static List<gateproto.S_SlotLineInfo> spinresultlines = new List<gateproto.S_SlotLineInfo>();
    public static int winGoldsCount;
    public static int winDiamondCount;

    // Lit frames counted towards the jackpot bar, the pool, and the last jackpot won.
    public static int JackPotCurCount;
    public static int JackPotGolds;
    public static int winJackPotGolds;

    // The exchange-shop item being exchanged.
    public static ExchangeItemInfo exChangeItem;
}
