/*
 * Shows one selectable row in a gold-purchase list. SetData fills the base gold, bonus percent,
 * total and price labels and sets the selected look. A click does not pay and does not change the
 * row's own state. It broadcasts the row's BuyItemInfo through EventManager, and SetState stays
 * public for whoever handles that event.
 */
using System.Collections;
using UnityEngine;

public class ItemBuyGoldsBar : MonoBehaviour {
    public GameObject spriteSelecedCheck;
    public UILabel txtInitGolds;
    public UILabel txtFreePercent;
    public UILabel txtTotalGolds;
    public UILabel txtUsd;

    public GameObject SpriteSelectedBar;
    public GameObject SpriteGoldsSelected;
    public GameObject labelVip;
    
    public bool seletedState;
    public BuyItemInfo datavo;

    public void SetData(BuyItemInfo p_data, bool p)
    {
        datavo = p_data;
        this.SetState(p);
        txtInitGolds.text = p_data.initgolds.ToString();
        // usd gets a '$' prefix and freePer a '%' suffix, so usd "5" shows as $5.
        txtUsd.text = "$" + p_data.usd;
        txtFreePercent.text = p_data.freePer.ToString() + "%";
        txtTotalGolds.text = p_data.golds.ToString();
        // Only IsGetVip 0 hides labelVip. This method never activates it, so otherwise its shown
        // state comes from the object as built.
        if (p_data.IsGetVip == 0)
        {
            labelVip.SetActive(false);
        }
        UIEventListener.Get(this.gameObject).onClick = OnClickItem;
    }

    /// <summary>
    /// seletedState and the three highlight objects are switched together here, so they stay in
    /// step.
    /// </summary>
    public void SetState(bool p)
    {
        seletedState = p;
        SpriteSelectedBar.SetActive(p);
        spriteSelecedCheck.SetActive(p);
        SpriteGoldsSelected.SetActive(p);
     }

    void OnClickItem(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        // A click before SetData dispatches nothing.
        if (datavo == null) return;
        EventManager.getInstance().DispatchEvent(MsEventCodes.Ms_Event_ClickItem, datavo);
    }

    /// <summary>
    /// Logs the request error, or the response text if the form POST succeeds.
    /// </summary>
    IEnumerator SendPost(string _url, WWWForm _wForm)
    {
        WWW postD = new WWW(_url, _wForm);
        yield return postD;
        if (postD.error != null)
        {
            Debug.Log("error" + postD.error);
        }
        else
        {
            Debug.Log(postD.text);
        }
    }
}
