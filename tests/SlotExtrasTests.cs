/*
 * Covers the slot room. The jackpot bar and the help panel are built in-process: panels are pushed
 * and sent messages, and PlayerLoop frames are run. Double, jackpot draw, help contents, leaving
 * and broadcasts run through Game sessions that log in as a visitor and enter a golds room. Text
 * and Number pull one label's quoted value from the screen by its full path. Tests that depend on
 * random spins loop, with a cap, until the wanted outcome shows.
 */
using System.Text.RegularExpressions;
using gateproto;
using opcodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The slot screen's double, jackpot, help, leave and broadcasts: the jackpot bar on the game's own
/// panel in-process, the rest through the player against the servers' stand-in.
/// </summary>
[Collection("game")]
public class SlotExtrasTests : GameTest
{
    /// <summary>
    /// The multiline anchors make the path match a whole line from its start, so one path cannot
    /// match inside a longer one. When nothing matches, the result is the empty string.
    /// </summary>
    static string Text(string screen, string path) =>
        Regex.Match(screen, "^" + Regex.Escape(path) + ": \"(.*)\"$", RegexOptions.Multiline).Groups[1].Value;

    /// <summary>
    /// int.Parse throws on the empty string Text gives for a missing label, so the test fails at
    /// that point.
    /// </summary>
    static int Number(string screen, string path) => int.Parse(Text(screen, path));

    static string EnterGoldsRoom(Game game)
    {
        game.LoginAsVisitor();
        return game.Do("click btntigerNormalGameEnter", "wait 1");
    }

    /// <summary>Spins until the win label shows golds won.</summary>
    static string SpinToAWin(Game game)
    {
        string screen = "";
        // Stops after 20 spins of 4.2 s each. The empty starting screen and a label of 0 both
        // count as no win.
        for (int i = 0; i < 20 && Text(screen, "TigerGamePanel/txtWinGoldsCount") is "" or "0"; i++)
            screen = game.Do("click btnStart", "wait 4.2");
        return screen;
    }

    [Fact]
    public void EachLitFrameFillsTheJackpotBarAndAFullBarShowsTheBonus()
    {
        new GameObject("UI Root", typeof(UICamera));
        SeverConfig.JackBonusMaxCount = "20";
        SeverConfig.normalRoomMinBetCount = "100";
        TigerGameLogic.enterRoomType = (int)EnterRoomType.NORMAL;
        // The panel reads these static values when it opens; 16 is one short of the 17 that the
        // next assertion expects.
        TigerGameLogic.JackPotCurCount = 16;
        var panel = (TigerGamePanel)UIManager.instance.PushPane(typeof(TigerGamePanel));
        PlayerLoop.RunFrame();
        // Opening the screen adds one: 17 of the bar's 20 + 2.
        Assert.Equal(17f / 22f, panel.jackBar.transform.localScale.x, 4);
        Assert.False(panel.btnJackBonus.activeSelf);

        TigerGameLogic.spinresultlines.Clear();
        // One winning line of 5 symbols is set. After 90 frames, every effect frame ending in _2
        // is lit and the count reaches 22, the bar's full 20 + 2, so the bar's scale is 1 and the
        // bonus button shows.
        TigerGameLogic.spinresultlines.Add(new S_SlotLineInfo { lineId = "1", bcount = 5 });
        panel.gameObject.SendMessage("ShowFrameEff");
        for (int i = 0; i < 90; i++) PlayerLoop.RunFrame();
        Assert.All(panel.EffFrame.Where(f => f.name.EndsWith("_2")), f => Assert.True(f.activeSelf));
        Assert.Equal(22, TigerGameLogic.JackPotCurCount);
        Assert.Equal(1f, panel.jackBar.transform.localScale.x);
        Assert.True(panel.btnJackBonus.activeSelf);

        // A draw the server refuses leaves the bar full and shows the tip.
        ScrollTipBarMananger.instance.Init();
        // An error response for the lucky-draw request with code 1005 must show the ui_1007 text
        // and leave the bonus button up.
        common_package_handle.getInstance().handlePacket(new Packet(Opcodes.CG_CommonErrorResponse_CSRT,
            new CG_CommonErrorResponse { packetType = (int)Opcodes.CG_JackPotLuckyDraw_CSQ, errorCode = 1005 }));
        for (int i = 0; i < 90; i++) PlayerLoop.RunFrame();
        Assert.Equal(ConfigDataManager.instance.GetLanguageStrById("ui_1007"), GameObject.FindObjectOfType<ScrollTipBar>().txtContent.text);
        Assert.True(panel.btnJackBonus.activeSelf);
    }

