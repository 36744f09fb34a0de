/*
 * Gold purchase dialog: it downloads an XML list of packs, builds one bar per pack in a grid,
 * keeps the chosen pack in curSelectItemVo and passes it to the SDK's Pay call when Buy is
 * clicked. Bars report clicks through the Ms_Event_ClickItem event, and OnClickItem turns each
 * click into a single highlighted bar. The list is requested at start and once more after five
 * seconds if nothing has loaded yet. The first bar shown is preselected, so Buy works without a
 * click, and a share button opens the Facebook share panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml;

public class BuyGoldsPanel : UIDialog {

    public GameObject btnClose;
    public GameObject btnShareGet;
    public UILabel LableShare;
    public GameObject itemGrid;
    public GameObject btnBuy;
    public UILabel LanguageTxtNowBuy;

    private BuyItemInfo curSelectItemVo;
    private List<BuyItemInfo> itemList = new List<BuyItemInfo>();
    private List<ItemBuyGoldsBar> itemListBar = new List<ItemBuyGoldsBar>();

    void Start() {
        ShowLanguageTxt();
        RequestConfig();
        UIEventListener.Get(btnClose).onClick = OnClickClose;
        UIEventListener.Get(btnShareGet).onClick = OnClickShareGet;
        UIEventListener.Get(btnBuy).onClick = OnClickBuy;
        SetTxt();
        // RequestConfig skips the request when itemList already holds items, so this downloads
        // again only if the first load has not filled the list within five seconds.
        Invoke("RequestConfig",5);
    }

    private void ShowLanguageTxt() {
        LanguageTxtNowBuy.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1015");
    }

    public override void AddEventLisenter() {
        base.AddEventLisenter();
        EventManager.getInstance().AddEventListener(MsEventCodes.Ms_Event_ClickItem, OnClickItem);
    }

    public override void RemoveEventLisenter() {
        base.RemoveEventLisenter();
        EventManager.getInstance().RemoveEventListener(MsEventCodes.Ms_Event_ClickItem, OnClickItem);
    }

    private void OnClickClose(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PopPane(false);
    }

    private void OnClickBuy(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        if(curSelectItemVo == null) {
            return;
        }
        // Joins the role id, the channel number and two fixed 1 fields with '$'; e.g. role 12345
        // on channel 3 gives "12345$3$1$1".
        string gamExtraInfo = RoleData.GetInstance().RoleId.ToString() + "$" + ((int)MonoSingleton<ClientLuancher>.instance.channelId).ToString() + "$1" + "$1"  ;
        // Pay gets the pack id twice, the usd price times 100 as text (usd "5" gives "500"), the
        // role id and the extra info string.
        MonoSingleton<SdkManager>.instance.Pay(new string[] { curSelectItemVo.Id, curSelectItemVo.Id, ((System.Convert.ToDouble(curSelectItemVo.usd) * 100.0)).ToString(),
            RoleData.GetInstance().RoleId.ToString(),gamExtraInfo});
    }

    private void OnClickShareGet(GameObject go) {
        MonoSingleton<UIManager>.instance.PushPane(typeof(FaceBookSharePanel), false);
    }

    private void OnClickItem(object p_param) {
        // A payload that is not a BuyItemInfo sets the selection to null and leaves the bars
        // unchanged, so Buy then returns early.
        curSelectItemVo = p_param as BuyItemInfo;
        if(curSelectItemVo != null) {
            SetAllSelectedFalse();
            SetItemSelected(curSelectItemVo);
        }
        
    }

    private void SetAllSelectedFalse() {
        for(int i = 0; i < itemListBar.Count; i++) {
            itemListBar[i].SetState(false);
        }
    }

    private void SetItemSelected(BuyItemInfo vo) {
        for(int i = 0; i < itemListBar.Count; i++) {
            // Stops at the first bar whose datavo equals vo.
            if(itemListBar[i].datavo == vo) {
                itemListBar[i].SetState(true);
                break;
            }
        }
    }

    private void RequestConfig() {
        if(itemList.Count > 0) {
            return;
        }
        StartCoroutine(MsUtils.LoadWWWText(SeverConfig.UrlBuyGolds, LoadFinish));
    }

    private void LoadFinish(object p_result) {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external entities or DTDs named in the downloaded text are not
        // fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(p_result.ToString());
        // Expects a root element named text whose children each describe one pack through
        // attributes; a missing numeric attribute gives an empty string, which Convert.ToInt32
        // rejects with a FormatException.
        XmlNode selNode = xmlDoc.SelectSingleNode("text");
        XmlNodeList list = selNode.ChildNodes;
        BuyItemInfo vo = null;
        itemList.Clear();
        foreach (XmlNode node in list) {
            XmlElement el = (XmlElement)node;
            vo = new BuyItemInfo();
            vo.Id = el.GetAttribute("id");
            vo.usd = el.GetAttribute("usd");
            vo.golds = System.Convert.ToInt32(el.GetAttribute("golds"));
            vo.IsDisCount = System.Convert.ToInt32(el.GetAttribute("IsDiscount"));
            vo.discount = System.Convert.ToInt32(el.GetAttribute("DisCount"));
            vo.IsGetVip = System.Convert.ToInt32(el.GetAttribute("IsGetVip"));
            vo.freePer = System.Convert.ToInt32(el.GetAttribute("freeper"));
            vo.initgolds = System.Convert.ToInt32(el.GetAttribute("initgolds"));
            itemList.Add(vo);
        }
        ShowItem();
    }

    private void ShowItem() {
       // Reverses itemList in place, so the last pack in the XML becomes the first bar and the
       // preselected one.
       itemList.Reverse();
        bool flag = false;
        itemListBar.Clear();
        for(int i = 0; i < itemList.Count; i++) {
            flag = false;
          if(i == 0){
            // The first pack is selected here and its bar is created with flag true, so the
            // highlight and curSelectItemVo agree.
            curSelectItemVo = itemList[0];
            flag = true;
          }
          GameObject go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/ui/ItemBuyGoldsBar") as GameObject);
          go.transform.parent = itemGrid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<ItemBuyGoldsBar>().SetData(itemList[i],flag);
            itemListBar.Add(go.GetComponent<ItemBuyGoldsBar>());
        }

        // Lays out the new bars, each of which was placed at the grid origin.
        itemGrid.GetComponent<UIGrid>().Reposition();
    }

    private void SetTxt() {
        // Fills the {0} placeholder of text ui_1006 with the configured daily free share count.
        LableShare.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1006").Replace("{0}", SeverConfig.SharedFreeCountPerDay);
    }
}
