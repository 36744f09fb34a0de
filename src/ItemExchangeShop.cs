/*
 * Shows one tile in an exchange shop that is paid for with diamonds. ShowData fills the name and
 * price and loads the icon from itemData.icon through a coroutine. A click compares RoleData's
 * Diamond with the price and opens an OkCanelPanel, either with a shortage message or with a
 * confirmation. On confirm, items with golds above zero are exchanged through a network request;
 * any other item opens ExChangeDetailPanel.
 */
using UnityEngine;

public class ItemExchangeShop : MonoBehaviour {
    public UILabel txtName;
    public UITexture icon;
    public UILabel txtPoint;
    public GameObject bg;


    public UILabel LanguageTxtExchange;
    private ExchangeItemInfo itemData;

    // Use this for initialization
    void Start()
    {
        ShowLanguageTxt();
        // OnClick reads itemData, so ShowData must have run before the first click.
        UIEventListener.Get(bg).onClick = OnClick;
    }

    private void ShowLanguageTxt()
    {
        LanguageTxtExchange.text = ConfigDataManager.instance.GetLanguageStrById("ui_1041");
    }

    public void ShowData(ExchangeItemInfo p_itemdata)
    {
        itemData = p_itemdata;
        txtName.text = itemData.name;
        txtPoint.text = itemData.price.ToString();
        Debug.Log("itemData.icon" + itemData.icon);
        StartCoroutine(MsUtils.LoadWWWTexture(itemData.icon, LoadIconFinish));

    }

    private void LoadIconFinish(object p_result)
    {
        // The loader's result is cast straight to Texture, so it must be a Texture or null.
        icon.mainTexture = (Texture)p_result;
    }

    void OnClick(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        // The check is strictly less-than, so a balance equal to the price goes ahead: 50 diamonds
        // can buy a 50-point item.
        if (RoleData.GetInstance().Diamond < itemData.price)
        {
            OkCanelPanel pl = UIManager.instance.PushPane(typeof(OkCanelPanel)) as OkCanelPanel;
            pl.SetContent(ConfigDataManager.instance.GetLanguageStrById("errcode_1002"), null, null);
            return;
        }
        // The chosen item is also kept in the static TigerGameLogic.exChangeItem before the player
        // confirms.
        TigerGameLogic.exChangeItem = itemData;
        OkCanelPanel exPl = UIManager.instance.PushPane(typeof(OkCanelPanel)) as OkCanelPanel;
        string txt = ConfigDataManager.instance.GetLanguageStrById("1001");
        // The confirmation text's {0} placeholder is replaced with the item name.
        txt=txt.Replace("{0}",itemData.name);
        exPl.SetContent(txt, null, OnConfirmExchange);
    }

    private void OnConfirmExchange(object p_obj)
    {
        // When golds is above zero, the request is sent at once with empty email and extra info.
        // Otherwise the detail panel receives the item.
        if (itemData.golds > 0)
        {
            Packet pkt = new Packet();
            gateproto.CG_ExchangeItem req = new gateproto.CG_ExchangeItem();
            req.itemId = itemData.Id;
            req.email = string.Empty;
            req.extraInfo = string.Empty;
            pkt.packageID = opcodes.Opcodes.CG_ExchangeItem_CSQ;
            pkt.content = req;
            net_manager.getInstance().SendPacket(pkt);
        }
        else
        {
            ExChangeDetailPanel p = UIManager.instance.PushPane(typeof(ExChangeDetailPanel)) as ExChangeDetailPanel;
            p.SetData(itemData);
        }
    }
}
