/*
 * Settings dialog for volume, language and head icon. Start records that the panel was shown,
 * wires the buttons, localizes labels, selects toggles from saved preferences and then polls the
 * scrollbar every second, pushing its value into effect and music volume so slider moves apply
 * live. Confirm saves the chosen language id and head icon to PlayerPrefs, copies the head id into
 * RoleData, dispatches the role-data and language events so listeners refresh, and then closes the
 * pane.
 */
using UnityEngine;

public class SysSetPanel : UIDialog {
    public GameObject btnClose;
    public GameObject btnConfirm;
    public UIScrollBar volumeScrollbar;
    public UIToggle[] languageToggle;
    public UIToggle[] headIconToggle;
    public UILabel LanguageTxtSet;
    public UILabel LanguageTxtConfirm;
	void Start () {
	    // The SetPanelShow flag is set to 1 every time Start runs; this class never reads it.
	    PlayerPrefs.SetInt("SetPanelShow", 1);
	    UIEventListener.Get(btnClose).onClick = OnClickClose;
        UIEventListener.Get(btnConfirm).onClick = OnClickConfirm;
        ShowLanguageTxt();
        SetCurState();
        if (SoundKit.instance != null)
        {
            volumeScrollbar.value = SoundKit.instance.soundEffectVolume;
        }
        // Because of this polling, slider moves take effect within a second even if the panel is
        // then closed without Confirm.
        InvokeRepeating("SetVolume", 1f, 1f);
	}

    void ShowLanguageTxt()
    {
        LanguageTxtSet.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1034");
        LanguageTxtConfirm.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1023");
    }

    void OnClickClose(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PopPane();
    }

    void OnClickConfirm(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        SoundKit.instance.soundEffectVolume = volumeScrollbar.value;
        if (SoundKit.instance != null)
        {
            SoundKit.instance.SetBackGroudMusicVolume(volumeScrollbar.value);
        }
        int index = 0;
        // If no language toggle is on, nothing is saved and LanguageId keeps its previous value.
        string languageId = "UsCheckPoint";
        for (index = 0; index < languageToggle.Length; index++)
        {
            // Toggle object names map to saved ids: UsCheckPoint 1, CnCheckPoint 2,
            // CnTaiwanCheckPoint 3, RusCheckPoint 4, and any other name saves nothing. The loop
            // has no break, so if several toggles are on, the last one wins.
            if (languageToggle[index].value == true)
            {
                languageId = languageToggle[index].gameObject.name;
                if (languageId == "UsCheckPoint")
                {
                    PlayerPrefs.SetInt("LanguageId", 1);
                }
                if (languageId == "CnCheckPoint")
                {
                    PlayerPrefs.SetInt("LanguageId", 2);
                }
                if (languageId == "CnTaiwanCheckPoint")
                {
                    PlayerPrefs.SetInt("LanguageId", 3);
                }
                if (languageId == "RusCheckPoint")
                {
                    PlayerPrefs.SetInt("LanguageId", 4);
                }
            }
        }
        for (index = 0; index < headIconToggle.Length; index++)
        {
            if (headIconToggle[index].value == true)
            {
                // The toggle name is split on underscores and its second part saved, so Head_5
                // stores 5; each head toggle name therefore needs at least one underscore.
                PlayerPrefs.SetString("HeadId", headIconToggle[index].gameObject.name.Split('_')[1]);
                // RoleData reads the value back from PlayerPrefs, so memory and saved state hold
                // the same string.
                RoleData.GetInstance().HeadId = PlayerPrefs.GetString("HeadId");
                // Only the first selected head icon is taken.
                break;
            }
           
        }
        // Events are dispatched after both values are stored, so listeners reading PlayerPrefs or
        // RoleData see the new choice.
        EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SyncRoleData);
        EventManager.getInstance().DispatchEvent(MsEventCodes.MS_EVENT_SwitchLanguage);
        MonoSingleton<UIManager>.instance.PopPane();
    }

    void SetCurState()
    {
        // A stored 0, which GetInt also returns when the key is missing, is treated as id 1 and
        // saved back.
        if (PlayerPrefs.GetInt("LanguageId") == 0)
        {
            PlayerPrefs.SetInt("LanguageId", 1);
        }
        // Ids 1 to 4 map to array slots 0 to 3, so the toggles must be ordered like the ids; a
        // saved 3 selects languageToggle[2].
        languageToggle[PlayerPrefs.GetInt("LanguageId") - 1].Set(true);
        int index = 0; 
        for (index = 0; index < headIconToggle.Length; index++)
        {
            // Selects the toggle named Head_ plus the role's HeadId; if none matches, no head
            // toggle is set here.
            if(headIconToggle[index].gameObject.name == "Head_"+RoleData.GetInstance().HeadId)
            {
                headIconToggle[index].Set(true);
                break;
            }
        }
      
        // Click handlers only play the sound; the selection state is read later, in
        // OnClickConfirm.
        for (index = 0; index < headIconToggle.Length; index++)
        {
            UIEventListener.Get(headIconToggle[index].gameObject).onClick = OnClickHeadIconToggle;
        }
        for (index = 0; index < languageToggle.Length; index++)
        {
            UIEventListener.Get(languageToggle[index].gameObject).onClick = OnClickLanguageToggle;
        }
    }
    void OnClickHeadIconToggle(GameObject go)
    {
        Debug.Log("click1");
        SoundKit.instance.PlayButtonClick();
    }

    void OnClickLanguageToggle(GameObject go)
    {
        Debug.Log("click");
        SoundKit.instance.PlayButtonClick();
    }

    void SetVolume()
    {
        if (SoundKit.instance != null)
        {
            // The same slider value drives effect volume, music volume and the background music
            // player, so one bar controls all three.
            SoundKit.instance.soundEffectVolume = volumeScrollbar.value;
            SoundKit.instance.soundMusicVoluem = volumeScrollbar.value;
            SoundKit.instance.SetBackGroudMusicVolume(volumeScrollbar.value);
        }
    }
}
