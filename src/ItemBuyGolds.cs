/*
 * Shows one gold pack in a shop list. SetData fills the amount, price, VIP marker and icon from a
 * BuyItemInfo and hooks up the click. A click starts an SDK payment for that pack.
 */
using System.Collections;
using UnityEngine;

public class ItemBuyGolds : MonoBehaviour {
    public UILabel txtGolds;
    public UILabel txtUsd;
    public GameObject SpriteVip;
    public UISprite IconGolds;

    private BuyItemInfo datavo;

    public void SetData(BuyItemInfo p_data)
    {
        datavo = p_data;
        UIEventListener.Get(this.gameObject).onClick = OnClickItem;
        txtGolds.text = p_data.golds.ToString();
        txtUsd.text = p_data.usd;
        SpriteVip.SetActive(false);
        // Only IsGetVip equal to 1 shows the marker; any other value leaves it hidden.
        if (p_data.IsGetVip == 1)
        {
            SpriteVip.SetActive(true);
        }

        // The sprite is chosen by the last character of the item Id, so an Id ending in 3 gives
        // ui_sprite_shopgolds3. An empty Id makes Substring throw.
        IconGolds.spriteName = "ui_sprite_shopgolds" + p_data.Id.Substring(p_data.Id.Length - 1, 1);
        IconGolds.MakePixelPerfect();
        IconGolds.gameObject.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
    }

    void OnClickItem(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();

        // SetData must run before a click, because datavo is read here. The extension joins the
        // role id, the numeric channel id and two fixed 1 fields with '$'. The price argument is
        // usd parsed as a double and multiplied by 100, so "10" becomes "1000".
        string myExtention = RoleData.GetInstance().RoleId.ToString() + "$" + ((int)MonoSingleton<ClientLuancher>.instance.channelId).ToString() + "$1$1";
        SdkManager.instance.Pay(new string[]{datavo.Id, datavo.Id, (System.Convert.ToDouble(datavo.usd) * 100).ToString(), RoleData.GetInstance().RoleId.ToString(), myExtention});
    }


    /// <summary>
    /// Logs either the error or the response text once the form POST finishes.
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
