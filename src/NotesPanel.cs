/*
 * Shows a notes dialog whose text is downloaded as plain text over HTTP. Start requests the text
 * at once and again after 5 seconds; RequestConfig does nothing once txtContent holds text, so the
 * second request only goes out if the first left the label empty. The downloaded text is split
 * into parts, and each part is shown followed by a blank line.
 */
using UnityEngine;
using System;

public class NotesPanel : UIDialog {

    public GameObject btnClose;

    public UILabel txtBigTitle;

    public UILabel txtContent;

    // Use this for initialization
	void Start () {
        ShowLanguageTxt();
        RequestConfig();
        UIEventListener.Get(btnClose).onClick = OnClickBtnClose;
        Invoke("RequestConfig", 5f);
	}

    private void RequestConfig() {
        if (string.IsNullOrEmpty(txtContent.text) == false) {
            return;
        }
        // The query string carries the channel id as an integer and the saved LanguageId
        // preference, which PlayerPrefs.GetInt returns as 0 when unset.
        string strUrl = SeverConfig.UrlNotes + "?channelId=" + ((int)ClientLuancher.instance.channelId).ToString() + "&lanId=" + PlayerPrefs.GetInt("LanguageId").ToString();
        StartCoroutine(MsUtils.LoadWWWText(strUrl, LoadFinish));  
    }
    
    private void ShowLanguageTxt() {
        txtBigTitle.text = ConfigDataManager.instance.GetLanguageStrById("ui_1019");
    }

    private void OnClickBtnClose(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        UIManager.instance.PopPane(false);
    }
    
    private void LoadFinish(object p_result) {
        Debug.Log(p_result.ToString());
        if (string.IsNullOrEmpty(p_result.ToString()) == false) {
            ShowTxt(p_result.ToString());
        }
    }

    /// <summary>
    /// Expects "title#part|part|…"; the title is split off but not shown. Inside each part "{0}"
    /// becomes a newline, and each part ends with a blank line. For example, "T#a{0}b|c" becomes
    /// "a\nb\n\nc\n\n".
    /// </summary>
    private void ShowTxt(string p_str) {
        string title = p_str.Split('#')[0];
        string content = p_str.Split('#')[1];
        string result = string.Empty;
        string[] contents = content.Split('|');
        for (int j = 0; j < contents.Length; j++) {
            result = result + contents[j].Replace("{0}", "\n") + "\n\n";
        }
        txtContent.text = result;
    }

}
