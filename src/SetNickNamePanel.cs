/*
 * Dialog for changing the nickname. Start localizes its four labels and wires the two buttons.
 * Cancel plays the click sound and closes the pane. Confirm checks the entered text, sends a
 * CG_SetNickName packet carrying it to the server and closes the pane without waiting for a reply.
 */
using gateproto;
using UnityEngine;

public class SetNickNamePanel : UIDialog {
    public GameObject btnCancel;
    public GameObject btnConfirm;
    public UILabel txtNickName;
    public UILabel LanguageTxtSet;
    public UILabel LanguageTxtNickName;
    public UILabel LanguageTxtConfirm;
    public UILabel LanguageTxtCancel;
    void Start () {
        ShowLanguageTxt();
        UIEventListener.Get(btnCancel).onClick = OnClickCancel;
        UIEventListener.Get(btnConfirm).onClick = OnConfirm;
    }

    void OnClickCancel(GameObject go) {
        SoundKit.instance.PlayButtonClick();

        MonoSingleton<UIManager>.instance.PopPane();
    }
    void ShowLanguageTxt()
    {
        LanguageTxtSet.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1034");
        LanguageTxtNickName.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1012");
        LanguageTxtConfirm.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1023");
        LanguageTxtCancel.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1024");
    }

    void OnConfirm(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        // Empty input, or input longer than 20 characters, returns silently and leaves the dialog
        // open; exactly 20 characters is accepted.
        if (string.IsNullOrEmpty(txtNickName.text))
            return;
        if (txtNickName.text.Length > 20)
            return;
        Packet pkt = new Packet();
        pkt.packageID = opcodes.Opcodes.CG_SetNickName_CSQ;
        CG_SetNickName val = new CG_SetNickName();
        val.NickName = txtNickName.text;
        pkt.content = val;
        // The nickname is sent exactly as typed; nothing here trims it or checks its characters.
        net_manager.getInstance().SendPacket(pkt);
        MonoSingleton<UIManager>.instance.PopPane();
    }
}
