/*
 * Exercises game code running on the engine stubs: packet routing into RoleData and its event,
 * EventManager listeners, RoleData mail, title and gold rules, language lookup, TaskManager timers
 * advanced by PlayerLoop.RunFrame, and MsUtils helpers. The classes reach shared singletons
 * through getInstance and instance, so each one sits in the xUnit collection "game", whose tests
 * do not run in parallel. Timed tests move time only through RunFrame, so their results do not
 * depend on the wall clock.
 */
using gateproto;
using opcodes;
using UnityEngine;
using Xunit;

[Collection("game")]
public class PacketRoutingTests : GameTest
{
    /// <summary>
    /// Keeps every handler this test registers, so Dispose can take each one back out of the shared
    /// common_package_handle; otherwise it would stay there and answer packets in later tests.
    /// </summary>
    readonly List<FuncHadlePacket> added = new List<FuncHadlePacket>();

    void Add(FuncHadlePacket handler)
    {
        added.Add(handler);
        common_package_handle.getInstance().addPacketHandle(handler);
    }

    public override void Dispose()
    {
        foreach (FuncHadlePacket h in added) common_package_handle.getInstance().removePacketHandle(h);
        base.Dispose();
    }

    /// <summary>
    /// Only the golds come from the argument; the role id, name, diamonds, game id and extra data
    /// asserted below are what the test expects Frames.Role to carry.
    /// </summary>
    static Packet SyncRole(uint golds) => new Packet(Opcodes.CG_SyncRoleData_CSQ, Frames.Role(golds));

    [Fact]
    public void UnclaimedRoleDataUpdatesTheRoleAndTellsListeners()
    {
        int events = 0;
        MsEventHandle onSync = p => events++;
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SyncRoleData, onSync);
        // A handler that answers ZM_PACKET_UNHANDLED leaves the packet unclaimed, so the built-in
        // role update still runs and raises MS_EVENT_SyncRoleData exactly once.
        Add(p => PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED);
        common_package_handle.getInstance().handlePacket(SyncRole(4321));
        // The listener is removed before the asserts, so a later sync in another test cannot
        // change the count.
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SyncRoleData, onSync);

        RoleData role = RoleData.GetInstance();
        Assert.Equal(("r7", "Ann", 4321u, 9u, "g7"), (role.RoleId, role.RoleName, role.Golds, role.Diamond, role.GameId));
        Assert.Equal((30, 2, 1), (role.extraData.takeFreeGoldLeftSecond, role.extraData.fbShareCountToday, role.extraData.vipLv));
        Assert.Equal(1, events);
    }

    [Fact]
    public void AClaimedPacketReachesEveryHandlerButNoBuiltIn()
    {
        // Starting from 5 golds makes it visible whether the built-in role update ran: after a
        // packet carrying 4321 the value must still be 5.
        RoleData.GetInstance().Golds = 5;
        var calls = new List<string>();
        Add(p => { calls.Add("first"); return PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED; });
        Add(p => { calls.Add("second"); return PACKET_HANDLE_STAT.PACKET_HANDLED; });
        Assert.Equal(PACKET_HANDLE_STAT.PACKET_HANDLED, common_package_handle.getInstance().handlePacket(SyncRole(4321)));
        // The calls are sorted first, so the test checks only that each handler ran once, not in
        // which order.
        Assert.Equal(new[] { "first", "second" }, calls.OrderBy(c => c));
        Assert.Equal(5u, RoleData.GetInstance().Golds);
    }
}

[Collection("game")]
public class EventManagerTests : GameTest
{
    const MsEventCodes Code = MsEventCodes.Ms_Event_ClickItem;

    [Fact]
    public void AListenerAddedTwiceHearsOnceUntilRemoved()
    {
        var heard = new List<object>();
        MsEventHandle h = p => heard.Add(p);
        EventManager.getInstance().AddEventListener(Code, h);
        // The second add of the same delegate must not register it twice: "x" is heard once, and
        // after a single remove "y" is not heard at all.
        EventManager.getInstance().AddEventListener(Code, h);
        EventManager.getInstance().DispatchEvent(Code, "x");
        EventManager.getInstance().RemoveEventListener(Code, h);
        EventManager.getInstance().DispatchEvent(Code, "y");
        Assert.Equal(new object[] { "x" }, heard);
    }

    [Fact]
    public void AListenerRemovingItselfDoesNotSkipAnother()
    {
        int other = 0;
        MsEventHandle self = null;
        // self is assigned after its declaration so the lambda can name itself. It removes itself
        // during the dispatch, and the test passes only if the listener added after it is still
        // reached, once.
        self = p => EventManager.getInstance().RemoveEventListener(Code, self);
        MsEventHandle second = p => other++;
        EventManager.getInstance().AddEventListener(Code, self);
        EventManager.getInstance().AddEventListener(Code, second);
        EventManager.getInstance().DispatchEvent(Code);
        EventManager.getInstance().RemoveEventListener(Code, second);
        Assert.Equal(1, other);
    }
}

