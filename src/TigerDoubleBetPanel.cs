using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Double-up of the last gold win in the normal room: the player picks small or big, the server
/// draws a card and doubles the win or loses it. The record row shows the cards drawn before.
/// </summary>
public class TigerDoubleBetPanel : UIDialog {

    public UISprite[] recordCards;
    public UISprite card;
    public UILabel txtWin;
    public GameObject btnSmall;
    public GameObject btnBig;
    public GameObject btnClose;

	void Start () {
        UIEventListener.Get(btnSmall).onClick = OnClickSmall;
        UIEventListener.Get(btnBig).onClick = OnClickBig;
        UIEventListener.Get(btnClose).onClick = OnClickClose;
        txtWin.text = TigerGameLogic.winGoldsCount.ToString();
        ShowRecord();
        QueryCardRec();
	}

    public override void AddEventLisenter()
    {
        base.AddEventLisenter();
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SyncQueryDoubleCardRec, OnSyncQueryDoubleCardRec);
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SyncCurDoubleCardRec, OnSyncCurDoubleCardRec);
    }

    public override void RemoveEventLisenter()
    {
        base.RemoveEventLisenter();
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SyncQueryDoubleCardRec, OnSyncQueryDoubleCardRec);
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SyncCurDoubleCardRec, OnSyncCurDoubleCardRec);
    }

    /// <summary>
    /// Answered by GC_SyncDoubleInfo with otype 1, which common_package_handle keeps in
    /// RoleData.extraData.doubleCardList.
    /// </summary>
    private void QueryCardRec()
    {
        net_manager.getInstance().SendPacket(opcodes.Opcodes.CG_QueryDoubleCardRec_CSQ, new gateproto.CG_QueryDoubleCardRec());
    }

    private void OnClickSmall(GameObject go)
    {
        RequestDoubleBet(1);
    }

    private void OnClickBig(GameObject go)
    {
        RequestDoubleBet(2);
    }

    /// <summary>
    /// btype 1 is small, 2 is big. The answer is GC_SyncDoubleInfo with otype 2.
    /// </summary>
    private void RequestDoubleBet(int p_btype)
    {
        SoundKit.instance.PlayButtonClick();
        gateproto.CG_DoubleBet content = new gateproto.CG_DoubleBet();
        content.btype = p_btype;
        net_manager.getInstance().SendPacket(opcodes.Opcodes.CG_DoubleBet_CSQ, content);
    }

    private void OnClickClose(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PopPane(false);
    }

    private void OnSyncQueryDoubleCardRec(object p_param)
    {
        ShowRecord();
    }

    /// <summary>
    /// Shows the card drawn and the win after the double. The win becomes the spin's win, so a
    /// lost double leaves nothing to double again.
    /// </summary>
    private void OnSyncCurDoubleCardRec(object p_param)
    {
        List<gateproto.S_DoubleBetCardRecord> result = RoleData.GetInstance().curDoubleResult;
        if (result.Count > 0)
        {
            card.spriteName = GetCardIcon(result[0].cardId);
        }
        TigerGameLogic.winGoldsCount = RoleData.GetInstance().doubelBetWinCount;
        txtWin.text = TigerGameLogic.winGoldsCount.ToString();
        btnSmall.SetActive(TigerGameLogic.winGoldsCount > 0);
        btnBig.SetActive(TigerGameLogic.winGoldsCount > 0);
        // The record row then takes in the card just drawn.
        QueryCardRec();
    }

    /// <summary>
    /// One sprite a record, in the order the server sends them; sprites beyond the record hide.
    /// </summary>
    private void ShowRecord()
    {
        List<gateproto.S_DoubleBetCardRecord> list = RoleData.GetInstance().extraData.doubleCardList;
        for (int i = 0; i < recordCards.Length; i++)
        {
            recordCards[i].gameObject.SetActive(i < list.Count);
            if (i < list.Count)
            {
                recordCards[i].spriteName = GetCardIcon(list[i].cardId);
            }
        }
    }

    private string GetCardIcon(string p_cardId)
    {
        ConfigData.Cards conf = MonoSingleton<ConfigDataManager>.instance.GetCardconfigById(p_cardId);
        return conf != null ? conf.icon : string.Empty;
    }
}
