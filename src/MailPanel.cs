/*
 * Shows the player's mailbox. Start sends CG_QueryMail, and the mail-list sync event then builds
 * one ItemMail row per entry in RoleData.mailList and selects and displays the first. Row clicks
 * arrive as the Ms_Event_ClickItem event, which moves the selection and redraws the detail view.
 * Taking an attachment sends CG_TakeMailAttach for the mail on show. When the server answers,
 * handlerPacket marks that mail as taken and shows a reward tip, or shows an error tip.
 */
using UnityEngine;
using gateproto;
using opcodes;

public class MailPanel : UIDialog
{

    public GameObject btnClose;
    public GameObject gridContainer;
    public GameObject attachContainer;
    public GameObject btnTaked;
    public UILabel txtTitle;
    public UILabel txtContent;
    public UILabel txtGolds;
    public UILabel txtDiamond;
    public UILabel BtnAttachLabel;

    /// <summary>
    /// curmailvo is the mail in the detail view; takemailvo is the mail whose attachment request is
    /// pending. They are kept apart because the selection can change before the response arrives.
    /// </summary>
    S_SyncMailInfo curmailvo;
    S_SyncMailInfo takemailvo;

    void Start()
    {
        UIEventListener.Get(btnClose).onClick = OnClickBtnClose;
        UIEventListener.Get(btnTaked).onClick = OnTakeAttach;
        QueryData();
    }

