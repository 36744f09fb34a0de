/*
 * Guide popup shown before the exchange shop: each showing adds one to the "exchangeGuide" count
 * in PlayerPrefs, and Confirm closes it and opens ExChangeShopPanel.
 */
using UnityEngine;

public class ExchangeShopGuidePanel : UIDialog {

   public GameObject btnConfirm;
   public UILabel LanguageTxtWarmTip;
   public UILabel LanguageTxtTip;
   public UILabel LanguageConfirm;

   void Start() {
       ShowLanguageTxt();
       // GetInt returns 0 for a missing key, so the first showing stores 1.
       int count = PlayerPrefs.GetInt("exchangeGuide");
       count++;
       PlayerPrefs.SetInt("exchangeGuide", count);
       UIEventListener.Get(btnConfirm).onClick = OnClickBtnConfirm;
       SoundKit.instance.playOneShot(Resources.Load("sound/exchangeGuide") as AudioClip);
   }

   private void ShowLanguageTxt() {
       LanguageTxtWarmTip.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1037");
       LanguageConfirm.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1023");
       LanguageTxtTip.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1038");
   }

   private void OnClickBtnConfirm(GameObject go) {
       SoundKit.instance.PlayButtonClick();
       MonoSingleton<UIManager>.instance.PopPane(false);
       MonoSingleton<UIManager>.instance.PushPane(typeof(ExChangeShopPanel), false);
   }
}
