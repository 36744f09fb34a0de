/*
 * The UIManager tests stack panes in process under a fresh UI Root and check which pane is on top,
 * which are active, their depth, caching, and popping by type. The equipment tests build an
 * InvDatabase and check equipping through EquipItems, EquipRandomItem and a slot subclass that
 * exposes protected members. The pane rule tests step frames of 0.1 seconds to time
 * LoadingWaitPanel, and send the machine-list event twice to TigerLobbyPanel.
 */
using UnityEngine;
using Xunit;

[Collection("game")]
public class UIManagerTests : GameTest
{
    /// <summary>
    /// Every test starts with a UI Root carrying a UICamera, and pushed panes are parented under
    /// it.
    /// </summary>
    public UIManagerTests() { new GameObject("UI Root", typeof(UICamera)); }

    static UIManager UI => UIManager.instance;

    static UIBase Push<T>() where T : UIBase => UI.PushPane(typeof(T));

    /// <summary>
    /// Depth is read from the pane's UIPanel and decides which pane draws above the other.
    /// </summary>
    static int Depth(UIBase pane) => pane.GetComponent<UIPanel>().depth;

    // MainUIPanel and LoginPanel start talking to the server on their first frame, so the tests
    // that stack them run no frame.

    [Fact]
    public void ADialogIsPushedAboveAndPoppedAway()
    {
        UIBase feedBack = Push<FeedBackPanel>();
        UIBase dialog = Push<OkCanelPanel>();
        Assert.Same(dialog, UI.GetTopType());
        Assert.Same(GameObject.Find("UI Root").transform, dialog.transform.parent);
        Assert.True(feedBack.IsActive());
        // The dialog draws above the pane beneath it, and that pane stays active.
        Assert.True(Depth(dialog) > Depth(feedBack));

        UI.PopPane();
        // One frame lets the popped dialog be destroyed.
        PlayerLoop.RunFrame();
        Assert.Same(feedBack, UI.GetTopType());
        // Unity's == reports a destroyed object as null.
        Assert.True(dialog == null);
        Assert.True(feedBack.IsActive());
    }

    [Fact]
    public void AFullPaneHidesTheStackAndItsPopShowsDialogsDownToTheFullPane()
    {
        UIBase main = Push<MainUIPanel>();
        UIBase dialog = Push<OkCanelPanel>();
        // LoginPanel is pushed as a full pane, so the panes under it are hidden.
        Push<LoginPanel>();
        Assert.False(main.IsActive());
        Assert.False(dialog.IsActive());

        // Popping the full pane shows the stack again down to the next full pane, here both the
        // dialog and main.
        UI.PopPane();
        Assert.Same(dialog, UI.GetTopType());
        Assert.True(main.IsActive());
        Assert.True(dialog.IsActive());
    }

    [Fact]
    public void ACachedPaneIsHiddenOnPopAndReusedOnPush()
    {
        UIBase dialog = Push<OkCanelPanel>();
        dialog.cached = true;
        // Pushing a cached pane's type again returns the same instance, and the stack still holds
        // one entry.
        Assert.Same(dialog, Push<OkCanelPanel>());
        Assert.Single(UI.showPane);

        UI.PopPane();
        PlayerLoop.RunFrame();
        Assert.True(dialog != null);
        // After the pop, the cached pane survives the frame but is inactive.
        Assert.False(dialog.IsActive());
        Assert.Same(dialog, Push<OkCanelPanel>());
        Assert.True(dialog.IsActive());
        // Taking the pane back onto the stack removes it from the cache.
        Assert.Empty(UI.cachedPane);
    }

    [Fact]
    public void PopToPaneLeavesThatPaneOnTopOrEmptiesTheStack()
    {
        UIBase main = Push<MainUIPanel>();
        Push<OkCanelPanel>();
        Push<FeedBackPanel>();
        // Pops everything above the first pane of that type and returns it.
        Assert.Same(main, UI.PopToPane(typeof(MainUIPanel)));
        Assert.Equal(new[] { main }, UI.showPane);

        // For a type not on the stack, everything is popped and null is returned.
        Assert.Null(UI.PopToPane(typeof(LoginPanel)));
        Assert.Empty(UI.showPane);
    }

    [Fact]
    public void PopTypeTakesThatTypeFromInsideTheStack()
    {
        UIBase main = Push<MainUIPanel>();
        Push<OkCanelPanel>();
        UIBase feedBack = Push<FeedBackPanel>();
        // Only the OkCanelPanel is removed, and the top pane stays active.
        UI.PopType(typeof(OkCanelPanel));
        Assert.Equal(new[] { main, feedBack }, UI.showPane);
        Assert.True(feedBack.IsActive());
    }
}

/// <summary>Reaches the slot's protected members, as NGUI's UIItemSlot does.</summary>
public class SlotProbe : UIEquipmentSlot
{
    public InvGameItem Seen => observedItem;
    public InvGameItem Put(InvGameItem item) => Replace(item);
}

