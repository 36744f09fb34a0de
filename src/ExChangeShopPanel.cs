/*
 * Exchange shop dialog: it downloads an XML list of exchange items into itemList, then shows as
 * grid entries only those whose areaId matches the selected area, "1" by default or "2" via the
 * area buttons. Switching areas rebuilds the grid from the stored list without a new download. The
 * list is requested at start and retried after five seconds if it is still empty. While
 * registered, its packet handler turns server replies to exchange requests into a result dialog or
 * an error tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class ExChangeShopPanel : UIDialog {
    public GameObject btnClose;
    public GameObject itemContainer;

    public GameObject btnArea1;
    public GameObject btnArea2;
    public UILabel LanguageTxtExchangeShop;

    private List<ExchangeItemInfo> itemList = new List<ExchangeItemInfo>();
    /// <summary>
    /// Compared as a string with each item's areaId attribute, so "01" in the XML would not match
    /// "1".
    /// </summary>
    private string curAreaId = "1";

    void Start() {
        ShowLanguageTxt();
        UIEventListener.Get(btnClose).onClick = OnClickClose;
        UIEventListener.Get(btnArea1).onClick = OnClickArea1;
        UIEventListener.Get(btnArea2).onClick = OnClickArea2;
        RequestConfig();
        // Downloads again only if the list is still empty by then, because RequestConfig returns
        // early otherwise.
        Invoke("RequestConfig", 5f);
    }

    private void ShowLanguageTxt() {
        LanguageTxtExchangeShop.text = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1018");
    }

    public override void AddEventLisenter() {
        base.AddEventLisenter();
        common_package_handle.getInstance().addPacketHandle(handlerPacket);
    }

    public override void RemoveEventLisenter() {
        base.RemoveEventLisenter();
        common_package_handle.getInstance().removePacketHandle(handlerPacket);
    }

    private void RequestConfig() {
        if(itemList.Count > 0) {
            return;
        }
        StartCoroutine(MsUtils.LoadWWWText(SeverConfig.UrlExchangeShop, LoadFinish));
    }

    private void LoadFinish(object p_result) {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(p_result.ToString());
        XmlNode selNode = xmlDoc.SelectSingleNode("text");
        XmlNodeList list = selNode.ChildNodes;
        ExchangeItemInfo vo = null;
        itemList.Clear();
        foreach (XmlNode node in list) {
            XmlElement el = (XmlElement)node;
            vo = new ExchangeItemInfo();
             // Every numeric attribute must be present and an integer; an empty or other value
             // makes Convert.ToInt32 throw and stops the load before ShowItem.
             vo.Id = System.Convert.ToInt32(el.GetAttribute("id"));
             vo.name = el.GetAttribute("name");
             vo.price = System.Convert.ToInt32(el.GetAttribute("price"));
             vo.icon = el.GetAttribute("icon");
             vo.msort = System.Convert.ToInt32(el.GetAttribute("msort"));
             vo.golds = System.Convert.ToInt32(el.GetAttribute("golds"));
             vo.filtercon = System.Convert.ToInt32(el.GetAttribute("filtercon"));           
             // areaId stays text and decides which area tab lists the item.
             vo.area = el.GetAttribute("areaId");
             itemList.Add(vo);
        }
        ShowItem();
    }

    private void OnClickArea1(GameObject go) {
        curAreaId = "1";
        SoundKit.instance.PlayButtonClick();
        ShowItem();
    }

    private void OnClickArea2(GameObject go) {
        curAreaId = "2";
        SoundKit.instance.PlayButtonClick();
        ShowItem();
    }

    private void ShowItem() {
        // Old entries are destroyed first, so switching areas never stacks two lists.
        ClearItem();
        for(int i = 0; i < itemList.Count;i++) {
            if(itemList[i].area == curAreaId) {
                GameObject go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/ui/ItemExchangeShop") as GameObject);
                go.transform.parent = itemContainer.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.GetComponent<ItemExchangeShop>().ShowData(itemList[i]);
            }
        }
        // Each entry was placed at the origin; the grid repositions them.
        itemContainer.GetComponent<UIGrid>().repositionNow = true;
        itemContainer.GetComponent<UIGrid>().Reposition();
    }

    private void ClearItem() {
        // Iterates backwards so indices stay valid while children are destroyed. They go at once,
        // so neither this reposition nor ShowItem's sees them.
        for (int i = itemContainer.transform.childCount - 1; i >= 0; i-- ) {
            UnityEngine.Object.DestroyImmediate(itemContainer.transform.GetChild(i).gameObject);
        }
        itemContainer.GetComponent<UIGrid>().repositionNow = true;
        itemContainer.GetComponent<UIGrid>().Reposition();
    }

    private void OnClickClose(GameObject go) {
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PopPane(false);
    }

    private PACKET_HANDLE_STAT handlerPacket(Packet p_pkt) {
        // Any CG_CommonResponse is reported as handled, whatever its packet type or content.
        if (p_pkt.packageID == opcodes.Opcodes.CG_CommonResponse_CSRT) {
            gateproto.CG_CommonResponse rsp = p_pkt.content as gateproto.CG_CommonResponse;
            if(rsp != null) {
                if(rsp.packetType == (int)EPacketType.PacketType_Exchange) {
                    // The dialog text comes from TigerGameLogic.exChangeItem, not from the packet:
                    // ui_1002 with the item's golds filled in when golds is above zero, otherwise
                    // ui_1003.
                    OkCanelPanel dtlg = MonoSingleton<UIManager>.instance.PushPane(typeof(OkCanelPanel), false) as OkCanelPanel;
                    if (TigerGameLogic.exChangeItem.golds > 0) {
                        dtlg.SetContent(MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1002").Replace("{0}", TigerGameLogic.exChangeItem.golds.ToString()), null, null);
                    } else {
                        dtlg.SetContent(MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_1003"), null, null);
                    }
                   
                }
            }
            
            return PACKET_HANDLE_STAT.PACKET_HANDLED;
        }
        if (p_pkt.packageID == opcodes.Opcodes.CG_CommonErrorResponse_CSRT) {
            gateproto.CG_CommonErrorResponse rsp = p_pkt.content as gateproto.CG_CommonErrorResponse;
            if(rsp != null) {
                // Exchange errors go to the scrolling tip bar with the server's error code; error
                // packets of other types are still reported as handled.
                if(rsp.packetType == (int)EPacketType.PacketType_Exchange) {
                   TipInfo tipInfo = new TipInfo();
                    tipInfo.packType = rsp.packetType;
                    tipInfo.errorCode = rsp.errorCode;
                    MonoSingleton<ScrollTipBarMananger>.instance.Enqueue(tipInfo);
                }
            }
           
            return PACKET_HANDLE_STAT.PACKET_HANDLED;
        }
        return PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;
    }

}

/// <summary>
/// Data for one exchange item; Id and the numeric fields are parsed from integer XML attributes,
/// while area stays a string.
/// </summary>
public class ExchangeItemInfo {
    //商品id
   public int Id;
    //商品名称
    public string name;
    //兑换所需钻石数量
    public int price;
    //兑换商品icon
    public string icon;
    //排序对应服务器上的分类字段（1:房卡）
    public int msort;
    //房卡数量
    public int golds;
    //兑换按钮过滤金额，玩家金额大于等于此数时显示兑换按钮
    public int filtercon;
    //区域id
    public string area;
   
}
