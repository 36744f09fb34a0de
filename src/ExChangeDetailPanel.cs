/*
 * Form for claiming one exchange item: SetData stores the item, and Confirm sends its id with the
 * entered email and extra text to the server as a CG_ExchangeItem packet. The reply is not handled
 * here; ExChangeShopPanel's packet handler reacts to responses of the exchange packet type.
 */
using UnityEngine;

public class ExChangeDetailPanel : UIDialog {

    public GameObject btnClose;
    public UILabel txtEmail;
    public UILabel txtExtraInfo;
    public GameObject btnConfirm;
    public UILabel LanguageTxtOtherInfo;
    public UILabel LanguageTxtCustPs;
    public UILabel LanguageTxtConfirm;

    private ExchangeItemInfo itemData;

    void Start() {
        ShowLanguageTxt();
        UIEventListener.Get(btnClose).onClick = OnClickClose;
        UIEventListener.Get(btnConfirm).onClick = OnClickConfirm;
    }

    private void ShowLanguageTxt() {
        LanguageTxtOtherInfo.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1022");
        LanguageTxtConfirm.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1023");
        LanguageTxtCustPs.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1036");
    }

    /// <summary>
    /// Must be called before Confirm is clicked, since OnClickConfirm reads itemData.Id.
    /// </summary>
    public void SetData(ExchangeItemInfo p_itemData) {
        itemData = p_itemData;
    }

    private void OnClickClose(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PopPane(false);
    }

    private void OnClickConfirm(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        // An empty email keeps the dialog open and sends nothing.
        if (string.IsNullOrEmpty(txtEmail.text)) {
            return;
        }
        // The dialog closes before the packet is sent.
        MonoSingleton<UIManager>.instance.PopPane(false);
        Packet p = new Packet();
        gateproto.CG_ExchangeItem data = new gateproto.CG_ExchangeItem();
        data.itemId = itemData.Id;
        data.email = txtEmail.text;
        data.extraInfo = txtExtraInfo.text;
        p.packageID = opcodes.Opcodes.CG_ExchangeItem_CSQ;
        p.content = data;
        net_manager.getInstance().SendPacket(p);
    }
}
