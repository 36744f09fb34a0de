// Stands in for the game server's rules: accounts in memory, the reels drawn from the slot table of
// src/Resources/ConfigData, paid by its pay lines and by the odds tables the web server serves, and
// the mails, shop, share, jackpot and double of each account.
using System.Text.Json;
using gateproto;

class ExchangeItem
{
    public int Id, Price, Golds, Area;
    public string Name;
}

class Mail
{
    public string Id, Title, Content, Date;
    public uint Golds, Diamond;
    public bool Taken;
}

class Account
{
    public string Id, RoleId = "", RoleName = "", GameId;
    public long Golds = Game.StartGolds, Diamond = Game.StartDiamond;
    public DateTime FreeGoldsAt = DateTime.MinValue;   // when free golds may be taken again
    public int FbCount;
    public DateTime FbDay;
    public List<Mail> Mails = new List<Mail>();
    public int[] FreeSpins = new int[3];                // by room type
    public int Room;                                    // 0 outside, else EnterRoomType
    public int LastWin;                                 // golds the double plays for; kept across rooms, as the client keeps it
    public int JackCount;                               // lit frames since the last jackpot
    public List<string> Cards = new List<string>();     // drawn cards, newest first

    public string ShownName => RoleName != "" && RoleName != Id ? RoleName : "Player" + GameId;
}

class SpinResult
{
    public string[,] Grid = new string[5, 3];           // [column, row], both from 0
    public List<S_SlotLineInfo> Lines = new List<S_SlotLineInfo>();
    public int Golds, Diamonds, Scatters;
}

class Game
{
    public const int NormalMinBet = 100, NormalMaxBet = 5000, HighMinBet = 1000, HighMaxBet = 5000, HighRoomGolds = 10000;
    public const int JackBonusMaxCount = 20, FBShareMaxCount = 3, ShareGolds = 1000, FreeGolds = 2000, FreeGoldsCoolDown = 120;
    public const int DiamondRatio = 100, StartGolds = 20000, StartDiamond = 10;
    public const int ER_Failed = 1005, ER_NoDiamond = 1002, ER_NoGolds = 1003, ER_NotEnoughGold = 1008, ER_NotEnoughVipGold = 1010;

    public static readonly ExchangeItem[] ExchangeItems = {
        new ExchangeItem { Id = 1, Name = "1000 Golds", Price = 10, Golds = 1000, Area = 1 },
        new ExchangeItem { Id = 2, Name = "5500 Golds", Price = 50, Golds = 5500, Area = 1 },
        new ExchangeItem { Id = 3, Name = "12000 Golds", Price = 100, Golds = 12000, Area = 1 },
        new ExchangeItem { Id = 4, Name = "Sticker Set", Price = 10, Area = 2 },
        new ExchangeItem { Id = 5, Name = "Phone Case", Price = 300, Area = 2 },
        new ExchangeItem { Id = 6, Name = "Headphones", Price = 1500, Area = 2 },
    };

    // Odds in percent of the bet a line pays, by element and count (index 2..5). Golds room: golds;
    // diamond table: the same value in diamonds (divided by DiamondRatio), only the elements it lists.
    static readonly int[][] NormalOdds = {
        new[] { 10, 100, 300, 1000 }, new[] { 10, 100, 300, 1000 }, new[] { 10, 150, 400, 1500 }, new[] { 10, 150, 400, 1500 },
        new[] { 20, 200, 600, 2500 }, new[] { 20, 300, 1000, 4000 }, new[] { 30, 500, 2000, 10000 }, new[] { 30, 500, 2000, 10000 } };
    static readonly int[][] DiamondTable = {
        new[] { 0, 0, 0, 0 }, new[] { 0, 0, 0, 0 }, new[] { 0, 0, 0, 0 }, new[] { 0, 0, 0, 0 },
        new[] { 20, 300, 1000, 4000 }, new[] { 30, 400, 1500, 6000 }, new[] { 40, 600, 3000, 15000 }, new[] { 50, 800, 4000, 20000 } };
    const int ElementWeight = 10, ScatterWeight = 5;

    public readonly List<(string id, int type)> Elements = new List<(string, int)>();
    public readonly List<(string id, (int col, int row)[] cells)> Lines = new List<(string, (int, int)[])>();
    public readonly List<string> CardIds = new List<string>();
    public readonly Dictionary<string, int[]> Odds = new Dictionary<string, int[]>(), DiamondOdds = new Dictionary<string, int[]>();
    public int JackPot = 500000;
    public readonly List<Session> Sessions = new List<Session>();
    public readonly Queue<S_ScrollBroadcastInfo> News = new Queue<S_ScrollBroadcastInfo>();
    public Random Rnd = new Random();

    readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
    readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
    int nextGameId = 100001;

