/*
 * Singleton registry mapping pane type names to the resource paths of their prefabs, filled by
 * Init during construction. The UI manager looks entries up by type name when a pane is neither on
 * screen nor cached, then loads the prefab from that path.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIGameObjectsBase : Singleton<UIGameObjectsBase>
{
    /// <summary>
    /// Lookups take the first entry with a matching name, so a repeated type name shadows any later
    /// entry.
    /// </summary>
    [SerializeField]
    public List<Entry> gos = new List<Entry>();
    [System.Serializable]
    public class Entry
    {
        /// <summary>
        /// Only the type's short Name is stored, and lookups compare against that same short name.
        /// </summary>
        public string typeName;
        public string path;

        public override string ToString()
        {
            return typeName + " " + path;
        }
    }

    public UIGameObjectsBase() : base()
    {
        // Registration runs during construction, so the list is filled as soon as the singleton is
        // created.
        Init();
    }

    protected void AddEntry(System.Type type, string path)
    {
        Entry e = new Entry() { typeName = type.Name, path = path };
        gos.Add(e);
    }

    public override void Init()
    {
		// Paths are relative to a Resources folder and omit the file extension, as Resources.Load
		// expects.
		AddEntry(typeof(LoginPanel),"Prefabs/ui/LoginPanel");
		AddEntry(typeof(MainUIPanel),"Prefabs/ui/MainUIPanel");
		AddEntry(typeof(MailPanel),"Prefabs/ui/MailPanel");
		AddEntry(typeof(ExChangeShopPanel),"Prefabs/ui/ExChangeShopPanel");
		
		AddEntry(typeof(OkCanelPanel),"Prefabs/ui/OkCanelPanel");
		AddEntry(typeof(ExChangeDetailPanel),"Prefabs/ui/ExChangeDetailPanel");
		AddEntry(typeof(FeedBackPanel),"Prefabs/ui/FeedBackPanel");
		AddEntry(typeof(SysSetPanel),"Prefabs/ui/SysSetPanel");
		AddEntry(typeof(NotesPanel),"Prefabs/ui/NotesPanel");
		AddEntry(typeof(BuyGoldsPanel),"Prefabs/ui/BuyGoldsPanel");
		AddEntry(typeof(JackPotBonusPanel),"Prefabs/ui/JackPotBonusPanel");
		AddEntry(typeof(SetNickNamePanel),"Prefabs/ui/SetNickNamePanel");
		AddEntry(typeof(ExchangeShopGuidePanel),"Prefabs/ui/ExchangeShopGuidePanel");
		AddEntry(typeof(FaceBookSharePanel),"Prefabs/ui/FaceBookSharePanel");
		AddEntry(typeof(ScrollTipBar),"Prefabs/ui/ScrollTipBar");

		AddEntry(typeof(LoadingWaitPanel), "Prefabs/ui/LoadingWaitPanel");
		// The entry is keyed by the component type, while the path may name a prefab with a
		// different name.
		AddEntry(typeof(GoldsFlyMainUI), "Prefabs/Effect/GoldsFlyContainer");
		AddEntry(typeof(ScrollBroadCast), "Prefabs/ui/ScrollBroadCast");

		AddEntry (typeof(TigerLobbyPanel), "Prefabs/tiger/TigerLobbyPanel");
		AddEntry (typeof(TigerGamePanel),"Prefabs/tiger/TigerGamePanel");
		AddEntry (typeof(TigerLobbySelectRoomPanel),"Prefabs/tiger/TigerLobbySelectRoomPanel");
		AddEntry (typeof(TigerDoubleBetPanel),"Prefabs/tiger/TigerDoubleBetPanel");
		AddEntry (typeof(TigerHelpPanel), "Prefabs/tiger/TigerHelpPanel");
		AddEntry(typeof(ScatterShowPanel), "Prefabs/tiger/ScatterShowPanel");
		AddEntry(typeof(BigWinShowPanel), "Prefabs/tiger/BigWinShowPanel");
		AddEntry(typeof(GoldsFly), "Prefabs/tiger/TigerGameDiamondFlyContainer");

		AddEntry(typeof(BenchGameLobbyPanel), "Prefabs/BenchTurn/BenchGameLobbyPanel");
		AddEntry(typeof(BenchGameMainPanel), "Prefabs/BenchTurn/BenchGameMainPanel");
	}
}
