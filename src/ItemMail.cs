/*
 * Shows one row in the mail list. ShowData sets the title, date and a reward flag, and clears the
 * selection. A click marks the mail read in RoleData and broadcasts the mail through EventManager.
 */
using UnityEngine;
using gateproto;

public class ItemMail : MonoBehaviour {
    public UILabel txtTitle;
    public UILabel txtDate;
    public GameObject bg;
    public GameObject goldsFlag;
    public GameObject SpriteSelected;
    public GameObject diamondFlag;

    public S_SyncMailInfo mailVo;

    void Start()
    {
        UIEventListener.Get(bg).onClick = OnClickBg;
    }

    public void ShowData(S_SyncMailInfo p_maildata)
    {
        // Every refresh clears the highlight; SetSelected is public for whoever handles the click
        // event.
        SetSelected(false);
        mailVo = p_maildata;
        txtTitle.text = mailVo.MTile;
        txtDate.text = mailVo.MDate;
        if (p_maildata.Golds > 0)
        {
            goldsFlag.SetActive(true);
        }
        else
        {
            goldsFlag.SetActive(false);
        }
        // At most one flag shows: a diamond reward hides the gold flag even when Golds is also
        // above zero.
        if (p_maildata.Diamond > 0)
        {
            diamondFlag.SetActive(true);
            goldsFlag.SetActive(false);
        }
        else
        {
            diamondFlag.SetActive(false);
        }


    }

    public void SetSelected(bool p)
    {
        SpriteSelected.SetActive(p);
    }

    private void OnClickBg(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        // The read flag is set before the dispatch, so listeners already see the mail as read.
        RoleData.GetInstance().SetMailReadFlag(mailVo.mailId);
        EventManager.getInstance().DispatchEvent(MsEventCodes.Ms_Event_ClickItem, mailVo);
    }
}
