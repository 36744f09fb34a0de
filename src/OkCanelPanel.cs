/***
 * OkCanelPanel.cs
 * 消息对话框
 **/
using UnityEngine;

public class OkCanelPanel : UIDialog {

    public GameObject btnCancel;

    public GameObject btnConfirm;

    public UILabel txtContent;

    public UILabel LanguageTxtDialog;
    public UILabel LanguageTxtConfirm;
    public UILabel LanguageTxtCancel;

    private MsFuncObj cancelCallBack;

    private MsFuncObj okCallBack;

    // Use this for initialization
    void Start() {
        UIEventListener.Get(btnCancel).onClick = OnCancel;
        UIEventListener.Get(btnConfirm).onClick = OnConfirm;
        ShowLanguageTxt();
    }

    /// <summary>
    /// Drops the callbacks so the destroyed dialog holds no references to other objects.
    /// </summary>
    void OnDestroy() {
        cancelCallBack = null;
        okCallBack = null;
    }

    private void ShowLanguageTxt() {
        LanguageTxtDialog.text = ConfigDataManager.instance.GetLanguageStrById("ui_1035");
        LanguageTxtConfirm.text = ConfigDataManager.instance.GetLanguageStrById("ui_1023");
        LanguageTxtCancel.text = ConfigDataManager.instance.GetLanguageStrById("ui_1024");
    }
    
    /// <summary>
    /// Call this after pushing the pane. Either callback may be null, in which case that button
    /// only closes the dialog.
    /// </summary>
    public void SetContent(string str, MsFuncObj p_cancelCallBack, MsFuncObj p_okCallBack) {
        txtContent.text = str;
        cancelCallBack = p_cancelCallBack;
        okCallBack = p_okCallBack;
    }

    /// <summary>
    /// The pane is popped before the callback runs, so a callback that pushes a pane (as
    /// MainUIPanel's buy-golds confirm does) pushes it after the pop.
    /// </summary>
    private void OnCancel(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PopPane(false);
        if (cancelCallBack != null) {
            cancelCallBack.Invoke(null);
        }
    }

    /// <summary>
    /// Same order as OnCancel: the pop comes first, then okCallBack is invoked with null.
    /// </summary>
    private void OnConfirm(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PopPane(false);
        if (okCallBack != null) {
            okCallBack.Invoke(null);
        }
    }
}
