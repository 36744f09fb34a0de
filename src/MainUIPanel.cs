/*
 * Runs the main lobby screen: it fills labels from the RoleData singleton, wires each button to
 * either a server request or a pushed pane, and updates itself from server replies and
 * EventManager events. Start localizes the static text, binds the click handlers, renders the
 * cached data and mail badge, then sends an enter-game request; the common-response reply to that
 * request refreshes the data again, queries mail and shows the nickname. The room buttons store
 * the chosen room type in the static TigerGameLogic.enterRoomType before sending, and
 * RequestEnterRoom reads it from there. AddEventLisenter and RemoveEventLisenter register and
 * unregister the same handlers, so they are meant to be used as a pair.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 主界面板
/// </summary>
public class MainUIPanel : UIBase {

    #region UI

    public GameObject btntigerNormalGameEnter;

    public GameObject btntigerHighGameEnter;

    /// <summary>
    /// The free-gold button needs BoxCollider, UIButton, TweenAlpha and UISprite components,
    /// because ShowData, SetFreeGoldEnable and SetFreeGoldDiable fetch each of them with
    /// GetComponent.
    /// </summary>
    public GameObject btnBtnTakeFreeGolds;

    public GameObject btnMail;

    public GameObject btnPointShop;

    public GameObject btnFeedBack;

    public GameObject btnNotes;

    public GameObject btnSet;

    public GameObject btnBuyMoney;

    public GameObject btnModiNick;

    public UILabel txtGolds;

    public UILabel txtPoint;

    /// <summary>
    /// This label's object must carry a TimeCal component, which ShowData uses to run the free-gold
    /// countdown.
    /// </summary>
    public UILabel txtFreegoldsTime;

    public UILabel txtGameId;

    public UILabel txtNickName;

    public UILabel txtFreeGoldsCount;

    /// <summary>
    /// Opens the same ExChangeShopPanel as btnPointShop.
    /// </summary>
    public GameObject btnChange;

    //新邮件标志
    public GameObject SpriteNewMailFlag;

    public UILabel txtNewMailCount;

    public GameObject btnFaceBook;

    /// <summary>
    /// SetVipFlag shows this colored flag or SpriteVipFlagGray, and ShowData always passes opposite
    /// values for the two.
    /// </summary>
    public GameObject SpriteVipFlag;

    public GameObject SpriteVipFlagGray;

    public UILabel txtLvTitle;

    /// <summary>
    /// Needs a UISprite component, whose sprite name is set to "head_" + HeadId.
    /// </summary>
    public GameObject SpriteHeadIcon;

    public UILabel LanguageTxtGoldsRoom;
    public UILabel LanguageTxtDiamondRoom;

    public UILabel LanguageTxtNickname;

    #endregion

    /// <summary>
    /// ShowData runs before RequestEnterGame so cached values appear at once; the EnterGame branch
    /// of handlerPacket refreshes them when the reply arrives.
    /// </summary>
    void Start() {
        ShowLanguageTxt();
        UIEventListener.Get(btntigerNormalGameEnter).onClick = OnClickNormalRoom;
        UIEventListener.Get(btntigerHighGameEnter).onClick = OnClickHighRoom;
        UIEventListener.Get(btnBtnTakeFreeGolds).onClick = OnClickTakeFreeGolds;
        UIEventListener.Get(btnPointShop).onClick = OnClickPointShop;
        UIEventListener.Get(btnMail).onClick = OnClickBtnMail;
        UIEventListener.Get(btnFeedBack).onClick = OnClickFeedBack;
        UIEventListener.Get(btnNotes).onClick = OnClickNotes;
        UIEventListener.Get(btnSet).onClick = OnSysSet;
        UIEventListener.Get(btnBuyMoney).onClick = OnClickBuyMoney;
        UIEventListener.Get(btnModiNick).onClick = OnClickModiNick;
        UIEventListener.Get(btnChange).onClick = OnClickChange;
        UIEventListener.Get(btnFaceBook).onClick = OnClickFaceBook;
        ScrollBroadCastManager.instance.Init();
        ShowData();
        ShowNewMailTip();
        RequestEnterGame();
    }

    /// <summary>
    /// Start runs only once per component, but OnEnable runs on every activation, so this
    /// re-renders the data each time the panel object is shown again. On the first activation it
    /// also runs before Start.
    /// </summary>
    private void OnEnable() {
        ShowData();
    }

    private void ShowLanguageTxt() {
        LanguageTxtGoldsRoom.text = ConfigDataManager.instance.GetLanguageStrById("ui_1013");
        LanguageTxtDiamondRoom.text = ConfigDataManager.instance.GetLanguageStrById("ui_1014");

        // The nickname caption is the localized text followed by "  :".
        LanguageTxtNickname.text = ConfigDataManager.instance.GetLanguageStrById("ui_1012") + "  :";
    }

    /// <summary>
    /// Sends an empty mail query. It is called only from the EnterGame branch of handlerPacket.
    /// </summary>
    private void QueryMailData() {
        Packet pkt = new Packet();
        pkt.packageID = opcodes.Opcodes.CG_QueryMail_CSQ;
        gateproto.CG_QueryMail pkt_content = new gateproto.CG_QueryMail();
        pkt.content = pkt_content;
        net_manager.getInstance().SendPacket(pkt);
    }

    /// <summary>
    /// The badge is shown only when the count is positive. For example, 3 shows the flag with "3";
    /// 0 hides the flag and clears the label.
    /// </summary>
    private void ShowNewMailTip() {
        int newMailCount = RoleData.GetInstance().GetNewMail();
        if (newMailCount > 0) {
            SpriteNewMailFlag.SetActive(true);
            txtNewMailCount.text = newMailCount.ToString();
        } else {
            SpriteNewMailFlag.SetActive(false);
            txtNewMailCount.text = string.Empty;
        }
    }

    //普通房间
    private void OnClickNormalRoom(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        // RequestEnterRoom reads this shared static back as the request's mtype.
        TigerGameLogic.enterRoomType = (int)EnterRoomType.NORMAL;
        RequestEnterRoom();
    }

    //大房间
    private void OnClickHighRoom(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        TigerGameLogic.enterRoomType = (int)EnterRoomType.HIGH;
        RequestEnterRoom();
    }

    /// <summary>
    /// A successful reply comes back as a CommonResponse of type EnterTigeRoom; a refusal comes
    /// back as a CommonErrorResponse of the same type. handlerPacket handles both.
    /// </summary>
    private void RequestEnterRoom() {
        gateproto.CG_TigerMachine pkt_content = new gateproto.CG_TigerMachine();
        pkt_content.mtype = TigerGameLogic.enterRoomType;

        Packet pkt = new Packet();
        pkt.packageID = opcodes.Opcodes.CG_TigerMachine_CSQ;
        pkt.content = pkt_content;
        net_manager.getInstance().SendPacket(pkt);
    }

    private void OnClickTigerGame(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PushPane(typeof(TigerLobbySelectRoomPanel), false);
    }

    /// <summary>
    /// Uses the same handler list as RemoveEventLisenter, including the packet handler given to
    /// common_package_handle.
    /// </summary>
    public override void AddEventLisenter() {
        base.AddEventLisenter();
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SyncRoleData, OnSyncRoleData);
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SyncMailList, OnMailListResult);
        EventManager.getInstance().AddEventListener(MsEventCodes.Ms_UpdaeMailNewFlag, OnMailFlagUpdate);

        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SwitchLanguage, OnSwitchLanguage);
        common_package_handle.getInstance().addPacketHandle(handlerPacket);
    }

    public override void RemoveEventLisenter() {
        base.RemoveEventLisenter();
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SyncRoleData, OnSyncRoleData);
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SyncMailList, OnMailListResult);
        EventManager.getInstance().RemoveEventListener(MsEventCodes.Ms_UpdaeMailNewFlag, OnMailFlagUpdate);

        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SwitchLanguage, OnSwitchLanguage);
        common_package_handle.getInstance().removePacketHandle(handlerPacket);
        Debug.Log("removelisenter");
    }

    private void OnSwitchLanguage(object p_param) {
        ShowLanguageTxt();
        ShowNickName();
    }

    private void OnMailFlagUpdate(object p_param) {
        ShowNewMailTip();
    }

    private void OnClickFruitGame(GameObject go) { 
    }

    private void RequestEnterGame() {
        Packet pkt = new Packet();
        pkt.packageID = opcodes.Opcodes.CG_EnterGame_CSQ;
        gateproto.CG_EnterGame pkt_content = new gateproto.CG_EnterGame();
        pkt.content = pkt_content;
        net_manager.getInstance().SendPacket(pkt);
    }

    /// <summary>
    /// Any CG_CommonResponse packet returns PACKET_HANDLED, whatever its packetType and even when
    /// the content cast fails. Error responses return ZM_PACKET_UNHANDLED, even the ones this
    /// method shows a dialog for.
    /// </summary>
    PACKET_HANDLE_STAT handlerPacket(Packet p_pkt) {
        if (p_pkt.packageID == opcodes.Opcodes.CG_CommonResponse_CSRT) {
            gateproto.CG_CommonResponse pkt_content = p_pkt.content as gateproto.CG_CommonResponse;
            if (pkt_content != null) {
                if (pkt_content.packetType == ResPacketType.EnterGame) {
                    ShowData();
                    QueryMailData();
                    ShowNickName();
                }

                if (pkt_content.packetType == ResPacketType.TakeFreeGolds) {
                    //金币飞翔效果

                    SoundKit.instance.playOneShot(Resources.Load("sound/mainuifreegoldsTake") as AudioClip, 1f);
                    // Both world positions are converted into this panel's local space, so the fly
                    // effect goes from the button to the gold label in one coordinate system.
                    Vector3 from = transform.InverseTransformPoint(btnBtnTakeFreeGolds.transform.position);
                    Vector3 to = transform.InverseTransformPoint(txtGolds.gameObject.transform.position);
                    EffectManager.instance.CreateGoldsFly(from, to);
                    //0.5s后显示一次性的飞行结束文字提示
                    StartCoroutine(ShowFreeGoldsCountTipDelay(pkt_content.param1));
                }

                if (pkt_content.packetType == ResPacketType.EnterTigeRoom) {
                    // param1 carries the remaining free spins. Setting IsAtRoom also pauses
                    // ScrollBroadCast.Show while the room is open.
                    TigerGameLogic.LeftFreeSpinCount = pkt_content.param1;
                    TigerGameLogic.IsAtRoom = true;
                    UIManager.instance.PushPane(typeof(TigerGamePanel), false);
                }

                if (pkt_content.packetType == ResPacketType.ModiNickName) {
                    // param2 carries the new name as the server stored it.
                    RoleData.GetInstance().RoleName = pkt_content.param2;
                    Debug.Log("设置昵称" + RoleData.GetInstance().RoleName);
                    ShowNickName();
                }

                if (pkt_content.packetType == ResPacketType.BuyVip) {
                    // param2 holds the VIP level as text. ShowData then switches the VIP flags
                    // based on whether the level is above 0.
                    RoleData.GetInstance().extraData.vipLv = System.Convert.ToInt32(pkt_content.param2);
                    ShowData();
                }
            }
            return PACKET_HANDLE_STAT.PACKET_HANDLED;
        }

        if (p_pkt.packageID == opcodes.Opcodes.CG_CommonErrorResponse_CSRT) {
            gateproto.CG_CommonErrorResponse pkt_content = p_pkt.content as gateproto.CG_CommonErrorResponse;
            if (pkt_content != null) {
                if (pkt_content.packetType == ResPacketType.EnterTigeRoom) {
                    // For error codes other than the two gold ones, strMsg stays empty, so the
                    // dialog shows only the " ," separator and the ui_1007 text.
                    string strMsg = string.Empty;
                    if (pkt_content.errorCode == ErrorCode.ER_NotEnoughGold) {
                        // The template is looked up as "errcode_" + code, and its "{0}" is
                        // replaced with param1.
                        strMsg = ConfigDataManager.instance.GetLanguageStrById("errcode_" + pkt_content.errorCode.ToString()).Replace("{0}", pkt_content.param1);
                    } else if (pkt_content.errorCode == ErrorCode.ER_NotEnoughVipGold) {
                        strMsg = ConfigDataManager.instance.GetLanguageStrById("errcode_" + pkt_content.errorCode.ToString()).Replace("{0}", pkt_content.param1);
                    }

                    OkCanelPanel panel = UIManager.instance.PushPane(typeof(OkCanelPanel), false) as OkCanelPanel;
                    strMsg += " ," + ConfigDataManager.instance.GetLanguageStrById("ui_1007");
                    // The cancel callback is null, so cancel only closes the dialog; confirm opens
                    // BuyGoldsPanel through OnConfirmBuyGolds.
                    panel.SetContent(strMsg, null, OnConfirmBuyGolds);

                    //跳转到购买金币界面
                }
            }
        }

        return PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;
    }

    private void OnMailListResult(object p_param) {
        ShowNewMailTip();
    }

    private void OnConfirmBuyGolds(object p_param) {
        UIManager.instance.PushPane(typeof(BuyGoldsPanel), false);
    }

    /// <summary>
    /// Waits 0.5 s after the fly effect starts, then queues a scroll tip whose ui_1002 text has
    /// "{0}" replaced by the amount. For example, golds = 500 fills in "500".
    /// </summary>
    private IEnumerator ShowFreeGoldsCountTipDelay(int golds) {
        yield return new WaitForSeconds(0.5f);
        TipInfo tipinfo = new TipInfo();
        tipinfo.packType = 0;
        tipinfo.errorCode = 0;
        tipinfo.param1 = string.Empty;

        tipinfo.str = ConfigDataManager.instance.GetLanguageStrById("ui_1002").Replace("{0}", golds.ToString());
        ScrollTipBarMananger.instance.Enqueue(tipinfo);
    }

    /// <summary>
    /// Reads every value from RoleData and SeverConfig and renders nothing from the network
    /// directly. If takeFreeGoldLeftSecond is positive (e.g. 120), it disables the button, stops
    /// its pulse and starts the TimeCal countdown from 120; FreeGoldTimeFinishCallBack re-enables
    /// the button at the end. Otherwise the button is enabled at once.
    /// </summary>
    private void ShowData() {
        txtGolds.text = RoleData.GetInstance().Golds.ToString();
        txtPoint.text = RoleData.GetInstance().Diamond.ToString();
        txtGameId.text = RoleData.GetInstance().GameId;
        txtFreeGoldsCount.text = SeverConfig.FreeGoldsCount;

        SpriteHeadIcon.GetComponent<UISprite>().spriteName = "head_" + RoleData.GetInstance().HeadId;
        // The title key comes from GetLvTitleByGolds, and the localized title is wrapped in square
        // brackets.
        txtLvTitle.text = "[" + ConfigDataManager.instance.GetLanguageStrById("ui_title_" + RoleData.GetInstance().GetLvTitleByGolds().ToString()) + "]";
        if (RoleData.GetInstance().extraData.vipLv > 0) {
            SetVipFlag(true, false);
        } else {
            SetVipFlag(false, true);
        }
        if (RoleData.GetInstance().extraData.takeFreeGoldLeftSecond > 0) {
            btnBtnTakeFreeGolds.GetComponent<BoxCollider>().enabled = false;
            btnBtnTakeFreeGolds.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);

            SetFreeGoldDiable();
            txtFreegoldsTime.gameObject.GetComponent<TimeCal>().SetStartTime(RoleData.GetInstance().extraData.takeFreeGoldLeftSecond, 1, 0, FreeGoldTimeFinishCallBack);
        } else {
            SetFreeGoldEnable();
        }
    }

    /// <summary>
    /// An empty or null name leaves the label as it was. A name equal to AccountId shows the
    /// ui_1043 placeholder. Longer names are cut to 7 characters plus "..", so "LongPlayerName" (14
    /// characters) becomes "LongPla..".
    /// </summary>
    private void ShowNickName() {
        if (string.IsNullOrEmpty(RoleData.GetInstance().RoleName) == false) {
            if (RoleData.GetInstance().RoleName != RoleData.GetInstance().AccountId) {
                int limitNum = 7;
                string nickNameTemp = RoleData.GetInstance().RoleName;
                if (nickNameTemp.Length > limitNum) {
                    nickNameTemp = nickNameTemp.Substring(0, limitNum) + "..";
                }
                txtNickName.text = nickNameTemp;
            } else {
                txtNickName.text = ConfigDataManager.instance.GetLanguageStrById("ui_1043");
            }
        }
    }

    /// <summary>
    /// Called by TimeCal when the countdown started in ShowData reaches its end.
    /// </summary>
    private void FreeGoldTimeFinishCallBack() {
        SetFreeGoldEnable();
    }

    /// <summary>
    /// Restores the collider and the normal button state, shows the ui_1001 text in the time label,
    /// and restarts the alpha pulse from factor 0.
    /// </summary>
    private void SetFreeGoldEnable() {
        btnBtnTakeFreeGolds.GetComponent<BoxCollider>().enabled = true;
        btnBtnTakeFreeGolds.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);

        txtFreegoldsTime.text = ConfigDataManager.instance.GetLanguageStrById("ui_1001");
        //动画效果示意可领取    
        btnBtnTakeFreeGolds.GetComponent<TweenAlpha>().enabled = true;
        btnBtnTakeFreeGolds.GetComponent<TweenAlpha>().tweenFactor = 0f;
        btnBtnTakeFreeGolds.GetComponent<TweenAlpha>().PlayForward();
    }

    /// <summary>
    /// Stops the pulse and sets alpha to 1, so the button is not left partly faded at whatever
    /// point the tween had reached.
    /// </summary>
    private void SetFreeGoldDiable() {
        btnBtnTakeFreeGolds.GetComponent<TweenAlpha>().enabled = false;
        btnBtnTakeFreeGolds.GetComponent<UISprite>().alpha = 1f;
    }
    /// <summary>
    /// The button stays clickable here. It is disabled only when a later ShowData sees a positive
    /// takeFreeGoldLeftSecond.
    /// </summary>
    private void OnClickTakeFreeGolds(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        //领取
        gateproto.CG_TakeFreeGolds pkt_content = new gateproto.CG_TakeFreeGolds();
        Packet pkt = new Packet();
        pkt.packageID = opcodes.Opcodes.CG_TakeFreeGolds_CSQ;
        pkt.content = pkt_content;
        net_manager.getInstance().SendPacket(pkt);
        SetFreeGoldDiable();
    }

    private void OnSyncRoleData(object p_param) {
        ShowData();
    }

    private void OnClickBtnMail(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PushPane(typeof(MailPanel), false);
    }

    private void OnClickPointShop(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PushPane(typeof(ExChangeShopPanel), false);
    }

    private void OnClickFeedBack(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PushPane(typeof(FeedBackPanel), false);
    }

    private void OnClickNotes(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PushPane(typeof(NotesPanel), false);
    }

    private void OnSysSet(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PushPane(typeof(SysSetPanel), false);
    }

    private void OnClickBuyMoney(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PushPane(typeof(BuyGoldsPanel), false);
    }

    private void OnClickModiNick(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PushPane(typeof(SetNickNamePanel), false);
    }

    private void OnClickChange(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PushPane(typeof(ExChangeShopPanel), false);
    }

    private void OnClickFaceBook(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PushPane(typeof(FaceBookSharePanel), false);
    }

    /// <summary>
    /// p shows the colored VIP flag and p1 shows the gray one.
    /// </summary>
    private void SetVipFlag(bool p, bool p1) {
        SpriteVipFlag.SetActive(p);
        SpriteVipFlagGray.SetActive(p1);
    }
}
