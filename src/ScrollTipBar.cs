/*
 * Fills a tip bar label from a TipInfo. A positive errorCode selects the localized errcode_
 * message, with param1 substituted into {0} for the two not-enough-gold codes; a zero or negative
 * code shows the raw str text instead.
 */
using UnityEngine;
using gateproto;

public class ScrollTipBar : UIDialog {
    public GameObject barContainer;
    public UILabel txtContent;

    public void ShowData(TipInfo p_TipInfo) {
        if (p_TipInfo.errorCode > 0) {
            if (p_TipInfo.errorCode == ErrorCode.ER_NotEnoughGold)
            {
                txtContent.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("errcode_" + p_TipInfo.errorCode).Replace("{0}", p_TipInfo.param1);
            }
            else if (p_TipInfo.errorCode == ErrorCode.ER_NotEnoughVipGold)
            {
                txtContent.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("errcode_" + p_TipInfo.errorCode).Replace("{0}", p_TipInfo.param1);
            }
            else 
            {
                // Other codes show the template unchanged, so any {0} in it stays literal.
                txtContent.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("errcode_" + p_TipInfo.errorCode);
            }
        }
        else {
            txtContent.text = p_TipInfo.str;
        }
    }
}