    // The server's double: of the 13 cards, 1 to 6 are small, 8 to 13 big, and 7 loses both picks.
    [Fact]
    public void TheDoubleDoublesTheWinOnARightPickAndLosesItOnAWrongOne()
    {
        using var game = new Game().Launch();
        EnterGoldsRoom(game);
        bool won = false, lost = false;
        // Runs up to 8 rounds until both a win and a loss are seen. Each round spins to a win and
        // picks small for as long as the win lasts.
        for (int round = 0; round < 8 && !(won && lost); round++)
        {
            string screen = SpinToAWin(game);
            int win = Number(screen, "TigerGamePanel/txtWinGoldsCount"), golds = Number(screen, "TigerGamePanel/txtgolds");
            screen = game.Do("click btnDouble", "wait 1");
            Assert.Equal(win, Number(screen, "TigerDoubleBetPanel/txtWin"));
            while (win > 0)
            {
                screen = game.Do("click btnSmall", "wait 1");
                // The drawn card is read from its sprite. A pick of 1 to 6 is right: a win of 50
                // at 1000 golds becomes 100 at 1050. A wrong pick takes the win off golds and ends
                // the loop.
                int card = int.Parse(Regex.Match(screen, @"TigerDoubleBetPanel/card sprite=card_(\d+)").Groups[1].Value);
                bool right = card <= 6;
                golds += right ? win : -win;
                win = right ? 2 * win : 0;
                won |= right;
                lost |= !right;
                // Each new card goes to record1, and the small button stays only after a right
                // pick.
                Assert.Contains("TigerDoubleBetPanel/recordCards/record1 sprite=card_" + card + "\n", screen);
                Assert.Equal(win, Number(screen, "TigerDoubleBetPanel/txtWin"));
                Assert.Equal(golds, Number(screen, "TigerGamePanel/txtgolds"));
                Assert.Equal(right, screen.Contains("TigerDoubleBetPanel/btnSmall [button]"));
            }
            screen = game.Do("click TigerDoubleBetPanel/btnClose");
            Assert.DoesNotMatch("(?m)^TigerDoubleBetPanel", screen);
            Assert.Contains("TigerGamePanel/btnStart [button]", screen);
        }
        Assert.True(won && lost);
    }

    [Fact]
    public void AFullJackpotBarDrawsAPrizeThatTheBonusPanelRollsUp()
    {
        using var game = new Game().Launch();
        string screen = EnterGoldsRoom(game);
        // The room opens with a pool of 500000, and spins go on, up to 40, until the bonus button
        // is active.
        Assert.Equal("500000", Text(screen, "TigerGamePanel/txtJackPot"));
        for (int i = 0; i < 40 && !screen.Contains("TigerGamePanel/btnJackBonus [button]"); i++)
            screen = game.Do("click btnStart", "wait 4.2");
        int golds = Number(screen, "TigerGamePanel/txtgolds");

        screen = game.Do("click btnJackBonus", "wait 1");
        int prize = Number(screen, "TigerGamePanel/txtgolds") - golds, pool = Number(screen, "TigerGamePanel/txtJackPot");
        Assert.Contains("JackPotBonusPanel [button]", screen);
        // The screen shows the pool after the prize has left it, so pool + prize is the old pool
        // and the prize is a tenth of it: 500000 gives 50000, leaving 450000.
        Assert.Equal((pool + prize) / 10, prize);
        Assert.DoesNotMatch("(?m)^TigerGamePanel/btnJackBonus", screen);

        screen = game.Do("wait 9");
        // Columns 1 to 8 each show one digit. Joined, they must spell the prize padded to eight
        // digits, e.g. 00050000, and 2.5 s later the bonus panel is gone.
        string digits = string.Concat(Enumerable.Range(1, 8).Select(c =>
            Regex.Match(screen, $@"NumCol{c}/panelGo/slotElement/Num{c}_1 sprite=atlas3_(\d)").Groups[1].Value));
        Assert.Equal(prize.ToString("D8"), digits);
        Assert.DoesNotMatch("(?m)^JackPotBonusPanel", game.Do("wait 2.5"));
    }