[Collection("game")]
public class RoleDataTests : GameTest
{
    /// <summary>
    /// RoleData is a singleton, so the mail list, gold and local read flags set here replace
    /// whatever earlier tests left.
    /// </summary>
    readonly RoleData role = RoleData.GetInstance();

    static S_SyncMailInfo Mail(string id) => new S_SyncMailInfo { mailId = id };

    [Fact]
    public void NewMailCountsServerMailsNotYetRead()
    {
        role.mailList = new List<S_SyncMailInfo> { Mail("a"), Mail("b"), Mail("c") };
        // With no local read flags, all three server mails count as new. Flagging "b" brings the
        // count to 2, and a fourth server mail "d" raises it to 3 again, because the count is
        // server mails not flagged as read.
        role.mailLocalDataList = new List<MailLoackDataInfo>();
        Assert.Equal(3, role.GetNewMail());
        role.SetMailReadFlag("b");
        Assert.Equal(2, role.GetNewMail());
        role.mailList.Add(Mail("d"));
        Assert.Equal(3, role.GetNewMail());
    }

    [Fact]
    public void ReadFlagsSurviveARestart()
    {
        role.mailLocalDataList = new List<MailLoackDataInfo> {
            new MailLoackDataInfo { mailId = "a" }, new MailLoackDataInfo { mailId = "b" } };
        role.SetMailReadFlag("b");
        string dir = Application.persistentDataPath;
        Application.persistentDataPath = dir + "-elsewhere";   // makes PlayerPrefs read its file again
        Application.persistentDataPath = dir;
        // Emptying the in-memory list makes GetLocalMailData rebuild it from the saved prefs, so
        // the flag for "b" must come back from storage.
        role.mailLocalDataList = new List<MailLoackDataInfo>();
        role.GetLocalMailData();
        Assert.Equal(new[] { ("a", 0), ("b", 1) }, role.mailLocalDataList.Select(m => (m.mailId, m.readflag)));
    }

    /// <summary>
    /// The bands, traced from the cases: 0 to 5000 is title 1, 5001 to 9999 is 2, 10000 to 49999 is
    /// 3, 50000 to 149999 is 4, 150000 to 699999 is 5, and 700000 and up is 6. The upper end of
    /// band 1 is inclusive, while the later bands start on their round number.
    /// </summary>
    [Theory]
    [InlineData(0u, 1)]
    [InlineData(5000u, 1)]
    [InlineData(5001u, 2)]
    [InlineData(9999u, 2)]
    [InlineData(10000u, 3)]
    [InlineData(49999u, 3)]
    [InlineData(50000u, 4)]
    [InlineData(149999u, 4)]
    [InlineData(150000u, 5)]
    [InlineData(699999u, 5)]
    [InlineData(700000u, 6)]
    public void TitleFollowsGolds(uint golds, int title)
    {
        role.Golds = golds;
        Assert.Equal(title, role.GetLvTitleByGolds());
    }

    /// <summary>
    /// Subtraction stops at zero instead of wrapping the uint: 500 minus 700 leaves 0, not a value
    /// near uint.MaxValue.
    /// </summary>
    [Theory]
    [InlineData(500u, 200, 700u)]
    [InlineData(500u, -200, 300u)]
    [InlineData(500u, -500, 0u)]
    [InlineData(500u, -700, 0u)]
    public void GoldsAddAndSubtractDownToZero(uint golds, int change, uint after)
    {
        role.Golds = golds;
        // A positive change goes through AddGolds, anything else through SubGolds with its sign
        // flipped; no case uses a change of 0.
        if (change > 0) role.AddGolds((uint)change); else role.SubGolds((uint)-change);
        Assert.Equal(after, role.Golds);
    }
}

[Collection("game")]
public class LanguageTests : GameTest
{
    [Theory]
    [InlineData(0, "Collect")]
    [InlineData(1, "Collect")]
    [InlineData(2, "领取")]
    [InlineData(3, "領取")]
    [InlineData(4, "Забрать")]
    [InlineData(5, "")]
    public void TextsComeInTheSavedLanguage(int languageId, string text)
    {
        // Id 0 leaves LanguageId unset, and it expects the same text as id 1, so an unset language
        // reads like id 1. Id 5 gives an empty string.
        if (languageId != 0) PlayerPrefs.SetInt("LanguageId", languageId);
        Assert.Equal(text, ConfigDataManager.instance.GetLanguageStrById("ui_1001"));
    }
}

[Collection("game")]
public class TaskManagerTests : GameTest
{
    [Fact]
    public void ADelayedActionRunsOnceWhenItsTimeComes()
    {
        int runs = 0;
        // The action is due after 0.5 s. It must not run after the first 0.25 s frame, and after
        // 0.75 s it must have run exactly once.
        TaskManager.instance.DelayAction(0.5f, () => runs++);
        PlayerLoop.RunFrame(0.25f);
        Assert.Equal(0, runs);
        PlayerLoop.RunFrame(0.25f);
        PlayerLoop.RunFrame(0.25f);
        Assert.Equal(1, runs);
    }

