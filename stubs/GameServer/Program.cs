// Stands in for the game server (TCP) and the web server (HTTP) of the slot-machine game:
// `dotnet run --project stubs/GameServer -- [tcpPort] [httpPort]` (defaults 7001 and 8080, 0 takes a
// free port), both on 127.0.0.1; prints "listening tcp <port> http <port>" once both listen.
using System.Net;
using System.Net.Sockets;
using gateproto;
using opcodes;

var game = new Game(Path.Combine(AppContext.BaseDirectory, "ConfigData"));
var tcp = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 7001);
var http = new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 8080);
tcp.Start();
http.Start();
int tcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
_ = new WebServer(game, tcpPort).Serve(http);
Console.WriteLine("listening tcp " + tcpPort + " http " + ((IPEndPoint)http.LocalEndpoint).Port);

// Pushes: the jackpot pool every 5 seconds, a broadcast every 15 (the news of wins, jackpots,
// exchanges and titles, or else the title of a player in the game).
_ = Task.Run(async () =>
{
    for (int tick = 1; ; tick++)
    {
        await Task.Delay(5000);
        lock (game)
        {
            List<Session> inGame = game.Sessions.Where(s => s.InGame).ToList();
            foreach (Session s in inGame) s.SyncJackPot();
            if (tick % 3 != 0 || inGame.Count == 0) continue;
            if (game.News.Count == 0)
            {
                Account a = inGame[game.Rnd.Next(inGame.Count)].Acc;
                game.AddNews(1, a.ShownName, Game.Title(a.Golds).ToString(), "");
            }
            var push = new GC_SyncScrollBroadcast();
            push.scrollbroadcastList.Add(game.News.Dequeue());
            foreach (Session s in inGame) s.Send(Opcodes.GC_SyncScrollBroadcast_CSR, push);
        }
    }
});

while (true)
{
    TcpClient client = await tcp.AcceptTcpClientAsync();
    var session = new Session(client, game);
    new Thread(session.Run) { IsBackground = true }.Start();
}
