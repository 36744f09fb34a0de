/*
 * Drives the main screen through Game sessions: each is launched, fed scripted commands such as
 * click, set, type and wait through Do, and checked against the screen text that Do returns.
 * Several tests quit one session and then launch a second with the first's DataPath and the first
 * game passed in. They then assert that the language, the unread-mail count or the account carries
 * over to the new start. Every check matches a substring of that text, so a renamed widget path or
 * reworded label fails it.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The main screen's settings, Facebook login, free golds, mail and nickname, through the game's
/// panels in the player against the servers' stand-in.
/// </summary>
public class MainScreenTests
{
    [Fact]
    public void SettingsSwitchLanguageAndHeadKeepThemForTheNextStartAndCloseLeavesThem()
    {
        using var game = new Game().Launch();
        // Language, head and volume are set before any login, and confirming switches the login
        // label to Chinese at once.
        string screen = game.Do("set CnCheckPoint true", "set Head_1003 true", "set volumeScrollbar 0.4", "click btnConfirm");
        Assert.Contains("LanguagelabelVistorLogin: \"游客登录\"", screen);

        // After the visitor login and a 3-second wait, the main UI still has the chosen language
        // and head.
        screen = game.Do("click btnVistorLogin", "wait 3");
        Assert.Contains("LanguageTxtGoldsRoom: \"金币房\"", screen);
        Assert.Contains("MainUIPanel/SpriteHeadIcon sprite=head_1003", screen);

        // Russian and another head are chosen and then closed rather than confirmed, so both must
        // stay as they were. The volume of 0.4 set earlier must still show when settings reopen.
        screen = game.Do("click MainUIPanel/btnSet", "set RusCheckPoint true", "set Head_1005 true", "click btnClose");
        Assert.Contains("LanguageTxtGoldsRoom: \"金币房\"", screen);
        Assert.Contains("sprite=head_1003", screen);
        Assert.Contains("volumeScrollbar value=0.4", game.Do("click MainUIPanel/btnSet"));
        game.Quit();

        // A second launch on the first session's DataPath shows the Chinese label before any
        // login, so the language choice outlives Quit.
        using var again = new Game(game.DataPath, game).Launch();
        Assert.Contains("LanguagelabelVistorLogin: \"游客登录\"", again.Do());
    }

    [Fact]
    public void FacebookLoginEntersAnotherAccountThanTheVisitors()
    {
        using var visitor = new Game().Launch();
        // The visitor lands on game id 100001, and the Facebook login below must reach a different
        // id, 100002, with a balance of 20000.
        Assert.Contains("txtGameId: \"100001\"", visitor.LoginAsVisitor());
        visitor.Quit();

        // The same DataPath is reused, so the different id does not come from a fresh data folder.
        using var facebook = new Game(visitor.DataPath, visitor).Launch("20000002");
        string screen = facebook.Do("click btnFaceBookLogin", "wait 3");
        Assert.Contains("txtGameId: \"100002\"", screen);
        Assert.Contains("MainUIPanel/txtGolds: \"20000\"", screen);
    }

    [Fact]
    public void FreeGoldsFlyRaiseTheBalanceAndStartTheCountdown()
    {
        using var game = new Game().Launch();
        game.LoginAsVisitor();
        // The click first shows the flying-golds effect; the tip and the new balance, 20000 plus
        // 2000, appear only after a second.
        string screen = game.Do("click btnBtnTakeFreeGolds");
        Assert.Contains("GoldsFlyMainUI", screen);
        screen = game.Do("wait 1");
        Assert.Contains("ScrollTipBar/barContainer/txtContent: \"You got 2000 golds!\"", screen);
        Assert.Contains("MainUIPanel/txtGolds: \"22000\"", screen);
        Assert.Contains("btnBtnTakeFreeGolds [button, disabled]", screen);
        // The countdown is read twice, two seconds apart, and the pattern accepts only 00:01:xx or
        // 00:02:xx. Both values are zero-padded, so the ordinal comparison orders them as times,
        // e.g. 00:01:58 then 00:01:56.
        string first = Regex.Match(screen, "txtFreegoldsTime: \"(00:0[12]:..)\"").Groups[1].Value;
        string later = Regex.Match(game.Do("wait 2"), "txtFreegoldsTime: \"(00:0[12]:..)\"").Groups[1].Value;
        Assert.True(string.CompareOrdinal(later, first) < 0, first + " then " + later);
    }

    [Fact]
    public void MailShowsTheFirstAClickShowsAnotherAndAnAttachmentIsTakenOnce()
    {
        using var game = new Game().Launch();
        game.LoginAsVisitor();
        // Opening mail shows the first mail with 3 unread, and clicking the second row, bg#2,
        // opens it and drops the count to 2.
        string screen = game.Do("click btnMail", "wait 1");
        Assert.Contains("MailPanel/txtTitle: \"Welcome!\"", screen);
        Assert.Contains("Lucky golds", screen);
        Assert.Contains("txtNewMailCount: \"3\"", screen);

        screen = game.Do("click bg#2");
        Assert.Contains("MailPanel/txtTitle: \"Diamond gift\"", screen);
        Assert.Contains("txtNewMailCount: \"2\"", screen);
        Assert.Contains("BtnAttachLabel: \"Collect\"", screen);

        // Collecting the attachment sets the diamond label to 60. Leaving that mail and coming
        // back must show Taken, and collecting again must keep 60.
        screen = game.Do("click btnTaked", "wait 1");
        Assert.Contains("MainUIPanel/txtPoint: \"60\"", screen);
        screen = game.Do("click bg#1", "click bg#2", "click btnTaked", "wait 1");
        Assert.Contains("BtnAttachLabel: \"Taken\"", screen);
        Assert.Contains("MainUIPanel/txtPoint: \"60\"", screen);
        Assert.Contains("txtNewMailCount: \"1\"", screen);
        game.Quit();

        // A new launch on the same DataPath still reports one unread mail after login, so the read
        // state is kept between starts.
        using var again = new Game(game.DataPath, game).Launch();
        Assert.Contains("txtNewMailCount: \"1\"", again.LoginAsVisitor());
    }

    [Fact]
    public void ANicknameOf1To20IsSentAndShownCutAnEmptyOrLongerOneIsNot()
    {
        using var game = new Game().Launch();
        game.LoginAsVisitor();
        // Confirming with the nickname box still empty must not close the panel; the next step's
        // assertions cover this together with the long name.
        game.Do("click btnModiNick", "click SetNickNamePanel/btnConfirm");
        // The 21 letters a to u are one over the limit, so the confirm button stays and the main
        // label keeps Player.
        string screen = game.Do("type SetNickNamePanel/txtNickName abcdefghijklmnopqrstu", "click SetNickNamePanel/btnConfirm", "wait 0.5");
        Assert.Contains("SetNickNamePanel/btnConfirm [button]", screen);
        Assert.Contains("MainUIPanel/txtNickName: \"Player\"", screen);

        // Twenty letters are accepted: the panel closes, and the main label shows the first 7
        // letters followed by two dots.
        screen = game.Do("type SetNickNamePanel/txtNickName abcdefghijklmnopqrst", "click SetNickNamePanel/btnConfirm", "wait 0.5");
        Assert.DoesNotContain("SetNickNamePanel/btnConfirm [button]", screen);
        Assert.Contains("MainUIPanel/txtNickName: \"abcdefg..\"", screen);
    }
}
