// Stands in for the web server of the slot-machine game: the settings XML, the shop lists, the odds
// tables, the notes, the icons and the login check, over plain HTTP/1.1. It also serves as the game's
// http_proxy, so it answers by the path of an absolute or relative request target, whatever the host.
using System.Net;
using System.Net.Sockets;
using System.Text;

class WebServer
{
    const string Base = "http://webserver.example/ConfigRes/";

    // A 1x1 PNG, the icon of every item and share picture.
    static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

    static readonly string[] LanguageNames = { "English", "简体中文", "繁體中文", "Русский" };
    static readonly string[][] Notes = {
        new[] { "Notes", "Welcome to the slot machine!{0}Take free golds every few minutes on the main screen.|Three scatters or more give free spins.|Doubling: after a win in the golds room, pick small or big." },
        new[] { "公告", "欢迎来到老虎机！{0}主界面每隔几分钟可领取免费金币。|三个或以上的分散图标赠送免费旋转。|翻倍：金币房间赢钱后，选择小或大。" },
        new[] { "公告", "歡迎來到老虎機！{0}主介面每隔幾分鐘可領取免費金幣。|三個或以上的分散圖標贈送免費旋轉。|翻倍：金幣房間贏錢後，選擇小或大。" },
        new[] { "Объявления", "Добро пожаловать в игровой автомат!{0}Бесплатное золото можно забирать на главном экране каждые несколько минут.|Три скаттера и больше дают бесплатные вращения.|Удвоение: после выигрыша в золотой комнате выберите меньше или больше." },
    };
    static readonly string[] Channels = { "Editor", "GooglePlay", "AppStore", "amazon" };

    readonly Game game;
    readonly int tcpPort;

    public WebServer(Game game, int tcpPort)
    {
        this.game = game;
        this.tcpPort = tcpPort;
    }

