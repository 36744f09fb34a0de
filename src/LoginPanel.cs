/*
 * Runs the login screen. On start it downloads a server configuration XML and stores its sections
 * in the static gate address and the SeverConfig fields, then starts a second download that fills
 * SeverConfig.exchangeItemList. Each login button sets Account to the Facebook user id, the device
 * identifier or the typed text. If the panel is not yet connected it opens the gate connection; if
 * it is, it runs LoginCheck at once. Once connectToServerCallback reports the connection is up,
 * Update runs LoginCheck one time, and the HTTP reply becomes extParam2 of the CG_Login packet.
 * The role-data sync event then creates a role or opens the main UI, and handlerPacket turns error
 * responses into dialogs or scrolling tips.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using gateproto;
using opcodes;
using LitJson;
using System.Xml;

public class LoginPanel : UIBase
{
    public GameObject btnFaceBookLogin;
    public GameObject btnVistorLogin;
    public GameObject btnSet;
    public GameObject btnFaceBookLogOut;
    public UILabel txtAccount;
    public UILabel txtPass;

    public GameObject accountLoginContainer;
    public GameObject btnAccountLogin;

    public UILabel LanguagelabelVistorLogin;
    /// <summary>
    /// Set from the connect call until connectToServerCallback runs. Every login entry point
    /// returns early while it is set, so a second click cannot start a parallel connection.
    /// </summary>
    bool misConnecting;
    /// <summary>
    /// Set only by a successful connect callback and never cleared in this class. After that,
    /// button clicks skip the connection step and go straight to LoginCheck.
    /// </summary>
    bool Connected;

    /// <summary>
    /// Static, so the gate address read from the config survives when the panel is destroyed and
    /// recreated. RequestConfig skips the download once the exchange list is filled, so in that
    /// case these are not read again.
    /// </summary>
    static string serverSIp;
    static string serverPort;

    string deviceUnique;
    string Account;

    /// <summary>
    /// Becomes true the first time Update sees a finished connection and is not reset in this
    /// class. The automatic LoginCheck therefore runs once per panel instance, and later attempts
    /// come only from the buttons.
    /// </summary>
    bool IsConnectAutoLogin;

    void Awake()
    {
        IsConnectAutoLogin = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        btnFaceBookLogOut.SetActive(false);
        accountLoginContainer.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        RequestConfig();
        ShowLanguageTxt();
        Connected = false;
        Debug.Log("SystemInfo.deviceUniqueIdentifier" + SystemInfo.deviceUniqueIdentifier);
        deviceUnique = SystemInfo.deviceUniqueIdentifier;
        SoundKit.instance.loadButtonClickSound();
        UIEventListener.Get(btnFaceBookLogin).onClick = OnClickLogin;
        UIEventListener.Get(btnVistorLogin).onClick = OnVistorLogin;
        UIEventListener.Get(btnFaceBookLogOut).onClick = OnFaceBookLogOut;
        UIEventListener.Get(btnSet).onClick = OnClickSet;


        SoundKit.instance.playBackgroundMusic(Resources.Load("sound/bgm") as AudioClip, 0.7f, true);

        // GetInt returns 0 for a missing key, so the settings pane opens on first launch as well
        // as whenever the stored flag is 0.
        if (PlayerPrefs.GetInt("SetPanelShow") == 0)
        {
            OnClickSet(null);
        }

        // On first run the default head id is only written to PlayerPrefs. RoleData.HeadId is
        // copied from the preference only when a value was already stored.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("HeadId")))
        {
            PlayerPrefs.SetString("HeadId", "1001");
        }
        else
        {
            RoleData.GetInstance().HeadId = PlayerPrefs.GetString("HeadId");
        }
    }

    private void ShowLanguageTxt()
    {
    
        LanguagelabelVistorLogin.text = ConfigDataManager.instance.GetLanguageStrById("ui_1011");
    
    
    }

    /// <summary>
    /// Login with a typed account, read from txtAccount. It uses the same connect-or-check
    /// branching as the visitor and Facebook paths.
    /// </summary>
    void OnClickAccountLogin(GameObject go)
    {

        if (misConnecting)
        {
            return;
        }
        Account = txtAccount.text;
        if (!Connected)
        {
            if (CheckIp())
                ConnectServer();
        }
        else
        {
            LoginCheck();
        }


    }
    void ConnectServer()
    {
        if (misConnecting)
        {
            return;
        }
        // A flag of exactly 0 means the server is closed. The configured description is shown in a
        // dialog and no connection is attempted.
        if (SeverConfig.ServerOpenFlag == "0")
        {
            OkCanelPanel panel = MonoSingleton<UIManager>.instance.PushPane(typeof(OkCanelPanel), false) as OkCanelPanel;
            if (panel != null)
            {
                panel.SetContent(SeverConfig.ServerOpenDes, null, null);
            }
            return;
        }

        Debug.Log("正在连接服务器");
        // Any previous connection is closed before the new attempt. misConnecting is raised before
        // connectTo, so the guard above holds while the callback is pending.
        net_manager.getInstance().close();
        misConnecting = true;
        // serverPort is parsed only at this point, so the config's port attribute must hold a
        // decimal integer.
        net_manager.getInstance().connectTo(serverSIp, int.Parse(serverPort), new FnConnectToServerCallBack(connectToServerCallback));
    }

    public void connectToServerCallback(NET_STATE netStat)
    {
        // Any state other than SERVER_CONNECT_OK only clears misConnecting and leaves Connected
        // false, so the next login click calls ConnectServer again.
        switch (netStat)
        {
            case NET_STATE.SERVER_CONNECT_OK:
                Debug.Log("connect to server suc!");
                Connected = true;
                misConnecting = false;
                break;

            default:
                misConnecting = false;
                Debug.Log("connect to server failed!");
                break;
        }
    }

    void Update()
    {
      
        // Checks every frame for the change to connected. The connect callback only sets flags, so
        // this is where the first LoginCheck after a button-triggered connect actually starts.
        if (Connected && !misConnecting && !IsConnectAutoLogin)
        {
            IsConnectAutoLogin = true;
            LoginCheck();
        }
    }

    void RequestLogin(string param1, string param2)
    {

        string account = Account;
        string pass = Account;

        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(pass))
        {
            return;
        }
    }

    /// <summary>
    /// Sends CG_Login for the current Account, with param2 carrying the body returned by the
    /// login-check POST. An empty Account sends nothing.
    /// </summary>
    void NetLoginRequest(string param2)
    {

        if (string.IsNullOrEmpty(Account))
        {
            return;
        }

        Packet p = new Packet();
        CG_Login p_c = new CG_Login();

        // RoleData.AccountId is updated before the packet goes out.
        RoleData.GetInstance().AccountId = Account;
        p_c.account = Account;
        // The channel id is sent as its integer value in decimal text, so a channel value of 3 is
        // sent as 3.
        p_c.extParam1 = ((int)ClientLuancher.instance.channelId).ToString();
        p_c.extParam2 = param2;
        p.packageID = Opcodes.CG_Login_CSQ;
        p.content = p_c;
        net_manager.getInstance().SendPacket(p);
    }

    /// <summary>
    /// Handles the role-data sync event. An empty RoleId means the account has no role yet, so
    /// CG_CreateRole is sent with the account string as both account id and role name. Otherwise
    /// every pane is popped and MainUIPanel is pushed.
    /// </summary>
    void onUpdateRoleData(System.Object p_param)
    {
        Debug.Log("RoleData.GetInstance ().RoleId" + RoleData.GetInstance().RoleId);
        if (string.IsNullOrEmpty(RoleData.GetInstance().RoleId))
        {
            CG_CreateRole p_c = new CG_CreateRole();
            p_c.accountid = Account;
            p_c.rolename = Account;
            Packet p_packet = new Packet();
            p_packet.packageID = Opcodes.CG_CreateRole_CSQ;
            p_packet.content = p_c;
            net_manager.getInstance().SendPacket(p_packet);
        }
        else
        {
            MonoSingleton<UIManager>.instance.PopAll();
            MonoSingleton<UIManager>.instance.PushPane(typeof(MainUIPanel), false);
        }
    }

    void OnClickLogin(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        // Asks for the publish_actions permission; the outcome arrives later in AuthCallback.
        List<string> permissions = new List<string> { "publish_actions" };
        Facebook.Unity.FB.LogInWithPublishPermissions(permissions, AuthCallback);
    }
    void AuthCallback(Facebook.Unity.ILoginResult result)
    {
        // Success is judged by FB.IsLoggedIn, not by the result argument, and ActivateApp is
        // called on both branches.
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            Facebook.Unity.FB.ActivateApp();
            var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
            // This guard is checked only after the token is read. A Facebook login that finishes
            // while a connection is pending is dropped without changing Account.
            if (misConnecting)
            {
                return;
            }
            // The Facebook user id becomes the game account.
            Account = aToken.UserId;
            if (!Connected)
            {
                if (CheckIp())
                    ConnectServer();
            }
            else
            {
                LoginCheck();
            }
        }
        else
        {
            Facebook.Unity.FB.ActivateApp();
            Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// Posts the account to SeverConfig.LoginCheckUrl, which LoadFinish sets from the LoginCheck
    /// section of the config. The coroutine passes the reply on to NetLoginRequest.
    /// </summary>
    void LoginCheck()
    {
        WWWForm postform = new WWWForm();
        postform.AddField("account", Account);
        StartCoroutine(SendPost(SeverConfig.LoginCheckUrl, postform));
    }

    IEnumerator SendPost(string _url, WWWForm _wForm)
    {
        WWW postD = new WWW(_url, _wForm);
        yield return postD;
        // On a network error only a log line is written and no CG_Login is sent. Update's
        // automatic login has already fired, so another button click is needed to try again.
        if (postD.error != null)
        {
            Debug.Log("error" + postD.error);
        }
        else
        {
            //检查账号回调,成功后发送CG_LOGIN
            Debug.Log("md5 received");
            // The raw response text is passed through unchanged as extParam2.
            NetLoginRequest(postD.text);
        }

    }

    void OnVistorLogin(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        if (misConnecting)
        {
            return;
        }
        // Visitor login uses the device's unique identifier, read in Start, as the account.
        Account = deviceUnique;
        if (!Connected)
        {
            if (CheckIp())
                ConnectServer();
        }
        else
        {
            LoginCheck();
        }
    }

    /// <summary>
    /// Adds the event lisenter.可以自己扩展这个接口
    /// </summary>
    public override void AddEventLisenter()
    {
        common_package_handle.getInstance().addPacketHandle(new FuncHadlePacket(handlerPacket));
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SyncRoleData, onUpdateRoleData);
        EventManager.getInstance().AddEventListener(MsEventCodes.MS_EVENT_SwitchLanguage, onSwitchLanguage);
    }

    /// <summary>
    /// Removes the event lisenter.
    /// </summary>
    public override void RemoveEventLisenter()
    {
        common_package_handle.getInstance().removePacketHandle(new FuncHadlePacket(handlerPacket));
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SyncRoleData, onUpdateRoleData);
        EventManager.getInstance().RemoveEventListener(MsEventCodes.MS_EVENT_SwitchLanguage, onSwitchLanguage);
    }

    /// <summary>
    /// Only CG_CommonErrorResponse is consumed here, and it is reported handled even when its
    /// content does not match. Every other packet id returns ZM_PACKET_UNHANDLED.
    /// </summary>
    PACKET_HANDLE_STAT handlerPacket(Packet p_pkt)
    {
        switch (p_pkt.packageID)
        {

            case Opcodes.CG_CommonErrorResponse_CSRT:

                CG_CommonErrorResponse p_c = p_pkt.content as CG_CommonErrorResponse;

                if (p_c != null && p_c.packetType == (int)Opcodes.CG_CommonErrorResponse_CSRT)
                {
                    TipInfo tipinfoVO = new TipInfo();
                    tipinfoVO.errorCode = 0;
                    tipinfoVO.param1 = p_c.param1;
                    // Error 1011 opens a dialog with text ui_1032, where {0} becomes the service
                    // mail from the config. Any other code is looked up as errcode_ plus the
                    // number, so 1005 gives errcode_1005. Its {0} is replaced by param1 and the
                    // text is shown as a scrolling tip.
                    if (p_c.errorCode == 1011)
                    {
                        OkCanelPanel panel = MonoSingleton<UIManager>.instance.PushPane(typeof(OkCanelPanel), false) as OkCanelPanel;
                        panel.SetContent(ConfigDataManager.instance.GetLanguageStrById("ui_1032").Replace("{0}", SeverConfig.ServiceMail), null, null);
                    }
                    else
                    {
                        tipinfoVO.str = ConfigDataManager.instance.GetLanguageStrById("errcode_" + p_c.errorCode.ToString()).Replace("{0}", p_c.param1);
                        MonoSingleton<ScrollTipBarMananger>.instance.Enqueue(tipinfoVO);
                    }
                }
                return PACKET_HANDLE_STAT.PACKET_HANDLED;
        }
        return PACKET_HANDLE_STAT.ZM_PACKET_UNHANDLED;
    }

    void RequestConfig()
    {
        {
            // A filled exchange list marks the whole config chain as finished, so the download is
            // skipped on later calls.
            if (SeverConfig.exchangeItemList.Count > 0)
                return;
        }
        StartCoroutine(MsUtils.LoadWWWText("http://webserver.example/ConfigRes/ServerConfig.xml", LoadFinish));
    }

    void LoadFinish(System.Object p_result)
    {
        XmlDocument xml = new XmlDocument();
        // A null resolver stops XmlDocument from fetching external entities or DTDs while parsing.
        xml.XmlResolver = null;
        xml.LoadXml(p_result.ToString());
        // The document root must be an element named text. If it is missing, xn is null and the
        // next line throws.
        XmlNode xn = xml.SelectSingleNode("text");
        XmlNodeList nodeList = xn.ChildNodes;

        foreach (XmlNode xmlitem in nodeList)
        {
            // The direct cast means every child of the root must be an element; a comment or text
            // node would throw InvalidCastException.
            XmlElement xe = (XmlElement)xmlitem;
            if (xe.Name == "GateServer")
            {
                XmlNodeList childlist = xe.ChildNodes;
                foreach (XmlNode child2 in childlist)
                {
                    // Each section loops over its children and writes the same fields each time.
                    // When a section has several children, the last child's attributes win.
                    serverSIp = (child2 as XmlElement).GetAttribute("serverIp");
                    serverPort = (child2 as XmlElement).GetAttribute("port");
                    SeverConfig.ServerOpenFlag = (child2 as XmlElement).GetAttribute("ServerOpenFlag");
                    SeverConfig.ServerOpenDes = (child2 as XmlElement).GetAttribute("ServerOpenDes");
                }
            }
            else if (xe.Name == "ExchangeConfig")
            {
                XmlNodeList childlist = xe.ChildNodes;
                foreach (XmlNode child2 in childlist)
                {
                    SeverConfig.UrlExchangeShop = (child2 as XmlElement).GetAttribute("url");
                }
            }
            else if (xe.Name == "SlotOddsConfig")
            {
                XmlNodeList childlist = xe.ChildNodes;
                foreach (XmlNode child2 in childlist)
                {
                    SeverConfig.UrlslotOdds = (child2 as XmlElement).GetAttribute("url");
                }
            }
            else if (xe.Name == "NotesConfig")
            {
                XmlNodeList childlist = xe.ChildNodes;
                foreach (XmlNode child2 in childlist)
                {
                    SeverConfig.UrlNotes = (child2 as XmlElement).GetAttribute("url");
                }
            }

            else if (xe.Name == "ShareGoldsCount")
            {
                XmlNodeList childlist = xe.ChildNodes;
                foreach (XmlNode child2 in childlist)
                {
                    SeverConfig.SharedFreeCountPerDay = (child2 as XmlElement).GetAttribute("count");
                }
            }
            else if (xe.Name == "BuyGolds")
            {
                XmlNodeList childlist = xe.ChildNodes;
                foreach (XmlNode child2 in childlist)
                {
                    SeverConfig.UrlBuyGolds = (child2 as XmlElement).GetAttribute("url");
                }
            }

            else if (xe.Name == "SlotDiamondOddsConfig")
            {
                XmlNodeList childlist = xe.ChildNodes;
                foreach (XmlNode child2 in childlist)
                {
                    SeverConfig.UrlSlotDiamondOddsConfig = (child2 as XmlElement).GetAttribute("url");
                }
            }
            else if (xe.Name == "ConfigGame")
            {
                XmlNodeList childlist = xe.ChildNodes;
                foreach (XmlNode child2 in childlist)
                {
                    SeverConfig.highRoomMaxBetCount = (child2 as XmlElement).GetAttribute("highMaxBet");
                    SeverConfig.normalRoomMaxBetCount = (child2 as XmlElement).GetAttribute("normalMaxBet");
                    SeverConfig.JackBonusMaxCount = (child2 as XmlElement).GetAttribute("jackBonusMaxCount");
                    SeverConfig.FaceBookReview = (child2 as XmlElement).GetAttribute("FaceBookReview");
                    SeverConfig.AppleReview = (child2 as XmlElement).GetAttribute("AppleReview");
                    SeverConfig.FBShareMaxCount = (child2 as XmlElement).GetAttribute("FBShareMaxCount");
                    SeverConfig.FreeGoldsCount = (child2 as XmlElement).GetAttribute("FreeGoldsCount");
                    SeverConfig.normalRoomMinBetCount = (child2 as XmlElement).GetAttribute("normalMinBet");
                    SeverConfig.highRoomMinBetCount = (child2 as XmlElement).GetAttribute("highMinBet");
                    SeverConfig.diamondRatio = (child2 as XmlElement).GetAttribute("diamondRatio");
                }
            }

            else if (xe.Name == "FaceBookShare")
            {
                XmlNodeList childlist = xe.ChildNodes;
                // This section is a list, unlike the others. It is cleared first and then gets one
                // FacebookShareItem per child, so parsing it again does not add duplicate entries.
                SeverConfig.listFacebookShareItem.Clear();
                foreach (XmlNode child2 in childlist)
                {
                    FacebookShareItem item = new FacebookShareItem();
                    item.title = (child2 as XmlElement).GetAttribute("title");
                    item.picUrl = (child2 as XmlElement).GetAttribute("picUrl");
                    item.appLink = (child2 as XmlElement).GetAttribute("AppLink");
                    SeverConfig.listFacebookShareItem.Add(item);
                }
            }
            else if (xe.Name == "ServiceInfo")
            {
                XmlNodeList childlist = xe.ChildNodes;
                foreach (XmlNode child2 in childlist)
                {
                    SeverConfig.ServiceMail = (child2 as XmlElement).GetAttribute("mail");
                    Debug.Log("SeverConfig.ServiceMail" + SeverConfig.ServiceMail);
                }
            }

            else if (xe.Name == "LoginCheck")
            {
                XmlNodeList childlist = xe.ChildNodes;
                foreach (XmlNode child2 in childlist)
                {
                    SeverConfig.LoginCheckUrl = (child2 as XmlElement).GetAttribute("url");
                }
            }

        }

        // Started here because the exchange shop URL is known only after the ExchangeConfig
        // section has been parsed.
        RequestExchangeShop();
    }

    void RequestExchangeShop()
    {
        StartCoroutine(MsUtils.LoadWWWText(SeverConfig.UrlExchangeShop, LoadFinishExchangeShop));
    }

    void LoadFinishExchangeShop(System.Object p_result)
    {
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(p_result.ToString());
        XmlNode xn = xml.SelectSingleNode("text");
        XmlNodeList nodeList = xn.ChildNodes;
        ExchangeItemInfo item = null;
        // The list is cleared before it is refilled. Once it is non-empty, RequestConfig and
        // CheckIp treat the config as loaded.
        SeverConfig.exchangeItemList.Clear();
        foreach (XmlNode xmlitem in nodeList)
        {
            XmlElement xe = (XmlElement)xmlitem;
            item = new ExchangeItemInfo();
            // GetAttribute returns an empty string for a missing attribute, and Convert.ToInt32
            // throws FormatException on it. So id, price, msort, golds and filtercon must each be
            // present as integers.
            item.Id = Convert.ToInt32(xe.GetAttribute("id"));
            Debug.Log("citem.Id" + item.Id);
            item.name = xe.GetAttribute("name");
            item.price = Convert.ToInt32(xe.GetAttribute("price"));
            item.icon = xe.GetAttribute("icon");
            item.msort = Convert.ToInt32(xe.GetAttribute("msort"));
            item.golds = Convert.ToInt32(xe.GetAttribute("golds"));
            item.filtercon = Convert.ToInt32(xe.GetAttribute("filtercon"));
            SeverConfig.exchangeItemList.Add(item);

        }
    }

    bool CheckIp()
    {

        bool bl = true;
        // Returns false, and starts the config download again, only when both the gate IP and the
        // exchange list are empty. No connection is attempted then, and the user must click again
        // once loading finishes.
        if (string.IsNullOrEmpty(serverSIp) && SeverConfig.exchangeItemList.Count <= 0)
        {
            Debug.Log("34343");
            bl = false;
            RequestConfig();
            return bl;
        }
        else
        {
            return bl;
        }

    }

    /// <summary>
    /// Called from Start with a null sender as well as from the settings button.
    /// </summary>
    void OnClickSet(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
        MonoSingleton<UIManager>.instance.PushPane(typeof(SysSetPanel), false);
    }

    void OnFaceBookLogOut(GameObject go)
    {
        SoundKit.instance.PlayButtonClick();
    }

    void onSwitchLanguage(System.Object p_param)
    {
        ShowLanguageTxt();
    }
}
