/*
 * Each test launches its own game, logs in as a visitor and drives it with Game.Do, which takes
 * click and wait commands and returns a text dump of the screen. Label and Number read values from
 * that dump, Table loads a config list from the build's Resources folder, and Odds fetches pay
 * tables from the game's HTTP port. The spin test rebuilds the reel grid from the sprite names in
 * the dump, works out the pay by hand and compares it with the counters on screen. The last test
 * pushes TigerGamePanel in process after setting static logic state, and clicks the start button
 * directly.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The slot screen: entering the rooms, the spin and what it pays, the bet steps, auto, and the
/// screen's other buttons, driven through the player against the servers' stand-in; the free spin
/// in process.
/// </summary>
[Collection("game")]
public class SlotTests : GameTest
{
    /// <summary>
    /// Returns the first quoted value written as `path: "value"`. The path is escaped so its
    /// slashes match literally. When the label is absent, the failed match's group value is the
    /// empty string.
    /// </summary>
    static string Label(string screen, string path) => Regex.Match(screen, Regex.Escape(path) + ": \"([^\"]*)\"").Groups[1].Value;

    /// <summary>
    /// Throws if the label is missing or empty, so the test fails at that read.
    /// </summary>
    static int Number(string screen, string path) => int.Parse(Label(screen, path));

    /// <summary>
    /// Parses a .asset file as JSON and enumerates its dataList array. The file must sit under
    /// Resources/ConfigData beside the test binaries.
    /// </summary>
    static JsonElement.ArrayEnumerator Table(string name) =>
        JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "ConfigData", name + ".asset"))).RootElement.GetProperty("dataList").EnumerateArray();

    // element id -> what 0..5 of it on a line pay, from the odds XML the web server hands out.
    static Dictionary<string, int[]> Odds(Game game, string file)
    {
        using var http = new HttpClient();
        // Blocks on the request, so a server that is down fails the test here.
        string xml = http.GetStringAsync("http://127.0.0.1:" + game.HttpPort + "/ConfigRes/" + file).Result;
        // Slots 0 and 1 are zero so a run length n indexes the array directly. A missing connect
        // attribute throws on the int cast, and a repeated element_id throws in ToDictionary.
        return XDocument.Parse(xml).Root.Elements("item").ToDictionary(e => (string)e.Attribute("element_id"),
            e => new[] { 0, 0, (int)e.Attribute("connect2"), (int)e.Attribute("connect3"), (int)e.Attribute("connect4"), (int)e.Attribute("connect5") });
    }

    [Fact]
    public void EnoughGoldsOpenARoomAndTooFewShowWhyWithTheShopOnConfirm()
    {
        using var game = new Game().Launch();
        game.LoginAsVisitor();
        string screen = game.Do("click btntigerHighGameEnter", "wait 1");
        // The high room opens at a bet of 5000, and no free spins are pending on entry.
        Assert.Equal("5000", Label(screen, "TigerGamePanel/txtbetCount"));
        Assert.DoesNotContain("TxtFreeSpinCount", screen);
        // The high room pays diamonds only, so the golds go 5000 a paid spin down to none.
        for (int spin = 0; spin < 12 && Label(screen, "TigerGamePanel/txtgolds") != "0"; spin++)
            screen = game.Do("click btnStart", "wait 4");
        // With no golds left, a further click on start brings up the shortage dialog instead of a
        // spin.
        screen = game.Do("click btnStart");
        Assert.Equal("Not enough golds for this bet. Buy golds?", Label(screen, "OkCanelPanel/txtContent"));
        Assert.Contains("BuyGoldsPanel/btnBuy", game.Do("click OkCanelPanel/btnConfirm"));

        // Closes the shop and goes back to the lobby, so both room entrances can be tried with
        // zero golds.
        game.Do("click BuyGoldsPanel/btnClose", "click btnReturn", "wait 1");
        screen = game.Do("click btntigerHighGameEnter", "wait 0.5");
        Assert.Equal("The Diamond Room needs 10000 golds ,Buy golds in the shop", Label(screen, "OkCanelPanel/txtContent"));
        game.Do("click OkCanelPanel/btnCancel");
        screen = game.Do("click btntigerNormalGameEnter", "wait 0.5");
        Assert.Equal("You need 100 golds ,Buy golds in the shop", Label(screen, "OkCanelPanel/txtContent"));
        // Confirming opens the shop and does not enter the room.
        screen = game.Do("click OkCanelPanel/btnConfirm");
        Assert.Contains("BuyGoldsPanel/btnBuy", screen);
        Assert.DoesNotContain("TigerGamePanel", screen);
    }

    /// <summary>
    /// Spins in the golds room until one pays, checking each against the tables: a line pays when
    /// its cells from the first column hold the same element 2 to 5 times, odds in percent of the
    /// bet, the diamond table's value in diamonds divided by the diamond ratio; free spins are not
    /// charged.
    /// </summary>
    [Fact]
    public void ASpinTakesTheBetAndPaysWhatTheTablesSayForTheReelsItStopsOn()
    {
        using var game = new Game().Launch();
        game.LoginAsVisitor();
        Dictionary<string, int[]> odds = Odds(game, "SlotOdds.xml"), diamondOdds = Odds(game, "SlotDiamondOdds.xml");
        // Keys rows by sprite name, so a sprite shown on a reel cell can be turned into its
        // element id.
        Dictionary<string, JsonElement> byIcon = Table("tigerslotconfig_list").ToDictionary(e => e.GetProperty("icon").GetString());
        string screen = game.Do("click btntigerNormalGameEnter", "wait 1");
        // 100 is the normal room's opening bet, as the bet-step test also checks.
        const int bet = 100, diamondRatio = 100;
        int golds = Number(screen, "TigerGamePanel/txtgolds"), freeSpins = 0, won = 0;
        for (int spin = 0; spin < 10 && won == 0; spin++)
        {
            screen = game.Do("click btnStart", "wait 4");
            // The grid is indexed [column, row]. The regex fills rows 1 to 3, and the lines use
            // columns 1 to 5, so index 0 stays empty.
            var grid = new string[6, 4];
            foreach (Match m in Regex.Matches(screen, @"SlotCol(\d)/panelGo/slotElement/Slot\d_([123]) sprite=(\S+)"))
                grid[int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)] = byIcon[m.Groups[3].Value].GetProperty("slot_element_id").GetString();
            // Scatters are the cells anywhere on the grid holding an element whose slottype is 2;
            // they do not need to lie on a line.
            int win = 0, diamonds = 0, scatters = byIcon.Values.Where(e => e.GetProperty("slottype").GetInt32() == 2)
                .Sum(e => grid.Cast<string>().Count(id => id == e.GetProperty("slot_element_id").GetString()));
            var frames = new SortedSet<string>();
            foreach (JsonElement line in Table("tigerline_list"))
            {
                string[] cells = Enumerable.Range(1, 5).Select(i => line.GetProperty("line" + i).GetString()).ToArray();
                // Each line cell is a "column_row" string, so "3_2" reads grid[3, 2].
                string Cell(int i) => grid[cells[i][0] - '0', cells[i][2] - '0'];
                int n = 1;
                while (n < 5 && Cell(n) == Cell(0)) n++;
                // Integer division rounds down. With a bet of 100 and gold odds of 250, the line
                // pays 250 golds. With diamond odds of 500, it pays 100*500/10000 = 5 diamonds. A
                // run of 1 pays nothing.
                int g = n < 2 ? 0 : bet * odds[Cell(0)][n] / 100, d = n < 2 ? 0 : bet * diamondOdds[Cell(0)][n] / (100 * diamondRatio);
                if (g + d == 0) continue;
                win += g;
                diamonds += d;
                // Only the cells of the paying run get a frame, and they are matched against the
                // EffFrame objects shown on screen.
                frames.UnionWith(cells.Take(n));
            }
            // The bet is charged only when no free spin is pending.
            golds += win - (freeSpins > 0 ? 0 : bet);
            Assert.Equal(win, Number(screen, "TigerGamePanel/txtWinGoldsCount"));
            Assert.Equal(diamonds, Number(screen, "TigerGamePanel/txtWinDiamondCount"));
            Assert.Equal(golds, Number(screen, "TigerGamePanel/txtgolds"));
            Assert.Equal(frames, new SortedSet<string>(Regex.Matches(screen, @"EffFrame-(\d_\d) sprite=frame").Select(m => m.Groups[1].Value)));
            Assert.Equal(frames.Count > 0, screen.Contains("connectLine(Clone) [line]"));
            // The big-win panel is expected exactly when the win reaches 5 bets, which is 500
            // golds here.
            Assert.Equal(win >= 5 * bet, screen.Contains("BigWinShowPanel/SpriteBigWin"));
            Assert.Equal(diamonds > 0, screen.Contains("GoldsFly/goldsList/diamond sprite=diamond"));
            Assert.Equal(diamonds > 0, screen.Contains("ExchangeShopGuidePanel/btnConfirm"));
            // 3 scatters give 5 free spins, 4 give 10 and 5 give 15.
            int newFreeSpins = scatters >= 3 ? 5 * (scatters - 2) : 0;
            // The scatter panel is expected only when free spins are awarded while none are
            // already pending.
            Assert.Equal(newFreeSpins > 0 && freeSpins == 0, screen.Contains("ScatterShowPanel/txtFreeSpinCount"));
            // A free spin uses up one. With 3 pending and 5 newly awarded, 7 remain.
            freeSpins += newFreeSpins - (freeSpins > 0 ? 1 : 0);
            // The counter on the start button is blank when no free spins are left.
            Assert.Equal(freeSpins > 0 ? freeSpins.ToString() : "", Label(screen, "btnStart/TxtFreeSpinCount"));
            won = win + diamonds;
        }
        // Ten spins must produce at least one win in golds or diamonds.
        Assert.True(won > 0);
    }

    [Fact]
    public void BetsStepWithinEachRoomsBoundsFromTheServersSettings()
    {
        using var game = new Game().Launch();
        game.LoginAsVisitor();
        // Clicks each button in turn and collects the bet shown after each click, separated by
        // spaces.
        string Bets(params string[] clicks) => string.Join(" ", clicks.Select(c => Label(game.Do("click " + c), "TigerGamePanel/txtbetCount")));
        string[] up = Enumerable.Repeat("btnAddBet", 8).ToArray(), down = Enumerable.Repeat("btnSubBet", 8).ToArray();

        Assert.Equal("100", Label(game.Do("click btntigerNormalGameEnter", "wait 1"), "TigerGamePanel/txtbetCount"));
        // Lowering at 100 stays at 100. Eight raises climb to 5000, and the last raise stays at
        // the ceiling.
        Assert.Equal("100 200 500 1000 2000 3000 4000 5000 5000", Bets(up.Prepend("btnSubBet").ToArray()));
        Assert.Equal("4000 3000 2000 1000 500 200 100 100", Bets(down));

        game.Do("click btnReturn", "wait 1");
        Assert.Equal("5000", Label(game.Do("click btntigerHighGameEnter", "wait 1"), "TigerGamePanel/txtbetCount"));
        // The high room shares the 5000 ceiling but stops lowering at 1000.
        Assert.Equal("5000 4000 3000 2000 1000 1000", Bets(up.Take(1).Concat(down.Take(5)).ToArray()));
        Assert.Equal("2000 3000 4000 5000 5000", Bets(up.Take(5).ToArray()));
    }

    [Fact]
    public void AutoCountsItsSpinsDownUntilCancelStopsIt()
    {
        using var game = new Game().Launch();
        game.LoginAsVisitor();
        game.Do("click btntigerNormalGameEnter", "wait 1");
        string screen = game.Do("click btnAuto");
        // Auto starts with 20 spins, and the auto button loses its [button] mark while it runs.
        Assert.Equal("20", Label(screen, "TigerGamePanel/TxtAutoLeftCount"));
        Assert.DoesNotContain("TigerGamePanel/btnAuto [button]", screen);
        screen = game.Do("wait 10");
        int left = Number(screen, "TigerGamePanel/TxtAutoLeftCount");
        // Ten seconds allow 1 to 3 spins.
        Assert.InRange(left, 17, 19);

        // The 4-second wait lets a spin already in progress finish before the checks.
        screen = game.Do("click BtnCancelAuto", "wait 4");
        Assert.Contains("TigerGamePanel/btnAuto [button]", screen);
        Assert.DoesNotContain("TxtAutoLeftCount", screen);
        // The golds stay the same over 3 more seconds, which shows that no further spin ran.
        Assert.Equal(Label(screen, "TigerGamePanel/txtgolds"), Label(game.Do("wait 3"), "TigerGamePanel/txtgolds"));
    }

    [Fact]
    public void TheScreensOtherButtonsOpenTheirPanelsButNotDuringAuto()
    {
        using var game = new Game().Launch();
        game.LoginAsVisitor();
        game.Do("click btntigerNormalGameEnter", "wait 1");
        var opens = new Dictionary<string, string> {
            ["btnSet"] = "SysSetPanel/btnClose", ["btnBuy"] = "BuyGoldsPanel/btnClose", ["btnAddBuy"] = "BuyGoldsPanel/btnClose",
            ["btnChange"] = "ExChangeShopPanel/btnClose", ["btnFacebookShare"] = "FaceBookSharePanel/btnClose", ["btnHelpList"] = "helpBtnContainer/btnHelp" };
        foreach (var (button, shown) in opens)
        {
            Assert.Contains(shown, game.Do("click TigerGamePanel/" + button));
            // Each panel is closed through its first path segment plus btnClose, so the help list
            // closes through helpBtnContainer/btnClose.
            game.Do("click " + shown.Split('/')[0] + "/btnClose");
        }
        game.Do("wait 2", "click btnAuto");
        // All the buttons are clicked in one Do call while auto runs, and none of their panels may
        // appear.
        string screen = game.Do(opens.Keys.Select(b => "click TigerGamePanel/" + b).ToArray());
        Assert.All(opens.Values, shown => Assert.DoesNotContain(shown, screen));
        Assert.Contains("TigerGamePanel/BtnCancelAuto", screen);
    }

    /// <summary>A free spin leaves the golds alone; a paid one takes the bet before the server answers.</summary>
    [Fact]
    public void OnlyAPaidSpinTakesTheBet()
    {
        new GameObject("UI Root", typeof(UICamera));
        // These settings are strings and are set before the panel is pushed.
        SeverConfig.normalRoomMinBetCount = "100";
        SeverConfig.JackBonusMaxCount = "20";
        TigerGameLogic.enterRoomType = (int)EnterRoomType.NORMAL;
        // Three free spins are pending, so the first click must not charge the bet.
        TigerGameLogic.LeftFreeSpinCount = 3;
        RoleData.GetInstance().Golds = 1000;
        UIBase panel = UIManager.instance.PushPane(typeof(TigerGamePanel));
        PlayerLoop.RunFrame();
        GameObject start = panel.GetComponent<TigerGamePanel>().btnStart;

        // Sends OnClick straight to the button, with no server reply in between.
        UICamera.Notify(start, "OnClick", null);
        Assert.Equal(1000u, RoleData.GetInstance().Golds);
        TigerGameLogic.LeftFreeSpinCount = 0;
        UICamera.Notify(start, "OnClick", null);
        // The paid click takes the 100 bet at once, both in the stored golds (a uint) and in the
        // label.
        Assert.Equal(900u, RoleData.GetInstance().Golds);
        Assert.Equal("900", panel.GetComponent<TigerGamePanel>().txtgolds.text);
    }
}
