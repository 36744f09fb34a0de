/*
 * Runs a five-reel slot-machine screen, from the bet controls through the spin request, the reel
 * animation, the win display, auto-spin and the jackpot meter. A spin starts in OnClickStart,
 * which checks and deducts gold and sends the bet to the server. The server's result arrives as a
 * sync event handled by OnSpinResult, which starts five column scrolls. When the fifth column
 * reports back, OnScrollFinish lights the winning cells, draws the pay lines, fires effects that
 * feed the jackpot counter, and shows the winnings after short delays. Most shared state lives in
 * static TigerGameLogic fields and in RoleData. handlerPacket applies the server's common
 * responses for jackpot draws, gold notifications, player-data queries and leaving the room.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
/// <summary>
/// AddEventLisenter and RemoveEventLisenter register and unregister the same packet handler and the
/// same four event handlers as pairs, so adding a listener in one means adding its removal in the
/// other.
/// </summary>
public class TigerGamePanel : UIBase {
    public GameObject btnReturn;
    public GameObject btnStart;
    /// <summary>
    /// OnSpinResult uses fixed indices 0 to 4, so this array needs at least five entries, one per
    /// reel column in left-to-right order.
    /// </summary>
    public TigerSlotColScroll[] tigerSlotScrolls;

    public Transform[] slotLineConnectCol1;
    public Transform[] slotLineConnectCol2;
    public Transform[] slotLineConnectCol3;
    public Transform[] slotLineConnectCol4;
    public Transform[] slotLineConnectCol5;
    /// <summary>
    /// CreateLineDelay reads this array by index (col-1)*3+(row-1), so it is ordered column by
    /// column with three rows each. Five columns give 15 entries, and cell "2_3" maps to index 5.
    /// SearchSlotPos instead finds entries by a substring of their object name.
    /// </summary>
    public Transform[] slotLineConnectPoints;

    /// <summary>
    /// FindEffByIndex takes the part of each object name after the first '-' as its cell key. A
    /// name with no '-' makes Split return one element, and indexing [1] then throws.
    /// </summary>
    public GameObject[] EffFrame;
    public GameObject goldbi;
    public UILabel txtgolds;
    public UILabel txtdiamond;
    public UILabel txtbetCount;
    public UILabel txtWinGoldsCount;
    public UILabel txtWinDiamondCount;
    public GameObject btnAddBet;
    public GameObject btnSubBet;
    public GameObject btnDouble;
    public GameObject DiamondIcon;
    public GameObject goldsIcon;
    public GameObject btnAuto;
    public GameObject BtnCancelAuto;
    public GameObject btnBuy;
    public GameObject btnAddBuy;
    public GameObject btnSet;
    public GameObject btnChange;
    public UILabel TxtAutoLeftCount;
    public UILabel LabelFreeSpinCount;
    public UILabel TxtFreeSpinCount;
    public GameObject picjackpot;
    public UILabel txtJackPot;
    public GameObject btnJackBonus;
    public GameObject jackBar;
    public GameObject btnHelp;
    public UILabel labelSpin;

    public GameObject helpBtnContainer;

    public GameObject btnHelpList;
    public GameObject btnFacebookShare;
    public GameObject SpriteFreeSpinRed;

    public GameObject mainGoldsIcon;
    public GameObject spriteDiamondIcon;
    public GameObject spriteJackPotIcon;

    //文本
    public UILabel LanguageTxtBuy;
    public UILabel LanguageTxtBet;
    public UILabel LanguageTxtReturn;
    public UILabel LanguageTxtBonus;

    /// <summary>
    /// Holds every connect-line segment that CreateLineDelay instantiates, so that ClearLine can
    /// destroy them. The list is created in Start.
    /// </summary>
    private List<GameObject> linegoList;

    /// <summary>
    /// Mirrors the number in txtbetCount. SetMaxCount overwrites it in Start, and OnClickStart
    /// re-reads it from the label on each spin, so the label is the value that actually gets sent.
    /// </summary>
    private int curBetCount = 100;
    /// <summary>
    /// Counts how many of the five columns have stopped in the current spin. OnSpinResult resets it
    /// to zero before starting the reels.
    /// </summary>
    private int scrollfinishCount;

    /// <summary>
    /// True while auto-spin is on. Most buttons that open other panels return at once while it is
    /// set.
    /// </summary>
    private bool IsAutoing;

    /// <summary>
    /// Remaining auto spins. SetAutoState sets it to 20, and EnbableBtnStartDelay lowers it by one
    /// after each finished spin. Reaching zero switches auto mode off.
    /// </summary>
    private int autoLeftCount;
    /// <summary>
    /// Gate for AutoSpin. It is cleared when an auto spin is launched and set again once the start
    /// button is re-enabled, so the repeating invoke starts at most one spin per finished spin.
    /// </summary>
    private bool AutoEnableFlag;

    /// <summary>
    /// Number of jackpot bullet effects scheduled in this spin. Each new bullet waits 0.1 s longer
    /// than the one before. OnClickStart resets it to zero.
    /// </summary>
    private int bulleJackPotCount;

    private AudioClip slotBottomAudio;

    private AudioClip jackpoteff;
    private AudioClip smallwin;

    private void Awake() {
        // Runs before Start. With IsAutoing false, SetAutoState cancels any pending AutoSpin
        // invoke, zeroes the count and hides the auto label.
        SetGoldBIEffActive(false);
        IsAutoing = false;
        SetAutoState();
        // The lobby music stops on entry. handlerPacket restarts it only after a successful
        // leave-room response.
        SoundKit.instance.StopBackGroundMusic();
    }
    // Use this for initialization
	void Start () 
    {
        ShowLanguageTxt();
        MonoSingleton<ScrollBroadCastManager>.instance.SetRoomBroadCast();
        SethelpBtnContainerActive(false);
		linegoList = new List<GameObject>();
		UIEventListener.Get(this.btnReturn).onClick = this.OnClickReturn;
		UIEventListener.Get(this.btnStart).onClick = this.OnClickStart;
        UIEventListener.Get(this.btnAddBet).onClick = this.OnAddBet;
        UIEventListener.Get(this.btnSubBet).onClick = this.OnSubBet;
        UIEventListener.Get(this.btnDouble).onClick = this.OnClickDouble;
        UIEventListener.Get(this.BtnCancelAuto).onClick = this.OnClickCancelAuto;
        UIEventListener.Get(this.btnAuto).onClick = this.OnClickAuto;

        UIEventListener.Get(this.btnJackBonus).onClick = this.OnClickJackBonus;
        UIEventListener.Get(this.btnHelp).onClick = this.OnClickBtnHelp;
        UIEventListener.Get(this.btnBuy).onClick = this.OnClickBtnBuy;
        UIEventListener.Get(this.btnAddBuy).onClick = this.OnClickBtnBuy;

        UIEventListener.Get(this.btnSet).onClick = OnBtnSet;
        UIEventListener.Get(this.btnChange).onClick = OnBtnChange;

        UIEventListener.Get(this.btnHelpList).onClick = this.OnHelpList;
        UIEventListener.Get(this.btnFacebookShare).onClick = this.OnClickFaceBookShare;

        // Resources.Load yields null when the asset is missing. OnScrollFinish checks
        // slotBottomAudio for null before playing it.
        slotBottomAudio = Resources.Load("sound/slotbottom") as AudioClip;

        jackpoteff = Resources.Load("sound/jackpoteff") as AudioClip;
        smallwin = Resources.Load("sound/smallwin") as AudioClip;
        SetBtnJackPot(false);
        // UpdateJackProcessBar adds one to TigerGameLogic.JackPotCurCount, so opening the panel
        // raises the counter once before the bar is drawn. The SetJackBar call inside it then
        // shows or hides the bonus button from the new count, which replaces the false set just
        // above.
        UpdateJackProcessBar();

        if (TigerGameLogic.enterRoomType == (int)EnterRoomType.NORMAL)
        {
            SetWinTypeIconActive(false, true);
        }
        else if (TigerGameLogic.enterRoomType == (int)EnterRoomType.HIGH)
        {
            SetWinTypeIconActive(true, false);
        }
        SetJackPotGoldsTxt();

        ShowData();
        SetFreeSpinCountTxt();

        // Runs last in Start, so the starting bet comes from the room's config and not from the
        // field's initial 100.
        SetMaxCount();
	}

    private void ShowLanguageTxt()
    {
        // Strings are looked up by id on each call, so onSwitchLanguage can re-run this method to
        // relabel the panel in place.
        LanguageTxtBuy.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1026");
        LanguageTxtBet.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1031") + " :";
        LanguageTxtReturn.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1025");
        LanguageTxtBonus.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1042");
    }

    /// <summary>
    /// A high room starts at the configured maximum bet, lowered to the player's gold when the gold
    /// is smaller: with a maximum of 50000 and 12000 gold, the label shows 12000. A normal room
    /// starts at the configured minimum. Any other room type leaves the label as it is. int.Parse
    /// throws if a config string or the label is not an integer.
    /// </summary>
    private void SetMaxCount()
    {
        if (TigerGameLogic.enterRoomType == (int)EnterRoomType.HIGH)
        {
            txtbetCount.text = SeverConfig.highRoomMaxBetCount;
            if (RoleData.GetInstance().Golds < int.Parse(SeverConfig.highRoomMaxBetCount))
            {
                txtbetCount.text = RoleData.GetInstance().Golds.ToString();
            }
        }
        else if (TigerGameLogic.enterRoomType == (int)EnterRoomType.NORMAL)
        {
            txtbetCount.text = SeverConfig.normalRoomMinBetCount;
        }
        curBetCount = int.Parse(txtbetCount.text);
    }

    /// <summary>
    /// Ignored during auto-spin. Otherwise it shows the help button group, which hides itself again
    /// after 2 s.
    /// </summary>
    private void OnHelpList(GameObject go)
    {
        if (IsAutoing)
        {
            return;
        }
        SoundKit.instance.PlayButtonClick();
        SethelpBtnContainerActive(true);
    }

    /// <summary>
    /// Showing starts HideBtnContainer, which calls back here with false. Hiding starts nothing, so
    /// the pair does not loop. Each show starts its own timer, so after repeated clicks the
    /// earliest timer hides the group.
    /// </summary>
    private void SethelpBtnContainerActive(bool p)
    {
        helpBtnContainer.SetActive(p);
        if (p)
        {
            StartCoroutine(HideBtnContainer());
        }
    }

    private void OnClickFaceBookShare(GameObject go)
    {
        if (IsAutoing)
        {
            return;
        }
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PushPane(typeof(FaceBookSharePanel), false);
    }

    IEnumerator HideBtnContainer()
    {
        yield return new WaitForSeconds(2.0f);
        SethelpBtnContainerActive(false);
    }

    public override void AddEventLisenter()
    {
        base.AddEventLisenter();
        // The packet handler stays registered until RemoveEventLisenter runs, so the leave-room
        // response can still reach handlerPacket while the panel is open.
        common_package_handle.getInstance().addPacketHandle(handlerPacket);
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SyncTigerSlotTableInfoList,OnSpinResult);
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SyncJackPotGolds, OnJackPotGolds);
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SyncCurDoubleCardRec, OnSyncCurDoubleCardRec);
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SwitchLanguage, onSwitchLanguage);
    }

    public override void RemoveEventLisenter()
    {
        base.RemoveEventLisenter();
        common_package_handle.getInstance().removePacketHandle(handlerPacket);
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SyncTigerSlotTableInfoList,OnSpinResult);
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SyncJackPotGolds, OnJackPotGolds);
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SyncCurDoubleCardRec, OnSyncCurDoubleCardRec);
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SwitchLanguage, onSwitchLanguage);
    }

    private void onSwitchLanguage(object p_param)
    {
        ShowLanguageTxt();
    }

    private void OnClickReturn(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        // The panel does not close here. It leaves only when handlerPacket receives the common
        // response to this request, and an error response shows a tip instead.
        RequestLeaveRoom();
    }

    private void RequestLeaveRoom()
    {
        Packet pkt = new Packet();
        pkt.packageID = opcodes.Opcodes.CG_LeaveRoom_CSQ;
        gateproto.CG_LeaveRoom content = new gateproto.CG_LeaveRoom();
        pkt.content = content;
        net_manager.getInstance().SendPacket(pkt);
    }

    private void OnBtnSet(GameObject go)
    {
        if (IsAutoing)
        {
            return;
        }
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PushPane(typeof(SysSetPanel), false);
    }

    private void OnClickBtnBuy(GameObject go)
    {
        if (IsAutoing)
        {
            return;
        }
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PushPane(typeof(BuyGoldsPanel), false);
    }

    private void OnBtnChange(GameObject go)
    {
        if (IsAutoing)
        {
            return;
        }
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PushPane(typeof(ExChangeShopPanel), false);
    }

    /// <summary>
    /// Runs both on a click and from AutoSpin with a null argument. If gold is below the bet, auto
    /// mode is switched off and a dialog offers the buy-gold panel. Otherwise the bet is stored,
    /// gold is deducted unless free spins remain, the start collider is disabled, the previous win
    /// display is cleared and the spin request is sent. The label is parsed twice, as int and as
    /// UInt32, so it must hold a non-negative integer.
    /// </summary>
    private void OnClickStart(GameObject go)
    {
        SoundKit.instance.playOneShot(Resources.Load("sound/btnspin") as AudioClip, 1.0f);
        ResetDoubleTip();
        bulleJackPotCount = 0;
        int curCount = int.Parse(txtbetCount.text);
        curBetCount = curCount;
        if (RoleData.GetInstance().Golds < curCount)
        {
            if (IsAutoing)
            {
                // OnClickCancelAuto flips IsAutoing, and it is only called while IsAutoing is
                // true, so here it always turns auto mode off.
                OnClickCancelAuto(null);
            }
            OkCanelPanel panel=MonoSingleton<UIManager>.instance.PushPane(typeof(OkCanelPanel), false) as OkCanelPanel;
            string msg=MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1008");
            panel.SetContent(msg,null,OnConfirmBuyGolds);
            return;
        }
        TigerGameLogic.curBetCount = curBetCount;
        // The balance is lowered locally before the server answers. With, say, three free spins
        // left, no gold is taken.
        if(TigerGameLogic.LeftFreeSpinCount<=0)
        {
            RoleData.GetInstance().SubGolds(UInt32.Parse(txtbetCount.text));
            txtgolds.text = RoleData.GetInstance().Golds.ToString();
        }

        // With the collider off, clicks and AutoSpin both stop until EnbableBtnStartDelay
        // re-enables it after the lines are drawn.
        btnStart.GetComponent<BoxCollider>().enabled=false;
        TigerGameLogic.winGoldsCount = 0;
        TigerGameLogic.winDiamondCount = 0;
        SetWinGoldsCount(TigerGameLogic.winGoldsCount);
        SetWinDiamondCount(TigerGameLogic.winDiamondCount);
        SetGoldBIEffActive(false);
        HideAllFrameEff();
        ClearLine();
        gateproto.CG_TigerSpin pak = new gateproto.CG_TigerSpin();
        pak.mbet=curCount;
        Packet packet = new Packet();
        packet.packageID=opcodes.Opcodes.CG_TigerSpin_CSQ;
        packet.content = pak;
        net_manager.getInstance().SendPacket(packet);
    }

    private void OnConfirmBuyGolds(System.Object p_param)
    {
        MonoSingleton<UIManager>.instance.PushPane(typeof(BuyGoldsPanel), false);
    }

	/// <summary>
	/// Fires when the server's slot table sync event arrives. Each column scroll gets its own
	/// result data and OnScrollFinish as its callback, so OnScrollFinish is expected five times per
	/// spin.
	/// </summary>
	private void OnSpinResult(object p_param)
	{
        ClearLine();
		
        scrollfinishCount = 0;
        tigerSlotScrolls[0].StartSpin(TigerGameLogic.slotInfoCol1, OnScrollFinish);
        tigerSlotScrolls[1].StartSpin(TigerGameLogic.slotInfoCol2, OnScrollFinish);
        tigerSlotScrolls[2].StartSpin(TigerGameLogic.slotInfoCol3, OnScrollFinish);
        tigerSlotScrolls[3].StartSpin(TigerGameLogic.slotInfoCol4, OnScrollFinish);
        tigerSlotScrolls[4].StartSpin(TigerGameLogic.slotInfoCol5, OnScrollFinish);
	}

    /// <summary>
    /// Plays the reel-stop sound for every column but does the result work only when the count
    /// reaches five. The scatter panel opens when free spins remain while the free-spin label is
    /// still hidden, which marks a spin that has just granted them. The check must come before
    /// SetFreeSpinCountTxt, which makes the label visible.
    /// </summary>
    private void OnScrollFinish()
    {
        scrollfinishCount++;
        if (slotBottomAudio != null)
        {
            SoundKit.instance.playOneShot(slotBottomAudio, 1.0f);
        }
        if (scrollfinishCount >= 5)
        {
            if (TigerGameLogic.LeftFreeSpinCount > 0 && TxtFreeSpinCount.gameObject.activeSelf == false)
            {
                MonoSingleton<UIManager>.instance.PushPane(typeof(ScatterShowPanel), false);
            }
            ShowFrameEff();
            DrawConnectLine();
            SetFreeSpinCountTxt();
            if (TigerGameLogic.winGoldsCount > 0 && TigerGameLogic.enterRoomType == (int)EnterRoomType.NORMAL&&IsAutoing==false)
            {
                DoubleTip();
            }
            bool isShowBigGoldEff = false;
            if (TigerGameLogic.enterRoomType == (int)EnterRoomType.NORMAL)
            {
                // A big win in a normal room needs winnings of at least five times the bet: a bet
                // of 200 and a win of 1000 gives exactly 5.0, which counts.
                if (((float)TigerGameLogic.winGoldsCount / curBetCount) >= 5.0f)
                {
                    isShowBigGoldEff = true;
                }
            }
            else if (TigerGameLogic.enterRoomType == (int)EnterRoomType.HIGH)
            {
                // A high room converts diamonds with the configured ratio first. For example, 3
                // diamonds at a ratio of 1000 on a bet of 500 gives 6.0, which is a big win.
                if (((TigerGameLogic.winDiamondCount * float.Parse(SeverConfig.diamondRatio)) / curBetCount) >= 5.0f)
                {
                    isShowBigGoldEff = true;
                }
            }
            if (isShowBigGoldEff)
            {
                StartCoroutine(DelayShowBigGoldsEff());
            }
            StartCoroutine(DelayShowResultGolds(isShowBigGoldEff));
        }
    }

    /// <summary>
    /// Waits 0.5 s, then writes the win labels and replays their scale tweens from factor 0 so the
    /// pop restarts each time. The small-win sound plays at most once: for a gold win that is not
    /// big, or for a diamond-only win that is not big. PlayerPrefs.GetInt returns 0 for a missing
    /// key, so the exchange guide also shows before the key is ever written.
    /// </summary>
    IEnumerator DelayShowResultGolds(bool isShowBigGoldEff)
    {
        yield return new WaitForSeconds(0.5f);
        SetWinGoldsCount(TigerGameLogic.winGoldsCount);
        SetWinDiamondCount(TigerGameLogic.winDiamondCount);

        if (TigerGameLogic.winGoldsCount > 0)
        {
            txtWinGoldsCount.GetComponent<TweenScale>().tweenFactor = 0.0f;
            txtWinGoldsCount.GetComponent<TweenScale>().PlayForward();
            mainGoldsIcon.GetComponent<TweenScale>().tweenFactor = 0.0f;
            mainGoldsIcon.GetComponent<TweenScale>().PlayForward();
            if (isShowBigGoldEff == false)
            {
                SoundKit.instance.playOneShot(smallwin, 0.7f);
            }
        }
        if (TigerGameLogic.winDiamondCount > 0)
        {
            txtWinDiamondCount.GetComponent<TweenScale>().tweenFactor = 0.0f;
            txtWinDiamondCount.GetComponent<TweenScale>().PlayForward();
            if (TigerGameLogic.winGoldsCount <= 0 && isShowBigGoldEff == false)
            {
                SoundKit.instance.playOneShot(smallwin, 0.7f);
            }
            
        }
        StartCoroutine(DelayHideAllEff());
        if (TigerGameLogic.winDiamondCount > 0)
        {
            // Both ends are converted from world space into this panel's local space before they
            // go to the diamond fly effect.
            Vector3 startpos = this.transform.InverseTransformPoint(txtWinDiamondCount.gameObject.transform.position);
            Vector3 endpos = this.transform.InverseTransformPoint(spriteDiamondIcon.transform.position);
            MonoSingleton<EffectManager>.instance.CreateTigerGameDiamondFly(startpos, endpos, TigerGameLogic.winDiamondCount);
            StartCoroutine(DiamondIconScale());
        }

        if (TigerGameLogic.enterRoomType == (int)EnterRoomType.NORMAL && TigerGameLogic.winDiamondCount > 0 && !IsAutoing && PlayerPrefs.GetInt("exchangeGuide") <= 1)
        {
            MonoSingleton<UIManager>.instance.PushPane(typeof(ExchangeShopGuidePanel), false);
        }
        ShowData();
    }

    /// <summary>
    /// Pops the diamond icon 1 s after the fly effect is created, restarting its tween from the
    /// beginning.
    /// </summary>
    IEnumerator DiamondIconScale()
    {
        yield return new WaitForSeconds(1.0f);
        spriteDiamondIcon.GetComponent<TweenScale>().tweenFactor = 0.0f;
        spriteDiamondIcon.GetComponent<TweenScale>().PlayForward();
    }

    /// <summary>
    /// Runs 2 s after the results are shown, which is 2.5 s after the last reel stops. It clears
    /// the gold effect, the cell frames and the lines.
    /// </summary>
    IEnumerator DelayHideAllEff()
    {
        yield return new WaitForSeconds(2.0f);
        SetGoldBIEffActive(false);
        HideAllFrameEff();
        ClearLine();
    }

    /// <summary>
    /// Stops the double button's flashing and restores it to full opacity. It is called before each
    /// spin and on each double click.
    /// </summary>
    private void ResetDoubleTip()
    {
        btnDouble.GetComponent<TweenAlpha>().enabled = false;
        btnDouble.GetComponent<UISprite>().alpha = 1.0f;
    }

    /// <summary>
    /// Restarts the flash from factor 0. OnScrollFinish calls it only after a gold win in a normal
    /// room with auto mode off.
    /// </summary>
    private void DoubleTip()
    {
        btnDouble.GetComponent<TweenAlpha>().enabled = true;
        btnDouble.GetComponent<TweenAlpha>().tweenFactor = 0.0f;
        btnDouble.GetComponent<TweenAlpha>().PlayForward();
    }

    IEnumerator DelayShowBigGoldsEff()
    {
        yield return new WaitForSeconds(0.3f);
            MonoSingleton<UIManager>.instance.PushPane(typeof(BigWinShowPanel), false);
        SetGoldBIEffActive(true);
    }

    /// <summary>
    /// Each winning line's config lists five cell keys, line1 to line5. bcount is how many of
    /// these, counted from line1, get lit: a bcount of 3 lights line1 to line3. Values outside 2 to
    /// 5 light nothing, and lines missing from the config are skipped.
    /// </summary>
    private void ShowFrameEff()
    {
        for (int i = 0; i < TigerGameLogic.spinresultlines.Count; i++)
        {
            ConfigData.tigerline temp = MonoSingleton<ConfigDataManager>.instance.GetTigerLineconfigById(TigerGameLogic.spinresultlines[i].lineId);
            if (temp != null)
            {
                if (TigerGameLogic.spinresultlines[i].bcount == 2)
                {
                    FindEffByIndex(temp.line1);
                    FindEffByIndex(temp.line2);
                }
                if (TigerGameLogic.spinresultlines[i].bcount == 3)
                {
                    FindEffByIndex(temp.line1);
                    FindEffByIndex(temp.line2);
                    FindEffByIndex(temp.line3);
                }
                if (TigerGameLogic.spinresultlines[i].bcount == 4)
                {
                    FindEffByIndex(temp.line1);
                    FindEffByIndex(temp.line2);
                    FindEffByIndex(temp.line3);
                    FindEffByIndex(temp.line4);
                }
                if (TigerGameLogic.spinresultlines[i].bcount == 5)
                {
                    FindEffByIndex(temp.line1);
                    FindEffByIndex(temp.line2);
                    FindEffByIndex(temp.line3);
                    FindEffByIndex(temp.line4);
                    FindEffByIndex(temp.line5);
                }
            }
        }
    }

    /// <summary>
    /// Activates every frame whose name key equals p_pos and schedules one bullet per match, each
    /// delayed by 0.1 s times the running count, so the third bullet of a spin waits 0.2 s. A cell
    /// shared by two winning lines is matched twice and sends two bullets.
    /// </summary>
    private GameObject FindEffByIndex(string p_pos)
    {
        int i = 0;

        
        for (i = 0; i < EffFrame.Length; i++)
        {
            if (EffFrame[i].name.Split('-')[1] == p_pos)
            {
                EffFrame[i].SetActive(true);
                StartCoroutine(CreateJackPotMoveBullteEffect(bulleJackPotCount*0.1f,p_pos));
                bulleJackPotCount++;
            }
        }
        return null;
    }

    private void HideAllFrameEff()
    {
        int i = 0;


        for (i = 0; i < EffFrame.Length; i++)
        {
            EffFrame[i].SetActive(false);
        }
    }

	private void ShowAllFrameEff()
	{
		int i = 0;
		
		
		for (i = 0; i < EffFrame.Length; i++)
		{
			EffFrame[i].SetActive(true);
		}

	}
	private void SetGoldBIEffActive(bool p)
	{
		goldbi.SetActive(p);
	}
	private void DrawConnectLine()
	{
        int i = 0;
        
        for (i = 0; i < TigerGameLogic.spinresultlines.Count; i++)
		{
            StartCoroutine(CreateLineDelay(i*0.3f, TigerGameLogic.spinresultlines[i].lineId));
		}
        float unlockDelay = TigerGameLogic.spinresultlines.Count * 0.6f;
        if (unlockDelay < 0.6f)
        {
            unlockDelay = 1.0f;
        }
        if (unlockDelay > 1.5f)
        {
            unlockDelay = 1.3f;
        }
        StartCoroutine(EnbableBtnStartDelay(unlockDelay));
	}

    /// <summary>
    /// Also runs outside auto mode, where the count is already 0 and the clamp keeps it there. The
    /// flag is set before the zero check, so in manual mode the zero branch clears it again. After
    /// the twentieth auto spin the count reaches 0 and auto mode shuts down. Re-enabling the
    /// collider comes last, which also lets AutoSpin proceed.
    /// </summary>
    IEnumerator EnbableBtnStartDelay(float Delay)
    {
        yield return new WaitForSeconds(Delay);
        autoLeftCount--;
        if (autoLeftCount < 0)
        {
            autoLeftCount = 0;
        }
        SetLeftAutoCountTxt(autoLeftCount);
        AutoEnableFlag = true;
        if (autoLeftCount <= 0)
        {
            CancelInvoke("AutoSpin");
            AutoEnableFlag = false;
            IsAutoing = false;
            SetAutoState();
        }
        btnStart.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// After the delay, each "col_row" key becomes an index (col-1)*3+(row-1), so "4_2" gives 10.
    /// The five points become four segments, each a separate prefab instance with a two-vertex
    /// LineRenderer joining neighbouring points. Keys outside columns 1 to 5 and rows 1 to 3 fall
    /// outside the 15-entry array.
    /// </summary>
    IEnumerator CreateLineDelay(float delay,string lineId)
    {
        yield return new WaitForSeconds(delay);
        ConfigData.tigerline lineConfig = MonoSingleton<ConfigDataManager>.instance.GetTigerLineconfigById(lineId);
        if (lineConfig != null)
        {
            int index = 0;
            List<Vector3> points = new List<Vector3>();
            int tempcol = 0;
            int temprow = 0;
            tempcol = int.Parse(lineConfig.line1.Split('_')[0]);
            temprow = int.Parse(lineConfig.line1.Split('_')[1]);
            index = (tempcol-1) * 3 + (temprow-1);
            points.Add(slotLineConnectPoints[index].localPosition);
            tempcol = int.Parse(lineConfig.line2.Split('_')[0]);
            temprow = int.Parse(lineConfig.line2.Split('_')[1]);
            index = (tempcol - 1) * 3 + (temprow - 1);
            points.Add(slotLineConnectPoints[index].localPosition);
            tempcol = int.Parse(lineConfig.line3.Split('_')[0]);
            temprow = int.Parse(lineConfig.line3.Split('_')[1]);
            index = (tempcol - 1) * 3 + (temprow - 1);
            points.Add(slotLineConnectPoints[index].localPosition);
            tempcol = int.Parse(lineConfig.line4.Split('_')[0]);
            temprow = int.Parse(lineConfig.line4.Split('_')[1]);
            index = (tempcol - 1) * 3 + (temprow - 1);
            points.Add(slotLineConnectPoints[index].localPosition);
            tempcol = int.Parse(lineConfig.line5.Split('_')[0]);
            temprow = int.Parse(lineConfig.line5.Split('_')[1]);
            index = (tempcol - 1) * 3 + (temprow - 1);
            points.Add(slotLineConnectPoints[index].localPosition);
            for (int i = 0; i <= 3; i++)
            {
                lineGo = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effect/connectLine") as GameObject);
                lineGo.transform.parent = this.gameObject.transform;
                lineGo.transform.localScale = Vector3.one;
                lineGo.transform.localPosition = Vector3.zero;
                // Each segment is tracked here so that ClearLine can destroy it on the next spin
                // or effect reset.
                linegoList.Add(lineGo);
                LineRenderer lineRenderer = lineGo.GetComponent<LineRenderer>();
                lineRenderer.SetVertexCount(2);
                if (i == 0)
                {
                    lineRenderer.SetPosition(0, points[0]);
                    lineRenderer.SetPosition(1, points[1]);
                }
                
                if (i == 1)
                {
                    lineRenderer.SetPosition(0, points[1]);
                    lineRenderer.SetPosition(1, points[2]);
                }

                if (i == 2)
                {
                    lineRenderer.SetPosition(0, points[2]);
                    lineRenderer.SetPosition(1, points[3]);
                } 
                if (i == 3)
                {
                    lineRenderer.SetPosition(0, points[3]);
                    lineRenderer.SetPosition(1, points[4]);
                }
            }
        }
    }

    /// <summary>
    /// Only a scratch reference to the segment being built. Concurrent CreateLineDelay coroutines
    /// overwrite it, and linegoList is what keeps track of the segments.
    /// </summary>
    private GameObject lineGo;

    /// <summary>
    /// Unity's Destroy removes the objects at the end of the current frame, not immediately.
    /// </summary>
    private void ClearLine()
    { 
        int i = 0;
        for(i=0;i<linegoList.Count;i++)
        {
            UnityEngine.Object.Destroy(linegoList[i]);
        }
    }

    /// <summary>
    /// Shows RoleData's current gold and diamond totals. It is called after every local or server
    /// change to the balance.
    /// </summary>
    private void ShowData()
    {
        txtgolds.text = RoleData.GetInstance().Golds.ToString();
        txtdiamond.text = RoleData.GetInstance().Diamond.ToString();
    }

    /// <summary>
    /// In a normal room, a bet below 200 rises by 100, 200 to 499 jumps to 500, 500 to 999 jumps to
    /// 1000, and 1000 or more rises by 1000, so 100 goes to 200, 500, 1000, 2000. A high room rises
    /// by 1000 below 5000 and by 5000 from there, so 4000 goes to 5000, then 10000. Both are capped
    /// at the room's configured maximum. Gold is checked only when spinning.
    /// </summary>
    private void OnAddBet(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        if (TigerGameLogic.enterRoomType == (int)EnterRoomType.NORMAL)
        {    
            if (curBetCount >= 200 && curBetCount < 500)
            {
                curBetCount = 500;
            }
            else if (curBetCount >= 500 && curBetCount < 1000)
            {
                curBetCount = 1000;
            }
            else if (curBetCount >= 1000)
            {
                curBetCount += 1000;
            }
            else
            {
                curBetCount += 100;
            }
            if (curBetCount > int.Parse(SeverConfig.normalRoomMaxBetCount))
            {
                curBetCount = int.Parse(SeverConfig.normalRoomMaxBetCount);
            }
        }
        else if (TigerGameLogic.enterRoomType == (int)EnterRoomType.HIGH)
        {
            if (curBetCount >= 5000)
            {
                curBetCount += 5000;
            }
            else
            {
                curBetCount += 1000;
            }
            if (curBetCount > int.Parse(SeverConfig.highRoomMaxBetCount))
            {
                curBetCount = int.Parse(SeverConfig.highRoomMaxBetCount);
            }
        }
        txtbetCount.text = curBetCount.ToString();
    }

    /// <summary>
    /// Mirrors OnAddBet. In a normal room, 201 to 500 drops to 200, 501 to 1000 drops to 500, above
    /// 1000 drops by 1000, and anything else drops by 100, so 2000 goes to 1000, 500, 200, 100. A
    /// high room drops by 5000 above 5000 and by 1000 otherwise. Any result at or below the room's
    /// minimum becomes the minimum.
    /// </summary>
    private void OnSubBet(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        if (TigerGameLogic.enterRoomType == (int)EnterRoomType.NORMAL)
        {
            if (curBetCount <= 500 && curBetCount > 200)
            {
                curBetCount = 200;
            }
            else if (curBetCount <= 1000 && curBetCount > 500)
            {
                curBetCount = 500;
            }
            else if (curBetCount > 1000)
            {
                curBetCount -= 1000;
            }
            else
            {
                curBetCount -= 100;
            }
            if (curBetCount <= int.Parse(SeverConfig.normalRoomMinBetCount))
            {
                curBetCount = int.Parse(SeverConfig.normalRoomMinBetCount);
            }
        }
        else if (TigerGameLogic.enterRoomType == (int)EnterRoomType.HIGH)
        {
            if (curBetCount > 5000)
            {
                curBetCount -= 5000;
            }
            else
            {
                curBetCount -= 1000;
            }
            if (curBetCount <= int.Parse(SeverConfig.highRoomMinBetCount))
            {
                curBetCount = int.Parse(SeverConfig.highRoomMinBetCount);
            }
        }
        txtbetCount.text = curBetCount.ToString();
    }

    /// <summary>
    /// In a high room it only shows a tip, and the click sound is not played. In a normal room it
    /// stops the flashing and opens the double panel only when the last spin won gold.
    /// </summary>
    private void OnClickDouble(GameObject go)
    {
        if (IsAutoing)
        {
            return;
        }
        if (TigerGameLogic.enterRoomType == (int)EnterRoomType.HIGH)
        {
            TipInfo tipInfo = new TipInfo();
            tipInfo.packType = 0;
            tipInfo.errorCode = 0;
            tipInfo.str= MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1010");
            MonoSingleton<ScrollTipBarMananger>.instance.Enqueue(tipInfo);
            return;
        }
        ResetDoubleTip();
        SoundKit.instance.PlayButtonClick();
        if (TigerGameLogic.winGoldsCount <= 0)
        {
            return;
        }
        MonoSingleton<UIManager>.instance.PushPane(typeof(TigerDoubleBetPanel), false);
    }

    private void SetWinGoldsCount(int p_val)
    {
        txtWinGoldsCount.text = p_val.ToString();
    }

    private void SetWinDiamondCount(int p_val)
    {
        txtWinDiamondCount.text = p_val.ToString();
    }

    private void SetWinTypeIconActive(bool p1, bool p2)
    {
        DiamondIcon.SetActive(true);
        goldsIcon.SetActive(true);
    }

    /// <summary>
    /// The auto and cancel buttons both flip the mode. SetBtnAutoActive shows one of them at a
    /// time, so the visible button turns auto on or off.
    /// </summary>
    private void OnClickCancelAuto(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        IsAutoing = !IsAutoing;
        SetAutoState();
    }

    private void OnClickAuto(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        IsAutoing = !IsAutoing;
        SetAutoState();
    }

    private void OnClickBtnHelp(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PushPane(typeof(TigerHelpPanel), false);
    }

    /// <summary>
    /// Turning auto on sets 20 spins and schedules AutoSpin to first run after 0.5 s, then every
    /// second. Turning it off cancels that schedule, zeroes the count and swaps the buttons back.
    /// </summary>
    private void SetAutoState()
    {
        if (IsAutoing)
        {
            SetBtnAutoActive(false,true);
            autoLeftCount = 20;
            AutoEnableFlag = true;
            TxtAutoLeftCount.gameObject.SetActive(true);
            TxtAutoLeftCount.text = autoLeftCount.ToString();
            InvokeRepeating("AutoSpin", 0.5f, 1f);
        }
        else
        {
            CancelInvoke("AutoSpin");
            autoLeftCount = 0;
            AutoEnableFlag = false;
            SetBtnAutoActive(true, false);
            TxtAutoLeftCount.gameObject.SetActive(false);
            TxtAutoLeftCount.text = autoLeftCount.ToString();
        }
        SetLeftAutoCountTxt(autoLeftCount);
    }

    private void SetBtnAutoActive(bool p1,bool p2)
    {
        btnAuto.SetActive(p1);
        BtnCancelAuto.SetActive(p2);
    }

    private void SetLeftAutoCountTxt(int p_val)
    {
        TxtAutoLeftCount.text = p_val.ToString();
    }

    /// <summary>
    /// Three gates must pass: the flag, the start collider and the remaining count. The flag is
    /// cleared before the spin, so later ticks wait until EnbableBtnStartDelay sets it again. With
    /// the 1 s period, the next auto spin starts within about a second after the button unlocks.
    /// </summary>
    private void AutoSpin()
    {
        if (AutoEnableFlag == false)
        {
            return;
        }
        if (btnStart.GetComponent<BoxCollider>().enabled == false)
        {
            return;
        }
        if (autoLeftCount <= 0)
        {
            return;
        }
        AutoEnableFlag = false;
        OnClickStart(null);
    }

    /// <summary>
    /// Swaps the normal spin label for the free-spin count and its red sprite whenever free spins
    /// remain. OnScrollFinish reads the count label's visibility to detect newly granted free
    /// spins.
    /// </summary>
    private void SetFreeSpinCountTxt()
    {
        if (TigerGameLogic.LeftFreeSpinCount > 0)
        {
            labelSpin.gameObject.SetActive(false);
            LabelFreeSpinCount.gameObject.SetActive(true);
            TxtFreeSpinCount.gameObject.SetActive(true); 
            SpriteFreeSpinRed.SetActive(true);
            TxtFreeSpinCount.text = TigerGameLogic.LeftFreeSpinCount.ToString();
        }
        else
        {
            labelSpin.gameObject.SetActive(true);
            LabelFreeSpinCount.gameObject.SetActive(false);
            TxtFreeSpinCount.gameObject.SetActive(false);
            SpriteFreeSpinRed.SetActive(false);
        }
    }

    /// <summary>
    /// After the delay, creates a bullet under the UI root and tweens it from the cell's position
    /// to the jackpot picture, with both ends in this panel's local space. The bullet is destroyed
    /// after 0.6 s, and UpdateJackProcessBar is scheduled at the same time, so each bullet adds one
    /// to the jackpot counter when it lands.
    /// </summary>
    IEnumerator CreateJackPotMoveBullteEffect(float p_delay, string p_pos)
    {
        yield return new WaitForSeconds(p_delay);
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effect/ice_bullte") as GameObject);
        go.transform.parent = MonoSingleton<UIManager>.instance.GetRoot();
        go.transform.localPosition = Vector3.one;
        go.transform.localScale = Vector3.one;
        Vector3 from = this.transform.InverseTransformPoint(SearchSlotPos(p_pos));
        Vector3 to = this.transform.InverseTransformPoint(picjackpot.transform.position);
        go.GetComponent<TweenPosition>().tweenFactor = 0.0f;
        go.GetComponent<TweenPosition>().from = from;
        go.GetComponent<TweenPosition>().to = to;
        go.GetComponent<TweenPosition>().PlayForward();
        UnityEngine.Object.Destroy(go, 0.6f);
        Invoke("UpdateJackProcessBar", 0.6f);
    }

    IEnumerator JackMoveEffSound(float p_delay,int i)
    {
        yield return new WaitForSeconds(p_delay);
        SoundKit.instance.playOneShot(jackpoteff,0.5f);
    }

    /// <summary>
    /// Returns the world position of the first connect point, in array order, whose name contains
    /// p_pos. It returns Vector3.zero when none matches.
    /// </summary>
    private Vector3 SearchSlotPos(string p_pos)
    {
        Vector3 vec = Vector3.zero;
        int i = 0;
        for(i=0;i<slotLineConnectPoints.Length;i++)
        {
            if(slotLineConnectPoints[i].gameObject.name.IndexOf(p_pos)>-1)
            {
                vec = slotLineConnectPoints[i].gameObject.transform.position;
                break;
            }
        }
        return vec;
    }

    /// <summary>
    /// Each call adds one to the shared jackpot counter, restarts the jackpot icon's pop, and
    /// redraws the bar.
    /// </summary>
    private void UpdateJackProcessBar()
    {
        TigerGameLogic.JackPotCurCount++;
        spriteJackPotIcon.GetComponent<TweenScale>().tweenFactor = 0.0f;
        spriteJackPotIcon.GetComponent<TweenScale>().PlayForward();
        SetJackBar();
    }

    /// <summary>
    /// The bar fills to the counter divided by the configured maximum plus 2, clamped to 0 to 1,
    /// and scales only on x. With a maximum of 18, a count of 10 gives 0.5. The bonus button
    /// appears once the count reaches 20.
    /// </summary>
    private void SetJackBar()
    {
        float tempval = (float)TigerGameLogic.JackPotCurCount / (int.Parse(SeverConfig.JackBonusMaxCount) + 2);
        if (tempval > 1.0f)
        {
            tempval = 1.0f;
        }
        if (tempval < 0.0f)
        {
            tempval = 0.0f;
        }
        jackBar.transform.localScale = new Vector3(tempval, 1.0f, 1.0f);
        if (TigerGameLogic.JackPotCurCount >= int.Parse(SeverConfig.JackBonusMaxCount) + 2)
        {
            SetBtnJackPot(true);
        }else{
            SetBtnJackPot(false);
        }
    }

    /// <summary>
    /// Each time the button is shown, its fade tween restarts from the beginning.
    /// </summary>
    private void SetBtnJackPot(bool p)
    {
        btnJackBonus.SetActive(p);
        if (p)
        {
            btnJackBonus.GetComponent<TweenAlpha>().tweenFactor = 0.0f;
            btnJackBonus.GetComponent<TweenAlpha>().PlayForward();
        }
    }

    /// <summary>
    /// Ignored during auto-spin. It clears the spin effects, zeroes the last jackpot win and
    /// requests a draw. The result and the counter reset arrive later in handlerPacket.
    /// </summary>
    private void OnClickJackBonus(GameObject go)
    {
        if (IsAutoing)
        {
            return;
        }
        SoundKit.instance.PlayButtonClick();
        IsAutoing = false;
        SetAutoState();
        SetGoldBIEffActive(false);
        HideAllFrameEff();
        ClearLine();

        TigerGameLogic.winJackPotGolds = 0;
        Packet pkt = new Packet();
        pkt.packageID = opcodes.Opcodes.CG_JackPotLuckyDraw_CSQ;
        gateproto.CG_JackPotLuckyDraw content = new gateproto.CG_JackPotLuckyDraw();
        pkt.content = content;
        net_manager.getInstance().SendPacket(pkt);
    }

    /// <summary>
    /// Runs on the jackpot sync event. The pool amount shown comes from TigerGameLogic, which holds
    /// the synced value.
    /// </summary>
    private void OnJackPotGolds(object p_param)
    {
        SetJackPotGoldsTxt();
    }

    private void SetJackPotGoldsTxt()
    {
        txtJackPot.text = TigerGameLogic.JackPotGolds.ToString();
    }
	
	/// <summary>
	/// Sorts common responses by the packetType of the request they answer. A jackpot draw adds
	/// param1 gold, resets the counter and bar to zero, and opens the bonus panel. A notify adds
	/// param1 gold and sets the VIP level from param2. A player-data query sets gold from param2
	/// and diamonds from param1. A leave-room response restarts the lobby music and returns to the
	/// main panel. Both common packet ids are reported as handled even when no branch matches, and
	/// any other id is reported as unhandled.
	/// </summary>
	private PACKET_HANDLE_STAT handlerPacket(Packet p_pkt)
	{
		if(p_pkt.packageID == opcodes.Opcodes.CG_CommonResponse_CSRT)
        {
            gateproto.CG_CommonResponse response = p_pkt.content as gateproto.CG_CommonResponse;
            if (response != null)
            {
                if (response.packetType == (int)opcodes.Opcodes.CG_JackPotLuckyDraw_CSQ)
                {
                    TigerGameLogic.winJackPotGolds = response.param1;
                    RoleData.GetInstance().AddGolds((UInt32)TigerGameLogic.winJackPotGolds);
                    TigerGameLogic.JackPotCurCount = 0;
                    SetJackBar();
                    MonoSingleton<UIManager>.instance.PushPane(typeof(JackPotBonusPanel), false);
                    ShowData();
                }
                if (response.packetType == (int)opcodes.Opcodes.CG_CommonNotify_CSNTF)
                {
                    RoleData.GetInstance().AddGolds((UInt32)response.param1);
                    RoleData.GetInstance().extraData.vipLv =Convert.ToInt32(response.param2);
                    ShowData();
                }
                if(response.packetType==(int)opcodes.Opcodes.CG_QueryPlayerData_CSQ)
                {
                    RoleData.GetInstance().Golds = Convert.ToUInt32(response.param2);
                    RoleData.GetInstance().Diamond = Convert.ToUInt32(response.param1);
                    ShowData();
                }
                if (response.packetType == (int)opcodes.Opcodes.CG_LeaveRoom_CSQ)
                {
                    TigerGameLogic.IsAtRoom = false;
                    SoundKit.instance.playBackgroundMusic(Resources.Load("sound/bgm") as AudioClip, 0.7f, true);
                    MonoSingleton<UIManager>.instance.PopToPane(typeof(MainUIPanel), true);
                }
            }
            return PACKET_HANDLE_STAT.PACKET_HANDLED;
        }
        else if (p_pkt.packageID == opcodes.Opcodes.CG_CommonErrorResponse_CSRT)
        {
            gateproto.CG_CommonErrorResponse response = p_pkt.content as gateproto.CG_CommonErrorResponse;
            if (response != null)
            {
                // A failed draw shows a localized tip, and the counter stays unchanged.
                if (response.packetType == (int)opcodes.Opcodes.CG_JackPotLuckyDraw_CSQ)
                {
                    TipInfo tipInfo = new TipInfo();
                    tipInfo.errorCode = 0;
                    tipInfo.str = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1007");
                    MonoSingleton<ScrollTipBarMananger>.instance.Enqueue(tipInfo);
                }
                else if (response.packetType == (int)opcodes.Opcodes.CG_LeaveRoom_CSQ)
                {
                    // A failed leave-room request keeps the player in the room. The tip carries
                    // the request type and the server's error code.
                    TipInfo tipInfo = new TipInfo();
                    tipInfo.packType = response.packetType;
                    tipInfo.errorCode = response.errorCode;
                    MonoSingleton<ScrollTipBarMananger>.instance.Enqueue(tipInfo);
                }
            }
            return PACKET_HANDLE_STAT.PACKET_HANDLED;
        }
        else
        {
            return PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;
        }
	}

    /// <summary>
    /// Runs when the double-card record syncs and refreshes the gold and diamond labels from
    /// RoleData.
    /// </summary>
    private void OnSyncCurDoubleCardRec(object p_param)
    {
        ShowData();
    }
}
