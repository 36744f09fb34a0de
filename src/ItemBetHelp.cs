using UnityEngine;

/// <summary>
/// Odds row of the help panel: a slot element's icon and what 2 to 5 of it on a line pay.
/// </summary>
public class ItemBetHelp : MonoBehaviour {
    public UISprite icon;
    public UILabel txtCon2;
    public UILabel txtCon3;
    public UILabel txtCon4;
    public UILabel txtCon5;

    public void ShowData(SlotOddsInfo p_info)
    {
        ConfigData.tigerslotconfig conf = ConfigDataManager.instance.GetTigerslotconfigById(p_info.elementId);
        // An element missing from the slot config leaves the icon empty.
        icon.spriteName = conf != null ? conf.icon : string.Empty;
        txtCon2.text = "x2  " + p_info.con2;
        txtCon3.text = "x3  " + p_info.con3;
        txtCon4.text = "x4  " + p_info.con4;
        txtCon5.text = "x5  " + p_info.con5;
    }
}