    [Fact]
    public void HelpListsTheRoomsOddsTableAndEveryPayLine()
    {
        using var game = new Game().Launch();
        EnterGoldsRoom(game);
        string screen = game.Do("click btnHelpList", "click btnHelp", "wait 1");
        Assert.Equal(8, Regex.Matches(screen, @"betGrid/ItemBetHelp\(Clone\)/icon ").Count);
        Assert.Contains("ItemBetHelp(Clone)/icon sprite=slot_cherry\n" + Row("10", "100", "300", "1000"), screen);

        screen = game.Do("click btnLine");
        Assert.DoesNotContain("betGrid", screen);
        Assert.Equal(9, Regex.Matches(screen, "ItemLineHelp\\(Clone\\)/txtLineId").Count);
        Assert.Contains("txtLineId: \"4\"\n" + string.Concat(new[] { "1_1", "2_2", "3_3", "4_2", "5_1" }.Select(c =>
            "TigerHelpPanel/lineContainer/lineGrid/ItemLineHelp(Clone)/cells/Cell-" + c + " sprite=linecell\n")), screen);

        // The player goes back and enters the high room, whose table lists its 4 symbols in this
        // order, with bell paying 20, 300, 1000 and 4000.
        game.Do("click TigerHelpPanel/btnClose", "click btnReturn", "wait 1", "click btntigerHighGameEnter", "wait 1");
        screen = game.Do("click btnHelpList", "click btnHelp", "wait 1");
        Assert.Equal(new[] { "slot_bell", "slot_bar", "slot_seven", "slot_diamond" },
            Regex.Matches(screen, @"ItemBetHelp\(Clone\)/icon sprite=(\w+)").Select(m => m.Groups[1].Value));
        Assert.Contains("sprite=slot_bell\n" + Row("20", "300", "1000", "4000"), screen);
    }

    [Fact]
    public void ABetTabClickBeforeTheTableArrivesStillListsEachSymbolOnce()
    {
        new GameObject("UI Root", typeof(UICamera));
        var help = (TigerHelpPanel)UIManager.instance.PushPane(typeof(TigerHelpPanel));
        PlayerLoop.RunFrame();
        // The bet tab is clicked before any odds arrive, and then the same two-symbol table
        // arrives twice. The grid must still hold 2 rows, not 4.
        UICamera.Notify(help.btnBet, "OnClick", null);
        const string odds = "<text><i element_id='1' connect2='2' connect3='5' connect4='10' connect5='50'/>"
            + "<i element_id='2' connect2='3' connect3='6' connect4='12' connect5='60'/></text>";
        help.gameObject.SendMessage("LoadFinish", odds);
        help.gameObject.SendMessage("LoadFinish", odds);
        Assert.Equal(2, help.betGrid.transform.childCount);
    }

    /// <summary>
    /// Builds the expected lines txtCon2 to txtCon5, each as x and the count, two spaces and the
    /// odds, e.g. x2  10.
    /// </summary>
    static string Row(params string[] odds) => string.Concat(odds.Select((o, i) =>
        $"TigerHelpPanel/betContainer/betGrid/ItemBetHelp(Clone)/txtCon{i + 2}: \"x{i + 2}  {o}\"\n"));

    [Fact]
    public void LeavingTheRoomReturnsToTheMainScreenWithTheRoomsBalances()
    {
        using var game = new Game().Launch();
        EnterGoldsRoom(game);
        string screen = SpinToAWin(game);
        // The room's golds and diamonds just before leaving must reappear as the main screen's
        // golds and point labels.
        string golds = Text(screen, "TigerGamePanel/txtgolds"), diamond = Text(screen, "TigerGamePanel/txtdiamond");

        screen = game.Do("click btnReturn", "wait 1");
        Assert.DoesNotMatch("(?m)^TigerGamePanel", screen);
        Assert.Equal((golds, diamond), (Text(screen, "MainUIPanel/txtGolds"), Text(screen, "MainUIPanel/txtPoint")));

        // Back in the room, the last win is still there to double.
        screen = game.Do("click btntigerNormalGameEnter", "wait 1", "click btnDouble", "wait 1", "click btnSmall", "wait 1");
        Assert.Matches("(?m)^TigerDoubleBetPanel/card sprite=card_", screen);
    }

    [Fact]
    public void BroadcastsShowInTheRoomsLabelWhileTheLobbyTickerStaysHidden()
    {
        using var game = new Game().Launch();
        string id = Text(game.LoginAsVisitor(), "MainUIPanel/txtGameId");
        string screen = game.Do("click btntigerNormalGameEnter", "wait 1");
        // Waits up to 20 times 2 s for the room's scroll label to fill. Its text must carry the
        // visitor's id after Player, and no lobby ticker line may be on screen.
        for (int i = 0; i < 20 && Text(screen, "TigerGamePanel/TxtScrollContent") == ""; i++)
            screen = game.Do("wait 2");
        Assert.Contains("Player" + id, Text(screen, "TigerGamePanel/TxtScrollContent"));
        Assert.DoesNotMatch("(?m)^ScrollBroadCast", screen);
    }
}