    public override void AddEventLisenter()
    {
        base.AddEventLisenter();
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SyncMailList, OnMailListResult);
        EventManager.getInstance().AddEventListener(MsEventCodes.Ms_Event_ClickItem, OnClickItem);
        common_package_handle.getInstance().addPacketHandle(new FuncHadlePacket(handlerPacket));
    }

    void QueryData()
    {
        Packet p_pkt = new Packet();
        p_pkt.packageID = Opcodes.CG_QueryMail_CSQ;
        CG_QueryMail p_c = new CG_QueryMail();
        p_pkt.content = p_c;
        net_manager.getInstance().SendPacket(p_pkt);
    }

    public override void RemoveEventLisenter()
    {
        base.RemoveEventLisenter();
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SyncMailList, OnMailListResult);
        EventManager.getInstance().RemoveEventListener(MsEventCodes.Ms_Event_ClickItem, OnClickItem);
        common_package_handle.getInstance().removePacketHandle(new FuncHadlePacket(handlerPacket));
    }

    void OnClickBtnClose(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PopPane(false);

    }

    void OnMailListResult(System.Object p_param)
    {
        ShowItem();

    }

    void ShowItem()
    {
        // Adds a row for each mail currently in RoleData, then selects and shows the first. With
        // an empty list no content is displayed.
        for (int i = 0; i < RoleData.GetInstance().mailList.Count; i++)
        {
            GameObject itemMail = GameObject.Instantiate(Resources.Load("Prefabs/ui/ItemMail") as GameObject);
            itemMail.transform.parent = gridContainer.transform;
            itemMail.transform.localScale = Vector3.one;
            itemMail.transform.localPosition = Vector3.zero;
            itemMail.GetComponent<ItemMail>().ShowData(RoleData.GetInstance().mailList[i]);
            if (i == 0)
            {
                itemMail.GetComponent<ItemMail>().SetSelected(true);
                ShowMailContent(RoleData.GetInstance().mailList[i]);
            }

        }

        // UIGrid lays out the new children only when Reposition is called after they have been
        // parented.
        gridContainer.GetComponent<UIGrid>().Reposition();
    }

    void ShowMailContent(S_SyncMailInfo p_mailvo)
    {
        curmailvo = p_mailvo;
        txtTitle.text = p_mailvo.MTile;
        txtContent.text = p_mailvo.MContent;
        txtGolds.text = p_mailvo.Golds.ToString();
        txtDiamond.text = p_mailvo.Diamond.ToString();

        // A value of 1u means the attachment was already taken. The button then shows ui_1005, its
        // pulsing alpha tween stops at full opacity, and both amounts read 0. Otherwise the tween
        // restarts from its beginning.
        if (p_mailvo.IsTakedAttach == 1u)
        {
            BtnAttachLabel.text = ConfigDataManager.instance.GetLanguageStrById("ui_1005");
            btnTaked.GetComponent<TweenAlpha>().enabled = false;
            btnTaked.GetComponent<UISprite>().alpha = 1;
            txtGolds.text = "0";
            txtDiamond.text = "0";
        }
        else
        {
            BtnAttachLabel.text = ConfigDataManager.instance.GetLanguageStrById("ui_1001");
            btnTaked.GetComponent<TweenAlpha>().tweenFactor = 0;
            btnTaked.GetComponent<TweenAlpha>().PlayForward();
        }
    }

    void OnClickItem(System.Object p_param)
    {
        S_SyncMailInfo p_msgvo = p_param as S_SyncMailInfo;
        // The new-mail-flag event is dispatched on every click, before the parameter is checked.
        EventManager.getInstance().DispatchEvent(MsEventCodes.Ms_UpdaeMailNewFlag, null);
        if (p_msgvo != null)
        {
            SetAllSelectedFalse();
            SetItemSelected(p_msgvo);
            ShowMailContent(p_msgvo);
        }
    }

    void SetItemSelected(S_SyncMailInfo mailInfo)
    {
        for (int i = 0; i < gridContainer.transform.childCount; i++)
        {

            // Rows are matched by comparing their mailVo with the clicked mail using ==.
            if (gridContainer.transform.GetChild(i).gameObject.GetComponent<ItemMail>().mailVo == mailInfo)
                gridContainer.transform.GetChild(i).gameObject.GetComponent<ItemMail>().SetSelected(true);
        }
    }

    void SetAllSelectedFalse()
    {
        for (int i = 0; i < gridContainer.transform.childCount; i++)
        {
            gridContainer.transform.GetChild(i).gameObject.GetComponent<ItemMail>().SetSelected(false);
        }
    }

    void SetattachContainerActive(bool p)
    {

        attachContainer.SetActive(p);
    }

    void OnTakeAttach(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        if (curmailvo == null) return;

        // Nothing is sent when no mail is shown or its attachment is already marked taken.
        if (curmailvo.IsTakedAttach == 1u) return;

        Packet p_pkt = new Packet();
        p_pkt.packageID = Opcodes.CG_TakeMailAttach_CSQ;
        CG_TakeMailAttach p_c = new CG_TakeMailAttach();
        // Records which mail the request is for, so the response updates that mail even if another
        // one is selected meanwhile.
        takemailvo = curmailvo;
        p_c.mailId = curmailvo.mailId.ToString();
        p_pkt.content = p_c;
        net_manager.getInstance().SendPacket(p_pkt);
    }

    PACKET_HANDLE_STAT handlerPacket(Packet p_pkt)
    {
        switch (p_pkt.packageID)
        {
            // Both response types are reported handled whatever their packetType, but only
            // responses for CG_TakeMailAttach_CSQ update the panel.
            case Opcodes.CG_CommonResponse_CSRT:
                {
                    CG_CommonResponse p_c = p_pkt.content as CG_CommonResponse;

                    if (p_c != null)
                    {
                        if (p_c.packetType == (int)Opcodes.CG_TakeMailAttach_CSQ)
                        {
                            // The pending mail is marked taken, then the mail now shown is
                            // redrawn, which refreshes the button when it is the same mail.
                            takemailvo.IsTakedAttach = 1u;
                            ShowMailContent(curmailvo);
                            TipInfo tipinfoVO = new TipInfo();
                            tipinfoVO.packType = p_c.packetType;
                            tipinfoVO.errorCode = 0;
                            SoundKit.instance.playOneShot(Resources.Load("sound/mainuifreegoldsTake") as AudioClip, 1f);
                            // A positive param1 fills {0} in ui_1002, so 500 gives that text with
                            // 500 in it. Zero or less shows ui_1005 instead.
                            if (p_c.param1 > 0)
                            {
                                tipinfoVO.str = ConfigDataManager.instance.GetLanguageStrById("ui_1002").Replace("{0}", p_c.param1.ToString());
                            }
                            else
                            {
                                tipinfoVO.str = ConfigDataManager.instance.GetLanguageStrById("ui_1005");
                            }
                            MonoSingleton<ScrollTipBarMananger>.instance.Enqueue(tipinfoVO);
                        }

                    }
                    return PACKET_HANDLE_STAT.PACKET_HANDLED;
                }

            case Opcodes.CG_CommonErrorResponse_CSRT:
                {
                    CG_CommonErrorResponse p_c = p_pkt.content as CG_CommonErrorResponse;

                    if (p_c != null)
                    {
                        if (p_c.packetType == (int)Opcodes.CG_TakeMailAttach_CSQ)
                        {
                            TipInfo tipinfoVO = new TipInfo();
                            tipinfoVO.packType = p_c.packetType;
                            // The raw error code is passed on in the tip, and no string is set
                            // here.
                            tipinfoVO.errorCode = p_c.errorCode;
                            MonoSingleton<ScrollTipBarMananger>.instance.Enqueue(tipinfoVO);
                        }
                    }
                    return PACKET_HANDLE_STAT.PACKET_HANDLED;
                }
        }
        return PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;
    }
}
