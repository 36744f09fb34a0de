/*
 * Each test launches a fresh game and checks one start-up path: a visitor login, the settings
 * panel on the first start only, and returning to login after losing the server and then joining
 * it again.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void VisitorLoginReachesTheMainScreenWithTheAccountsGolds()
    {
        using var game = new Game().Launch();
        string screen = game.LoginAsVisitor();
        // A new visitor account starts with 20000 golds.
        Assert.Contains("MainUIPanel/txtGolds: \"20000\"", screen);
        Assert.Contains("txtGameId: \"100001\"", screen);
    }

    [Fact]
    public void OnlyTheFirstStartOpensTheSettings()
    {
        using var first = new Game().Launch();
        Assert.Contains("SysSetPanel/btnClose", first.Do());
        first.Do("click btnClose");
        first.Quit();
        // The second game reuses the first game's data path, so it starts with the state the first
        // run saved.
        using var second = new Game(first.DataPath, first).Launch();
        string screen = second.Do();
        Assert.Contains("LoginPanel/btnVistorLogin", screen);
        Assert.DoesNotContain("SysSetPanel", screen);
    }

    [Fact]
    public void LosingTheServerOpensTheDialogThatReturnsToLoginWhereTheServerCanBeJoinedAgain()
    {
        using var game = new Game().Launch();
        game.LoginAsVisitor();
        game.StopServer();
        Assert.Contains("OkCanelPanel/btnConfirm", game.Do("wait 1"));
        Assert.Contains("LoginPanel/btnVistorLogin", game.Do("click btnConfirm"));
        // Logging in works again once the server is back.
        game.RestartServer();
        Assert.Contains("MainUIPanel/txtGolds: \"20000\"", game.Do("click btnVistorLogin", "wait 3"));
    }
}
