/*
 * Plays the main screen's features through Game sessions logged in as a visitor, checking the
 * screen text after scripted clicks, typing and waits. ShopRuleTests checks the tip bar, the
 * ticker, the exchange grid and the clock inside the process. It pushes panels, calls the
 * singletons directly and advances time by running PlayerLoop frames. Those tests derive from
 * GameTest in the game collection, so they run one at a time with a reset player loop and their
 * own PlayerPrefs folder.
 */
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using gateproto;
using opcodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The main screen's feedback, notes, exchange shop, gold shop, share and broadcasts, played
/// through the game's own panels against the servers' stand-in.
/// </summary>
public class ShopTests
{
    static Game MainScreen()
    {
        // Each session-based test starts on the main screen of a launched game with a visitor
        // logged in, and the caller disposes the game.
        Game game = new Game().Launch();
        game.LoginAsVisitor();
        return game;
    }

    [Fact]
    public void FeedbackIsSentOnlyWithBothFieldsAndTheTipThanks()
    {
        using Game game = MainScreen();
        // The first confirm has only the message. The second has only the email, after the message
        // is cleared by a type with no text. Neither may send, so the panel stays and no tip bar
        // appears.
        string screen = game.Do("click btnFeedBack", "type txtExtraInfo Great game", "click FeedBackPanel/btnConfirm",
            "type txtEmail a@b.c", "type txtExtraInfo", "click FeedBackPanel/btnConfirm", "wait 1");
        Assert.Contains("FeedBackPanel/btnClose", screen);
        Assert.DoesNotContain("ScrollTipBar", screen);

        // With both fields filled, the panel closes and the thanks tip shows.
        screen = game.Do("type txtExtraInfo Great game", "click FeedBackPanel/btnConfirm", "wait 1");
        Assert.DoesNotContain("FeedBackPanel/btnClose", screen);
        Assert.Contains("ScrollTipBar/barContainer/txtContent: \"Thanks for your feedback!\"", screen);
    }

    [Fact]
    public void NotesComeForTheChannelAndLanguageAsked()
    {
        using Game game = MainScreen();
        string screen = game.Do("click btnNotes", "wait 1");
        Assert.Contains("NotesPanel/txtBigTitle: \"Notice\"", screen);
        // The notice must end with the channel and language names. Switching to Chinese in
        // settings swaps both the title and the text for the Chinese notice.
        Assert.Matches("NotesPanel/txtContent: \"Welcome to the slot machine!.*GooglePlay · English", screen);

        screen = game.Do("click NotesPanel/btnClose", "click btnSet", "set CnCheckPoint true", "click SysSetPanel/btnConfirm", "click btnNotes", "wait 1");
        Assert.Contains("NotesPanel/txtBigTitle: \"公告\"", screen);
        Assert.Matches("NotesPanel/txtContent: \"欢迎来到老虎机！.*GooglePlay · 简体中文", screen);
    }

    [Fact]
    public void AGoldsItemSpendsDiamondsForGoldsAndTooFewDiamondsSendNothing()
    {
        using Game game = MainScreen();
        // The first area of the exchange shop lists the gold item but not the sticker set, which
        // belongs to area 2.
        string screen = game.Do("click btnPointShop", "wait 1");
        Assert.Contains("txtName: \"1000 Golds\"", screen);
        Assert.DoesNotContain("Sticker Set", screen);

        // The purchase takes every diamond: golds go from 20000 to 21000 and diamonds to 0. The
        // second try shows the refusal in the dialog, with no tip bar, and golds stay at 21000.
        screen = game.Do("click bg", "click OkCanelPanel/btnConfirm", "wait 0.5");
        Assert.Contains("OkCanelPanel/txtContent: \"You got 1000 golds!\"", screen);
        Assert.Contains("MainUIPanel/txtGolds: \"21000\"", screen);
        Assert.Contains("MainUIPanel/txtPoint: \"0\"", screen);

        screen = game.Do("click OkCanelPanel/btnConfirm", "click bg", "wait 1");
        Assert.Contains("OkCanelPanel/txtContent: \"Not enough diamonds\"", screen);
        Assert.DoesNotContain("ScrollTipBar", screen);
        Assert.Contains("MainUIPanel/txtGolds: \"21000\"", screen);
    }

    [Fact]
    public void AnItemWithoutGoldsAsksForAnEmailFirst()
    {
        using Game game = MainScreen();
        // Area 2 holds only items without golds.
        string screen = game.Do("click btnPointShop", "wait 1", "click btnArea2");
        Assert.Contains("txtName: \"Sticker Set\"", screen);
        Assert.Contains("txtName: \"Headphones\"", screen);
        Assert.DoesNotContain("1000 Golds", screen);

        // With only the extra info typed, the detail panel stays open and diamonds stay at 10, so
        // nothing is spent. Adding an email completes the exchange, and diamonds drop to 0.
        screen = game.Do("click bg", "click OkCanelPanel/btnConfirm", "type txtExtraInfo blue", "click ExChangeDetailPanel/btnConfirm", "wait 1");
        Assert.Contains("ExChangeDetailPanel/btnClose", screen);
        Assert.Contains("MainUIPanel/txtPoint: \"10\"", screen);

        screen = game.Do("type txtEmail me@x.org", "click ExChangeDetailPanel/btnConfirm", "wait 0.5");
        Assert.DoesNotContain("ExChangeDetailPanel/btnClose", screen);
        Assert.Contains("OkCanelPanel/txtContent: \"Exchanged! We will contact you by e-mail.\"", screen);
        Assert.Contains("MainUIPanel/txtPoint: \"0\"", screen);
    }