    public async Task Serve(TcpListener listener)
    {
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Handle(client));
        }
    }

    void Handle(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                // Head: bytes up to the blank line.
                var head = new List<byte>();
                while (head.Count < 4 || head[^4] != '\r' || head[^3] != '\n' || head[^2] != '\r' || head[^1] != '\n')
                {
                    int b = stream.ReadByte();
                    if (b < 0) return;
                    head.Add((byte)b);
                }
                string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
                string[] request = lines[0].Split(' ');
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string line in lines.Skip(1))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                // The body length comes only from Content-Length; a request sent with chunked
                // transfer coding, which an HTTP/1.1 server accepts, is read here as having no
                // body.
                byte[] body = new byte[headers.TryGetValue("Content-Length", out string len) ? int.Parse(len) : 0];
                for (int read = 0; read < body.Length;)
                {
                    int n = stream.Read(body, read, body.Length - read);
                    if (n <= 0) return;
                    read += n;
                }

                // Absolute form (proxy) or origin form: only the path and the query count.
                string target = request[1];
                if (target.Contains("://")) target = new Uri(target).PathAndQuery;
                int q = target.IndexOf('?');
                // WebUtility.UrlDecode also turns '+' into a space, unlike standard decoding of a
                // URL path, which leaves '+' as it is, so a path holding '+' is matched with a
                // space in its place.
                string path = WebUtility.UrlDecode(q < 0 ? target : target.Substring(0, q));
                Dictionary<string, string> query = ParseForm(q < 0 ? "" : target.Substring(q + 1));

                (int status, string type, byte[] content) = Route(request[0], path, query, body);
                string reason = status == 200 ? "OK" : "Not Found";
                byte[] answerHead = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: " + type +
                    "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(answerHead);
                stream.Write(content);
                Console.WriteLine("http " + request[0] + " " + path + " -> " + status);
            }
            catch (IOException)
            {
            }
        }
    }

    (int, string, byte[]) Route(string method, string path, Dictionary<string, string> query, byte[] body)
    {
        switch (path)
        {
            case "/ConfigRes/ServerConfig.xml": return Xml(ServerConfig());
            case "/ConfigRes/ExchangeShop.xml": return Xml(ExchangeShop());
            case "/ConfigRes/BuyGolds.xml": return Xml(BuyGolds());
            case "/ConfigRes/SlotOdds.xml": return Xml(Odds(game.Odds));
            case "/ConfigRes/SlotDiamondOdds.xml": return Xml(Odds(game.DiamondOdds));
            case "/ConfigRes/Notes":
                query.TryGetValue("lanId", out string lan);
                query.TryGetValue("channelId", out string channel);
                return Text(NotesText(int.TryParse(channel, out int c) ? c : 0, int.TryParse(lan, out int l) ? l : 0));
            case "/ConfigRes/LoginCheck":
                if (method != "POST") break;
                Dictionary<string, string> form = ParseForm(Encoding.UTF8.GetString(body));
                if (!form.TryGetValue("account", out string account) || account == "") break;
                lock (game) return Text(game.IssueToken(account));
        }
        if (path.StartsWith("/ConfigRes/icons/") && path.EndsWith(".png")) return (200, "image/png", Png);
        return (404, "text/plain", Encoding.UTF8.GetBytes("not found"));
    }

    static (int, string, byte[]) Xml(string xml) => (200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(xml));
    static (int, string, byte[]) Text(string text) => (200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));

    // Every element and attribute LoginPanel.LoadFinish reads; the game goes to 127.0.0.1 and this
    // stand-in's TCP port.
    string ServerConfig()
    {
        var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<text>\n");
        sb.Append("  <GateServer><item serverIp=\"127.0.0.1\" port=\"" + tcpPort + "\" ServerOpenFlag=\"1\" ServerOpenDes=\"\"/></GateServer>\n");
        sb.Append("  <ExchangeConfig><item url=\"" + Base + "ExchangeShop.xml\"/></ExchangeConfig>\n");
        sb.Append("  <SlotOddsConfig><item url=\"" + Base + "SlotOdds.xml\"/></SlotOddsConfig>\n");
        sb.Append("  <SlotDiamondOddsConfig><item url=\"" + Base + "SlotDiamondOdds.xml\"/></SlotDiamondOddsConfig>\n");
        sb.Append("  <NotesConfig><item url=\"" + Base + "Notes\"/></NotesConfig>\n");
        sb.Append("  <BuyGolds><item url=\"" + Base + "BuyGolds.xml\"/></BuyGolds>\n");
        sb.Append("  <ShareGoldsCount><item count=\"" + Game.FBShareMaxCount + "\"/></ShareGoldsCount>\n");
        sb.Append("  <ConfigGame><item normalMinBet=\"" + Game.NormalMinBet + "\" normalMaxBet=\"" + Game.NormalMaxBet +
            "\" highMinBet=\"" + Game.HighMinBet + "\" highMaxBet=\"" + Game.HighMaxBet + "\" jackBonusMaxCount=\"" + Game.JackBonusMaxCount +
            "\" FaceBookReview=\"1\" AppleReview=\"0\" FBShareMaxCount=\"" + Game.FBShareMaxCount + "\" FreeGoldsCount=\"" + Game.FreeGolds +
            "\" diamondRatio=\"" + Game.DiamondRatio + "\"/></ConfigGame>\n");
        sb.Append("  <FaceBookShare>\n");
        for (int i = 1; i <= 3; i++)
            sb.Append("    <item title=\"Slot machine: big win " + i + "\" picUrl=\"" + Base + "icons/share" + i + ".png\" AppLink=\"http://webserver.example/app?share=" + i + "\"/>\n");
        sb.Append("  </FaceBookShare>\n");
        sb.Append("  <ServiceInfo><item mail=\"service@webserver.example\"/></ServiceInfo>\n");
        sb.Append("  <LoginCheck><item url=\"" + Base + "LoginCheck\"/></LoginCheck>\n");
        return sb.Append("</text>\n").ToString();
    }

    static string ExchangeShop()
    {
        var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<text>\n");
        foreach (ExchangeItem item in Game.ExchangeItems)
            sb.Append("  <item id=\"" + item.Id + "\" name=\"" + item.Name + "\" price=\"" + item.Price + "\" icon=\"" + Base + "icons/exchange_" + item.Id +
                ".png\" msort=\"" + (item.Golds > 0 ? 1 : 2) + "\" golds=\"" + item.Golds + "\" filtercon=\"0\" areaId=\"" + item.Area + "\"/>\n");
        return sb.Append("</text>\n").ToString();
    }

    // The store's packs: golds = initgolds plus freeper percent.
    static string BuyGolds()
    {
        var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<text>\n");
        (string usd, int init, int per, int vip)[] packs = { ("0.99", 1000, 10, 0), ("4.99", 5000, 20, 0), ("9.99", 10000, 30, 1), ("19.99", 20000, 40, 1) };
        for (int i = 0; i < packs.Length; i++)
            sb.Append("  <item id=\"golds_" + (i + 1) + "\" usd=\"" + packs[i].usd + "\" golds=\"" + packs[i].init * (100 + packs[i].per) / 100 +
                "\" IsDiscount=\"0\" DisCount=\"0\" IsGetVip=\"" + packs[i].vip + "\" freeper=\"" + packs[i].per + "\" initgolds=\"" + packs[i].init + "\"/>\n");
        return sb.Append("</text>\n").ToString();
    }

    static string Odds(Dictionary<string, int[]> table)
    {
        var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<text>\n");
        foreach (KeyValuePair<string, int[]> row in table)
            sb.Append("  <item element_id=\"" + row.Key + "\" connect2=\"" + row.Value[2] + "\" connect3=\"" + row.Value[3] +
                "\" connect4=\"" + row.Value[4] + "\" connect5=\"" + row.Value[5] + "\"/>\n");
        return sb.Append("</text>\n").ToString();
    }

    // "title#item|item", {0} a line break inside an item, as NotesPanel splits it.
    static string NotesText(int channel, int lanId)
    {
        int l = lanId >= 2 && lanId <= 4 ? lanId - 1 : 0;
        string channelName = channel >= 0 && channel < Channels.Length ? Channels[channel] : channel.ToString();
        return Notes[l][0] + "#" + Notes[l][1] + "|" + channelName + " · " + LanguageNames[l];
    }

    static Dictionary<string, string> ParseForm(string s)
    {
        var form = new Dictionary<string, string>();
        foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            form[WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return form;
    }
}
