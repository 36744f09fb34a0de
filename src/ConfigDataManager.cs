/*
 * Loads the slot, payline, language and card tables from Resources into public lists, and answers
 * lookups by id with linear List.Find searches. Init triggers the load, and dataLoaded reports
 * true once it has finished. Language lookups pick a text column from the LanguageId player
 * preference, so the language can change without reloading anything.
 */
using System.Collections.Generic;
using ConfigData;
using UnityEngine;
using System.Xml.Serialization;

public class ConfigDataManager : MonoSingleton<ConfigDataManager>
{

	private bool _dataLoaded;

	public List<tigerslotconfig> tigerslotconfigList;
	public List<tigerline> tigerLineList;

	public List<langauge> languageList;
	public List<Cards> cardsList;


	public override void Init()
	{
		LoadResources();
	}
	
	void Start()
	{
		
	}

	
	public void ReadBundle(AssetBundle bundle)
	{

		_dataLoaded  = true;
	}

	public void LoadResources()
	{
		// Each asset is cast with as to its list type. If an asset is missing or has the wrong
		// type, the cast gives null and reading .dataList throws.
		tigerslotconfigList = (Resources.Load("ConfigData/tigerslotconfig_list") as tigerslotconfig_list).dataList;
		tigerLineList  = (Resources.Load("ConfigData/tigerline_list") as tigerline_list).dataList;
		languageList  = (Resources.Load("ConfigData/langauge_list") as langauge_list).dataList;
		cardsList = (Resources.Load("ConfigData/Cards_list") as Cards_list).dataList;
		_dataLoaded  = true;
	}

	public void loadConfigData(MsFunc funcFinishCallBack)
	{
	}

	public bool dataLoaded{
		get{return _dataLoaded;}
	}
	
	
	public ConfigData.monster GetMonsterById(string p_id)
	{

		return null;
	}

	public tigerslotconfig GetTigerslotconfigById(string p_id)
	{
		// Find returns null when no entry has the id, and the callers check for that.
		return tigerslotconfigList.Find(p => p.slot_element_id == p_id);
	}
	public tigerline GetTigerLineconfigById(string p_id)
	{
		return tigerLineList.Find(p => p.lineid == p_id);
	}



	public string GetLanguageStrById(string p_id)
	{
		string str = string.Empty;
		langauge lang = languageList.Find(p => p.id == p_id);
		// An unset LanguageId reads as 0, so 0 and 1 both select lan1. Values outside 0–4 return
		// an empty string. p_id must exist in the table, because lang is used without a null
		// check.
		if(PlayerPrefs.GetInt("LanguageId") ==0 ||PlayerPrefs.GetInt("LanguageId") ==1 )
		{
			str = lang.lan1;
		}
		else if(PlayerPrefs.GetInt("LanguageId") ==2)
		{
			str = lang.lan2;
		}
		else if(PlayerPrefs.GetInt("LanguageId") ==3)
		{
			str = lang.lan3;
		}
		else if(PlayerPrefs.GetInt("LanguageId") ==4)
		{
			str = lang.lan4;
		}
		return str;
	}

	public ConfigData.Cards GetCardconfigById(string p_id)
	{
		
		return cardsList.Find(p => p.id == p_id);
	}

}