    // The pack whose row shows the check mark, and how many rows show one.
    static (string usd, int count) Selected(string screen) =>
        (Regex.Match(screen, "spriteSelecedCheck sprite=check\n(?:.*\n)*?.*txtUsd: \"(.*)\"").Groups[1].Value, Regex.Matches(screen, "spriteSelecedCheck").Count);

    [Fact]
    public void BuyingAPackGoesToTheStoreWhichLeavesItUnpaid()
    {
        using Game game = MainScreen();
        string screen = game.Do("click btnBuyMoney", "wait 1");
        // The gold shop lists 4 packs with $19.99 checked. Clicking the second row moves the
        // single check to $9.99.
        Assert.Equal(4, Regex.Matches(screen, "ItemBuyGoldsBar\\(Clone\\)/txtUsd").Count);
        Assert.Equal(("$19.99", 1), Selected(screen));

        screen = game.Do("click ItemBuyGoldsBar(Clone)#2");
        Assert.Equal(("$9.99", 1), Selected(screen));

        // Buying hands off to the store, which does not complete the payment here, so the panel
        // stays and golds remain at 20000.
        screen = game.Do("click BuyGoldsPanel/btnBuy", "wait 1");
        Assert.Contains("BuyGoldsPanel/btnClose", screen);
        Assert.Contains("MainUIPanel/txtGolds: \"20000\"", screen);
    }

    [Fact]
    public void SharesFromTheGoldShopPayUntilTheDailyMaximum()
    {
        using Game game = MainScreen();
        // Each share pays 1000 golds, up to 3 a day. After three shares golds are 23000, and a
        // fourth click changes neither the count nor the balance and shows no Operation failed
        // text.
        string screen = game.Do("click btnBuyMoney", "click btnShareGet");
        Assert.Contains("FaceBookSharePanel/txtShareCount: \"0/3\"", screen);

        screen = game.Do("click FaceBookSharePanel/btnConfirm", "wait 1");
        Assert.Contains("ScrollTipBar/barContainer/txtContent: \"You got 1000 golds!\"", screen);
        Assert.Contains("FaceBookSharePanel/txtShareCount: \"1/3\"", screen);
        Assert.Contains("MainUIPanel/txtGolds: \"21000\"", screen);

        screen = game.Do("click FaceBookSharePanel/btnConfirm", "wait 0.5", "click FaceBookSharePanel/btnConfirm", "wait 0.5");
        Assert.Contains("FaceBookSharePanel/txtShareCount: \"3/3\"", screen);

        screen = game.Do("click FaceBookSharePanel/btnConfirm", "wait 1");
        Assert.Contains("FaceBookSharePanel/txtShareCount: \"3/3\"", screen);
        Assert.Contains("MainUIPanel/txtGolds: \"23000\"", screen);
        Assert.DoesNotContain("Operation failed", screen);
    }

    [Fact]
    public void PushedBroadcastsRunInTheTickerInTheChosenLanguage()
    {
        using Game game = MainScreen();
        // After switching to Russian, the 18-second wait gives the ticker time to show a pushed
        // broadcast in the Russian template with the visitor's name, Player100001.
        string screen = game.Do("click btnSet", "set RusCheckPoint true", "click SysSetPanel/btnConfirm", "wait 18");
        Assert.Contains("ScrollBroadCast/container/txtContent: \"Player100001 теперь [Богач]!\"", screen);
    }
}

/// <summary>The tip bar, the ticker's pace, the store's answer and the clock, in-process.</summary>
[Collection("game")]
public class ShopRuleTests : GameTest
{
    /// <summary>
    /// The panels need a UI Root with a UICamera; the GameTest base constructor has already reset
    /// the loop before this one runs.
    /// </summary>
    public ShopRuleTests() { new GameObject("UI Root", typeof(UICamera)); }

    static void Run(float seconds)
    {
        // Treats 60 frames as one second, so 1.1 seconds runs 66 frames.
        for (int i = 0; i < seconds * 60; i++) PlayerLoop.RunFrame();
    }