    public Game(string configDir)
    {
        foreach (JsonElement e in DataList(configDir, "tigerslotconfig_list"))
            Elements.Add((e.GetProperty("slot_element_id").GetString(), e.GetProperty("slottype").GetInt32()));
        foreach (JsonElement e in DataList(configDir, "tigerline_list"))
            Lines.Add((e.GetProperty("lineid").GetString(), Enumerable.Range(1, 5).Select(i => Cell(e.GetProperty("line" + i).GetString())).ToArray()));
        foreach (JsonElement e in DataList(configDir, "Cards_list"))
            CardIds.Add(e.GetProperty("id").GetString());
        // The odds rows go to the non-scatter elements in table order; the scatter pays no line.
        int k = 0;
        foreach ((string id, int type) in Elements)
        {
            int[] n = type == 2 ? new int[4] : NormalOdds[Math.Min(k, NormalOdds.Length - 1)];
            int[] d = type == 2 ? new int[4] : DiamondTable[Math.Min(k++, DiamondTable.Length - 1)];
            Odds[id] = new[] { 0, 0, n[0], n[1], n[2], n[3] };
            DiamondOdds[id] = new[] { 0, 0, d[0], d[1], d[2], d[3] };
        }
    }

    static IEnumerable<JsonElement> DataList(string dir, string name) =>
        JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, name + ".asset"))).RootElement.GetProperty("dataList").EnumerateArray();

    static (int, int) Cell(string colRow) => (int.Parse(colRow.Split('_')[0]) - 1, int.Parse(colRow.Split('_')[1]) - 1);

    public string IssueToken(string account) => tokens[account] = Guid.NewGuid().ToString("N");

    public bool CheckToken(string account, string token) => account != null && tokens.TryGetValue(account, out string t) && t == token;

    public Account GetAccount(string id)
    {
        if (accounts.TryGetValue(id, out Account acc)) return acc;
        acc = new Account { Id = id, GameId = (nextGameId++).ToString() };
        string date = DateTime.Now.ToString("yyyy-MM-dd");
        acc.Mails.Add(new Mail { Id = acc.GameId + "01", Title = "Welcome!", Content = "Welcome to the slot machine. Here are some golds to start with.", Date = date, Golds = 5000 });
        acc.Mails.Add(new Mail { Id = acc.GameId + "02", Title = "Diamond gift", Content = "Diamonds buy golds and prizes in the exchange shop.", Date = date, Diamond = 50 });
        acc.Mails.Add(new Mail { Id = acc.GameId + "03", Title = "Lucky golds", Content = "Good luck at the Golds Room!", Date = date, Golds = 1000 });
        accounts[id] = acc;
        return acc;
    }

    // The title RoleData.GetLvTitleByGolds gives for these golds.
    public static int Title(long golds) =>
        golds >= 700000 ? 6 : golds >= 150000 ? 5 : golds >= 50000 ? 4 : golds >= 10000 ? 3 : golds > 5000 ? 2 : 1;

    // Changes the golds; a title reached goes to the broadcasts.
    public void AddGolds(Account acc, long golds)
    {
        int before = Title(acc.Golds);
        acc.Golds = Math.Max(0, acc.Golds + golds);
        if (Title(acc.Golds) > before) AddNews(1, acc.ShownName, Title(acc.Golds).ToString(), "");
    }

    // Id 1: name, title; Ids 2, 3, 6: title, name, text; Id 4: title, name, exchange item id.
    public void AddNews(int id, string p1, string p2, string p3)
    {
        News.Enqueue(new S_ScrollBroadcastInfo { Id = id, MType = id, param1 = p1, param2 = p2, param3 = p3 });
    }

    // Each cell drawn by weight: every element ElementWeight, the scatter ScatterWeight.
    public string[,] DrawGrid()
    {
        var grid = new string[5, 3];
        int total = Elements.Sum(e => e.type == 2 ? ScatterWeight : ElementWeight);
        for (int c = 0; c < 5; c++)
            for (int r = 0; r < 3; r++)
            {
                int x = Rnd.Next(total);
                foreach ((string id, int type) in Elements)
                {
                    x -= type == 2 ? ScatterWeight : ElementWeight;
                    if (x < 0) { grid[c, r] = id; break; }
                }
            }
        return grid;
    }

    // A line pays when its cells from the first column hold the same element 2..5 times and the
    // odds for that count are above zero: the golds room pays golds by the normal odds and diamonds
    // by the diamond table, the high room diamonds by the diamond table only.
    public SpinResult Evaluate(string[,] grid, int room, int bet)
    {
        var res = new SpinResult { Grid = grid };
        foreach (string id in grid) if (Elements.Any(e => e.id == id && e.type == 2)) res.Scatters++;
        foreach ((string lineId, (int col, int row)[] cells) in Lines)
        {
            string first = grid[cells[0].col, cells[0].row];
            int n = 1;
            while (n < 5 && grid[cells[n].col, cells[n].row] == first) n++;
            if (n < 2) continue;
            int golds = room == 1 ? bet * Odds[first][n] / 100 : 0;
            int diamonds = bet * DiamondOdds[first][n] / (100 * DiamondRatio);
            if (golds <= 0 && diamonds <= 0) continue;
            res.Golds += golds;
            res.Diamonds += diamonds;
            res.Lines.Add(new S_SlotLineInfo { lineId = lineId, bcount = n });
        }
        return res;
    }

    public static int FreeSpinsFor(int scatters) => scatters >= 3 ? 5 * (scatters - 2) : 0;

    // The double: cards in table order, the lower half small, the upper half big, the middle card
    // (of an odd count) loses both picks.
    public bool DoubleWins(string card, int btype)
    {
        int rank = CardIds.IndexOf(card) + 1, twice = rank * 2, n = CardIds.Count + 1;
        return btype == 1 ? twice < n : btype == 2 && twice > n;
    }
}