[Collection("game")]
public class EquipmentExampleTests : GameTest
{
    /// <summary>
    /// Item ids combine the database ID and id16 as (databaseID &lt;&lt; 16) | id16, as the itemIDs
    /// below show.
    /// </summary>
    readonly InvBaseItem sword = new InvBaseItem { id16 = 2, name = "sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 5 };
    readonly InvBaseItem mail = new InvBaseItem { id16 = 3, name = "mail", slot = InvBaseItem.Slot.Body };

    InvDatabase Database(params InvBaseItem[] items)
    {
        var db = new GameObject("db").AddComponent<InvDatabase>();
        db.databaseID = 1;
        db.items.AddRange(items);
        return db;
    }

    [Fact]
    public void EquipItemsEquipsEachKnownIdOnItsFirstFrameAndGoes()
    {
        Database(sword, mail);
        var hero = new GameObject("hero");
        var equip = hero.AddComponent<EquipItems>();
        // The third id has no item in the database and equips nothing.
        equip.itemIDs = new[] { (1 << 16) | 2, (1 << 16) | 3, (1 << 16) | 99 };
        // One frame runs the component's start-up, which does the equipping.
        PlayerLoop.RunFrame();

        InvEquipment eq = hero.GetComponent<InvEquipment>();
        InvGameItem weapon = eq.GetItem(InvBaseItem.Slot.Weapon);
        Assert.Same(sword, weapon.baseItem);
        Assert.InRange(weapon.itemLevel, 3, 5);
        Assert.InRange((int)weapon.quality, 0, 11);
        Assert.Same(mail, eq.GetItem(InvBaseItem.Slot.Body).baseItem);
        // After equipping, the component has removed itself.
        Assert.True(equip == null);
    }

    [Fact]
    public void EquipRandomItemEquipsFromTheFirstDatabaseOnClick()
    {
        Database(mail);
        var button = new GameObject("button").AddComponent<EquipRandomItem>();
        button.equipment = new GameObject("hero").AddComponent<InvEquipment>();
        // The click equips an item from the only database.
        UICamera.Notify(button.gameObject, "OnClick", null);
        Assert.Same(mail, button.equipment.GetItem(InvBaseItem.Slot.Body).baseItem);
    }

    [Fact]
    public void EquipmentSlotSwapsOnlyItemsOfItsSlot()
    {
        var slot = new GameObject("slot").AddComponent<SlotProbe>();
        slot.slot = InvBaseItem.Slot.Weapon;
        var sword1 = new InvGameItem(2, sword);
        // Without equipment, the slot hands the item straight back.
        Assert.Same(sword1, slot.Put(sword1));    // no equipment: nothing taken

        slot.equipment = new GameObject("hero").AddComponent<InvEquipment>();
        Assert.Null(slot.Put(sword1));
        Assert.Same(sword1, slot.Seen);
        var body = new InvGameItem(3, mail);
        Assert.Same(body, slot.Put(body));        // refused: not a weapon
        var sword2 = new InvGameItem(2, sword);
        // Replacing returns the item that was in the slot, and the new one is equipped.
        Assert.Same(sword1, slot.Put(sword2));
        Assert.Same(sword2, slot.equipment.GetItem(InvBaseItem.Slot.Weapon));
    }
}

[Collection("game")]
public class PaneRuleTests : GameTest
{
    static void Run(float seconds)
    {
        // Each frame advances 0.1 seconds, so 2 seconds run 20 frames.
        for (int i = 0; i < seconds * 10; i++) PlayerLoop.RunFrame(0.1f);
    }

    [Fact]
    public void AnEndedLoadLeavesNoTimerToTheNextOne()
    {
        var wait = new GameObject("LoadingWaitPanel").AddComponent<LoadingWaitPanel>();
        wait.spriteWaiting = new GameObject("spriteWaiting");
        wait.mask = new GameObject("mask");
        wait.StartLoading();
        Run(2f);
        wait.EndLoading();
        Run(0.5f);
        wait.StartLoading();
        // Timed from the second StartLoading: at 1.5 s the spinner is still hidden, at 28.5 s
        // loading goes on with the spinner shown, and by 30.5 s loading has ended and the mask is
        // off.
        Run(1.5f);
        Assert.False(wait.spriteWaiting.activeSelf);
        Run(27f);
        Assert.True(wait.IsLoading);
        Assert.True(wait.spriteWaiting.activeSelf);
        Run(2f);
        Assert.False(wait.IsLoading);
        Assert.False(wait.mask.activeSelf);
    }

    [Fact]
    public void ASecondMachineListRebuildsTheLobbyTable()
    {
        var lobby = new GameObject("TigerLobbyPanel").AddComponent<TigerLobbyPanel>();
        lobby.btnReturn = new GameObject("btnReturn");
        lobby.UIGrid = new GameObject("UIGrid", typeof(UIGrid));
        lobby.UIGrid.transform.parent = lobby.transform;
        lobby.Init();
        PlayerLoop.RunFrame();
        // Twenty machines are in the list.
        TigerGameLogic.machineDataList = Enumerable.Range(0, 20).Select(i => new gateproto.S_TigerMachineInfo()).ToList();
        EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncTigerMachineList);
        // The second dispatch rebuilds the table instead of adding to it, so the containers still
        // show 18 and 2 active tables.
        EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncTigerMachineList);
        var containers = lobby.UIGrid.GetComponentsInChildren<ItemTigerTableContainer>(false);
        Assert.Equal(new[] { 18, 2 }, containers.Select(c => c.tables.Count(t => t.activeSelf)));
    }
}