    [Fact]
    public void ATipStaysTwoSecondsAndAnErrorCodeShowsItsText()
    {
        // Language 2 makes error code 1002 show as the Chinese text asserted below.
        PlayerPrefs.SetInt("LanguageId", 2);
        ScrollTipBarMananger.instance.Init();
        ScrollTipBarMananger.instance.Enqueue(new TipInfo { errorCode = 1002 });
        // The tip shows by 1.1 s, is still there at 2.9 s and is gone by 3.2 s. The check bar ==
        // null uses Unity's equality, which is true once the object is destroyed.
        Run(1.1f);
        ScrollTipBar bar = UnityEngine.Object.FindObjectOfType<ScrollTipBar>();
        Assert.Equal("钻石不足", bar.txtContent.text);
        Run(1.8f);
        Assert.True(bar != null);
        Run(0.3f);
        Assert.True(bar == null);
    }

    [Fact]
    public void AnotherAreasItemsStartFromTheGridsFirstCell()
    {
        // Six items, four in area 1 and two in area 2, are sent straight to LoadFinish as item
        // XML. After switching to area 2, n5 and n6 must sit in the grid's first cells, at x 0 and
        // x 250, rather than after the four area-1 slots.
        var shop = (ExChangeShopPanel)UIManager.instance.PushPane(typeof(ExChangeShopPanel));
        PlayerLoop.RunFrame();
        string Item(int id, int area) => $"<i id='{id}' name='n{id}' price='1' icon='' msort='0' golds='0' filtercon='0' areaId='{area}'/>";
        shop.gameObject.SendMessage("LoadFinish", "<text>" + Item(1, 1) + Item(2, 1) + Item(3, 1) + Item(4, 1) + Item(5, 2) + Item(6, 2) + "</text>");
        UICamera.Notify(shop.btnArea2, "OnClick", null);
        PlayerLoop.RunFrame();
        Assert.Equal(new[] { ("n5", 0f, 0f), ("n6", 250f, 0f) }, shop.itemContainer.GetComponentsInChildren<ItemExchangeShop>(false)
            .Select(i => (i.txtName.text, i.transform.localPosition.x, i.transform.localPosition.y)));
    }

    [Fact]
    public void TheTickerShowsOneBroadcastEvery15Seconds()
    {
        PlayerPrefs.SetInt("LanguageId", 4);
        // Language 4 gives the Russian texts asserted below, and IsAtRoom is false so that the
        // lobby ticker is the one showing broadcasts.
        TigerGameLogic.IsAtRoom = false;
        ScrollBroadCastManager.instance.Init();
        // Ann's entry is listed second but has Id and MType 1, and it is the one shown first.
        ScrollBroadCastManager.instance.Enqueue(new List<S_ScrollBroadcastInfo> {
            new S_ScrollBroadcastInfo { Id = 2, MType = 2, param1 = "1", param2 = "Bob", param3 = "500" },
            new S_ScrollBroadcastInfo { Id = 1, MType = 1, param1 = "Ann", param2 = "3" } });
        ScrollBroadCast ticker = UnityEngine.Object.FindObjectOfType<ScrollBroadCast>();
        Run(1.1f);
        Assert.Equal("Ann теперь [Богач]!", ticker.txtContent.text);
        // At 15.8 s the container is hidden and still holds Ann's text. By 16.1 s Bob's text has
        // replaced it, one broadcast per 15 seconds.
        Run(14.7f);
        Assert.False(ticker.container.activeSelf);
        Assert.Equal("Ann теперь [Богач]!", ticker.txtContent.text);
        Run(0.3f);
        Assert.Equal("[Новичок] Bob выиграл 500 золота!", ticker.txtContent.text);
    }

    [Fact]
    public void TheClockSendsHeartbeatsAndCountsTheFreeGoldWaitDown()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var connected = new TaskCompletionSource<NET_STATE>();
        // The shared net_manager is connected to a local listener, so the clock's heartbeat can be
        // read from the peer.
        net_manager.getInstance().connectTo("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, s => connected.TrySetResult(s));
        using TcpClient peer = listener.AcceptTcpClient();
        Assert.True(connected.Task.Wait(5000));
        try
        {
            // A 2-second free-gold wait is 1 after 1.5 s and 0 after 3.5 s, counted down by the
            // clock object.
            RoleData.GetInstance().extraData.takeFreeGoldLeftSecond = 2;
            new GameObject("clock", typeof(TimeGlobal));
            Run(1.5f);
            Assert.Equal(1, RoleData.GetInstance().extraData.takeFreeGoldLeftSecond);
            var head = new byte[6];
            peer.GetStream().ReadTimeout = 5000;
            // The first six bytes on the wire must be a heartbeat head. BitConverter follows the
            // host's byte order, which matches the little-endian id on little-endian hosts.
            peer.GetStream().ReadExactly(head);
            Assert.Equal((ushort)Opcodes.CG_ClientHeart_CSQ, BitConverter.ToUInt16(head, 4));
            Run(2f);
            Assert.Equal(0, RoleData.GetInstance().extraData.takeFreeGoldLeftSecond);
        }
        finally
        {
            // The peer ends first, so no receive is pending when the client closes its socket.
            peer.Close();
            // The pause gives the client time to see the hang-up before close().
            Thread.Sleep(300);
            net_manager.getInstance().close();
            listener.Stop();
        }
    }
}
