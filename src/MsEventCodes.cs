/// <summary>
/// Event identifiers dispatched through EventManager; Ms_Event_Max is last, so its value equals the
/// count of the other codes.
/// </summary>
public enum MsEventCodes {
    MS_EVENT_SyncRoleData,
    MS_EVENT_SyncPetData,
    MS_EVENT_SyncOfflineData,
    MS_EVENT_SyncTigerMachineList,
    MS_EVENT_SyncTigerSlotTableInfoList,
    MS_EVENT_SyncMailList,
    Ms_Event_ClickItem,
    MS_EVENT_SyncQueryDoubleCardRec,
    MS_EVENT_SyncCurDoubleCardRec,
    MS_EVENT_SyncJackPotGolds,
    Ms_UpdaeMailNewFlag,
    MS_EVENT_SwitchLanguage,
    Ms_Event_Max,
}