    [Fact]
    public void ReplaceReschedulesTheNamedAction()
    {
        var ran = new List<string>();
        TaskManager.instance.DelayAction(5f, () => ran.Add("old"), "tip");
        // Replacing under the same name "tip" drops the 5 s action. "new" runs after the 1 s
        // frame, and the 5 s frame after it shows "old" never runs.
        TaskManager.instance.ReplaceAction(1, () => ran.Add("new"), "tip");
        PlayerLoop.RunFrame(1f);
        PlayerLoop.RunFrame(5f);
        Assert.Equal(new[] { "new" }, ran);
    }

    [Fact]
    public void ACallbackThatFinishesAnEarlierActionLeavesEachToRunOnce()
    {
        var ran = new List<string>();
        TaskManager.instance.DelayAction(1f, () => ran.Add("a"), "a");
        // "b" ends "a" through FinishAction. The expected order b, a, c means a runs at that call
        // and is not run again by the loop, and c still runs at 3 s.
        TaskManager.instance.DelayAction(1f, () => { ran.Add("b"); TaskManager.instance.FinishAction("a"); });
        TaskManager.instance.DelayAction(3f, () => ran.Add("c"));
        PlayerLoop.RunFrame(1f);
        PlayerLoop.RunFrame(1f);
        PlayerLoop.RunFrame(1f);
        Assert.Equal(new[] { "b", "a", "c" }, ran);
    }

    [Fact]
    public void FinishRunsTheNamedActionNow()
    {
        int runs = 0;
        TaskManager.instance.DelayAction(5f, () => runs++, "tip");
        // FinishAction runs the action at once, and the 6 s frame shows it was also taken off the
        // schedule.
        TaskManager.instance.FinishAction("tip");
        Assert.Equal(1, runs);
        PlayerLoop.RunFrame(6f);
        Assert.Equal(1, runs);
    }
}

[Collection("game")]
public class MsUtilsTests : GameTest
{
    [Fact]
    public void ForbiddenWordsAreTheLinesOfTheTextResource()
    {
        // The file is read straight from Resources, so the comparison shows that GetNotInputText
        // yields exactly its lines.
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "cannotinputtext.txt"));
        Assert.Contains("admin", lines);
        Assert.Equal(lines, MsUtils.GetNotInputText().Cast<string>());
        // Repeated calls must return the same instance, not a fresh read of the resource.
        Assert.Same(MsUtils.GetNotInputText(), MsUtils.GetNotInputText());
    }

    [Fact]
    public void RandomListIsAShuffleOfTheInput()
    {
        var input = Enumerable.Range(1, 20).ToList();
        List<int> shuffled = MsUtils.GetRandomList(input);
        // The input must still be in order afterwards, and the sorted result must equal it, so the
        // result has the same 20 numbers, each once.
        Assert.Equal(Enumerable.Range(1, 20), input);
        Assert.Equal(input, shuffled.OrderBy(i => i));
    }

    /// <summary>
    /// 86399 is the last second of 1 January 1970; 31 × 86400 is the first of February; 365 × 86400
    /// is 1 January 1971, since 1970 is not a leap year.
    /// </summary>
    [Theory]
    [InlineData(86399, 1970, 1, 1)]
    [InlineData(86400, 1970, 1, 2)]
    [InlineData(31 * 86400, 1970, 2, 1)]
    [InlineData(365 * 86400, 1971, 1, 1)]
    public void DateFieldsCountFromTheFirstOfJanuary1970(int seconds, int year, int month, int day)
    {
        var date = new MyDateTime(seconds);
        Assert.Equal((year, month, day), (date.Year, date.Month, date.Day));
    }

    [Fact]
    public void ATimeEarlierTodayIsHoursAgo()
    {
        DateTime now = DateTime.Now;
        if (now.Hour == 0) return;   // no earlier hour today
        // The label reads its fields at UTC+8, the clock in local time.
        double utc = (now.AddHours(-1) - new DateTime(1970, 1, 1)).TotalSeconds - 8 * 3600;
        Assert.Equal("1小时前", MsUtils.GetStringDateTimeDes(utc));
    }

    [Fact]
    public void TheNextBoundaryBeforeTheDaysFirstIsThatFirstOne()
    {
        // A day-long slice starting at 23:59:59: now, earlier in the day, comes before it.
        MsUtils.cacuTime(86399, 86400, out int next, out bool nextDay);
        Assert.Equal((86399, false), (next, nextDay));
    }

    [Fact]
    public void CoinPathEndsOnTheTarget()
    {
        var start = new Vector3(0, 0, 0);
        var end = new Vector3(300, -200, 0);
        // The path has 10 points, the last one exactly on the target, and it leaves out the start
        // point.
        Vector3[] path = MsUtils.GetBezierPath(start, 50, 120, end);
        Assert.Equal(10, path.Length);
        Assert.Equal(end, path[9]);
        Assert.DoesNotContain(start, path);
    }
}
