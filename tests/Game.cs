using System.Diagnostics;
using System.Text;

/// <summary>
/// One run of the game as a player has it: the servers' stand-in on free loopback ports and the
/// player process with its own saved data, driven by the player's commands.
/// </summary>
public sealed class Game : IDisposable
{
    static readonly string Root = FindRoot();
    Process server;
    Process player;
    public readonly string DataPath;
    public int HttpPort, TcpPort;

    public Game(string dataPath = null, Game serverOf = null)
    {
        DataPath = dataPath ?? Directory.CreateTempSubdirectory("slotgame").FullName;
        if (serverOf == null)
        {
            string[] words = StartServer("0 0").Split(' ');
            TcpPort = int.Parse(words[2]);
            HttpPort = int.Parse(words[4]);
        }
        else
        {
            TcpPort = serverOf.TcpPort;
            HttpPort = serverOf.HttpPort;
        }
    }

    string StartServer(string ports)
    {
        server = Start("stubs/GameServer/bin/Debug/net10.0/GameServer.dll", ports, null);
        string line;
        while ((line = server.StandardOutput.ReadLine()) != null && !line.Contains("listening")) { }
        _ = server.StandardOutput.ReadToEndAsync();
        return line;
    }

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "SlotGame.slnx"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    Process Start(string dll, string args, Dictionary<string, string> env)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(Root, dll) + " " + args)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8,
        };
        foreach (var pair in env ?? new()) info.Environment[pair.Key] = pair.Value;
        var process = Process.Start(info);
        process.ErrorDataReceived += (_, e) => { };
        process.BeginErrorReadLine();
        return process;
    }

    /// <summary>Starts the player and waits until the settings have come from the web server.</summary>
    public Game Launch(string fbUser = null)
    {
        player = Start("stubs/Player/bin/Debug/net10.0/Player.dll", "", new()
        {
            ["http_proxy"] = "http://127.0.0.1:" + HttpPort,
            ["UNITY_PERSISTENT_DATA_PATH"] = DataPath,
            ["FB_USER_ID"] = fbUser ?? "10000001",
        });
        Do("wait 2");
        return this;
    }

    /// <summary>Carries out the commands, then returns what `show` prints.</summary>
    public string Do(params string[] commands)
    {
        foreach (string command in commands) player.StandardInput.WriteLine(command);
        player.StandardInput.WriteLine("show");
        var screen = new StringBuilder();
        string line;
        while ((line = player.StandardOutput.ReadLine()) != null && line != "--") screen.AppendLine(line);
        return screen.ToString();
    }

    /// <summary>A visitor login from the login screen, with the settings dialog closed if it is open.</summary>
    public string LoginAsVisitor()
    {
        string screen = Do();
        if (screen.Contains("SysSetPanel")) Do("click btnClose");
        return Do("click btnVistorLogin", "wait 3");
    }

    public void StopServer() => server.Kill();

    public void RestartServer() => StartServer(TcpPort + " " + HttpPort);

    public void Quit()
    {
        if (player == null) return;
        player.StandardInput.WriteLine("quit");
        if (!player.WaitForExit(10000)) player.Kill();
        player = null;
    }

    public void Dispose()
    {
        Quit();
        if (server != null && !server.HasExited) server.Kill();
    }
}
