/*
 * Help dialog with two tabs. The odds tab downloads an XML odds table and builds one row per
 * element. The line tab builds one row per payline from ConfigDataManager. Start sets the labels,
 * starts the download and shows the odds tab. Each tab is built at most once: a non-empty item
 * list guards the odds tab, and the lineHelpShown flag guards the line tab.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class TigerHelpPanel:UIDialog
{
	public GameObject btnClose;

	public GameObject btnBet;
	public GameObject btnLine;
	public GameObject betContainer;
	public GameObject lineContainer;

	public GameObject betGrid;
	public GameObject lineGrid;

	public UILabel LanguageTxtOdds;
	public UILabel LanguageTxtLine;

	/// <summary>
	/// Parsed odds rows. Once this list is non-empty, the odds tab is never requested or parsed
	/// again.
	/// </summary>
	List<SlotOddsInfo> itemList = new List<SlotOddsInfo>();

	bool lineHelpShown;

	void Start()
	{
		ShowLanguageTxt();
		RequestHelpConfig();
		SetGridActive(true,false);

		UIEventListener.Get(btnClose).onClick = OnClickClose ;
		UIEventListener.Get(btnBet).onClick = OnClickBet;
		UIEventListener.Get(btnLine).onClick = OnClickLine;
	}

	void ShowLanguageTxt()
	{
		LanguageTxtOdds.text = ConfigDataManager.instance.GetLanguageStrById("ui_1039");
		LanguageTxtLine.text = ConfigDataManager.instance.GetLanguageStrById("ui_1040");
	}
	void OnClickClose(GameObject go)
	{
		SoundKit.instance.PlayButtonClick();
		UIManager.instance.PopPane(false);
	}



	void RequestHelpConfig()
	{

		// Skips the request once rows exist, so reopening the odds tab reuses the grid.
		if(itemList.Count>0)
		{
			return ;
		}

		string url = SeverConfig.UrlslotOdds;
		// The high room reads the diamond payout table; every other type reads the normal one.
		if(TigerGameLogic.enterRoomType == (int)EnterRoomType.HIGH)
		{
			url = SeverConfig.UrlSlotDiamondOddsConfig;
		}

		StartCoroutine(MsUtils.LoadWWWText(url,LoadFinish));
	}

	void LoadFinish(object p_result)
	{
		XmlDocument xml = new XmlDocument();
		// With a null resolver, the parser does not fetch external DTDs or entities.
		xml.XmlResolver = null;
		xml.LoadXml(p_result.ToString());

		// Expects a root element named text whose children are the rows. If that root is missing,
		// rootNode is null and ChildNodes throws.
		XmlNode rootNode = xml.SelectSingleNode("text");	
		XmlNodeList nodeList = rootNode.ChildNodes;
		SlotOddsInfo info = null;

		// A bet-tab click before the first download ended starts a second one; only the first
		// answer fills the grid.
		if(itemList.Count>0)
		{
			return ;
		}
		itemList.Clear();
		foreach(XmlNode xn in nodeList)
		{
			XmlElement xe = (XmlElement)xn;
			info = new SlotOddsInfo();
			info.elementId = xe.GetAttribute("element_id");
			// Each connect attribute must hold an integer. A missing attribute comes back as an
			// empty string, and Convert.ToInt32 throws on it.
			info.con2 = System.Convert.ToInt32(xe.GetAttribute("connect2"));
			info.con3 = System.Convert.ToInt32(xe.GetAttribute("connect3"));
			info.con4 = System.Convert.ToInt32(xe.GetAttribute("connect4"));
			info.con5 = System.Convert.ToInt32(xe.GetAttribute("connect5"));

			itemList.Add(info);
		}


		ShowBetHelpItem();
	}

	void ShowBetHelpItem()
	{
		int i =0;
		for(i=0;i<itemList.Count;i++)
		{
			// Elements whose con2 is zero or negative get no row. For example, a con2 of 0 is
			// skipped while its other values are still stored.
			if(itemList[i].con2>0)
			{
				GameObject itemGo = (GameObject)Instantiate(Resources.Load("Prefabs/tiger/ItemBetHelp"));
				itemGo.transform.parent = betGrid.transform;
				itemGo.transform.localScale = Vector3.one;
				itemGo.transform.localPosition = Vector3.zero;
				itemGo.GetComponent<ItemBetHelp>().ShowData(itemList[i]);
			}


		}

		// Reposition lays out the newly parented rows in the grid.
		betGrid.GetComponent<UIGrid>().Reposition();
	}

	void SetGridActive(bool p1,bool p2)
	{
		betContainer.SetActive(p1);
		lineContainer.SetActive(p2);
	}
	void OnClickBet(GameObject go)
	{
		SoundKit.instance.PlayButtonClick();
		SetGridActive(true,false);
		// Retries the download only when no rows have been parsed, for example after an earlier
		// request failed.
		if(itemList.Count<=0)
		{
			RequestHelpConfig();
		}
	}
	void OnClickLine(GameObject go)
	{
		SoundKit.instance.PlayButtonClick();
		SetGridActive(false,true);

		ShowLineHelp();
	}

	void ShowLineHelp()
	{
		if(lineHelpShown)
		{
			return ;
		}
		// The flag is set before the loop, so a second click on the line tab never adds duplicate
		// rows.
		lineHelpShown = true;

		int i =0;
		for(i=0;i<ConfigDataManager.instance.tigerLineList.Count;i++)
		{
			GameObject itemGo = (GameObject)Instantiate(Resources.Load("Prefabs/tiger/ItemLineHelp"));
			itemGo.transform.parent = lineGrid.transform;
			itemGo.transform.localScale = Vector3.one;
			itemGo.transform.localPosition = Vector3.zero;
			itemGo.GetComponent<ItemLineHelp>().ShowData(ConfigDataManager.instance.tigerLineList[i]);

		}

		lineGrid.GetComponent<UIGrid>().Reposition();
	}
}

/// <summary>
/// One odds row. Each conN value is read from the connectN attribute of the row for elementId.
/// </summary>
public class SlotOddsInfo
{
	public string elementId;
	public int con2;
	public int con3;
	public int con4;
	public int con5;

}
