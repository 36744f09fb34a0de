// Stands in for Unity's player and the start scene: builds the scene (UI Root with UICamera, the
// object with ClientLuancher), runs frames at about 60 a second, and carries out the player's
// commands on the widgets under UI Root, as a player would read and touch them on the screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Host
{
    const float FrameTime = 1f / 60f;
    // Frames run after the scene is made and after each command, so the scripts' Starts and answers settle.
    const int SettleFrames = 3;
    const string Usage = "commands: show, click NAME, type NAME TEXT, set NAME VALUE, wait SECONDS, quit";

    static GameObject uiRoot;
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double nextFrame;

    /// <summary>
    /// The start scene. UI Root comes first, since UIManager takes the UICamera's object as the
    /// parent of its panes; the launcher's channel is set before its Start runs in the first frame.
    /// </summary>
    public static void CreateScene()
    {
        uiRoot = new GameObject("UI Root", typeof(UICamera));
        ClientLuancher launcher = new GameObject("ClientLuancher").AddComponent<ClientLuancher>();
        launcher.channelId = ChannelID.GooglePlay;
        RunFrames(SettleFrames);
    }

    /// <summary>
    /// Runs frames paced at 60 a second of real time, since the network and HTTP work on real threads.
    /// </summary>
    public static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            double wait = nextFrame - clock.Elapsed.TotalSeconds;
            if (wait > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            nextFrame = Math.Max(nextFrame, clock.Elapsed.TotalSeconds) + FrameTime;
            PlayerLoop.RunFrame(FrameTime);
        }
    }

    /// <summary>
    /// Carries out one command line, then runs a few frames; returns what the player prints.
    /// </summary>
    public static string Execute(string commandLine)
    {
        string[] words = commandLine.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        string name = words.Length > 1 ? words[1] : null;
        string rest = words.Length > 2 ? words[2].Trim() : null;
        string output;
        try
        {
            switch (command)
            {
                case "":
                    output = "";
                    break;
                case "show":
                    output = Show();
                    break;
                case "click" when name != null:
                    output = Click(name);
                    break;
                case "type" when name != null:
                    output = Type(name, rest ?? "");
                    break;
                case "set" when rest != null:
                    output = Set(name, rest);
                    break;
                case "wait" when name != null:
                    RunFrames((int)(float.Parse(name, CultureInfo.InvariantCulture) * 60));
                    output = "";
                    break;
                default:
                    output = Usage;
                    break;
            }
        }
        catch (FormatException e)
        {
            output = command + ": " + e.Message;
        }
        RunFrames(SettleFrames);
        return output;
    }

    /// <summary>
    /// Each shown object under UI Root that carries a widget, a line or a collider, topmost pane first.
    /// </summary>
    static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<Transform, string> node in Walk())
        {
            GameObject go = node.Key.gameObject;
            if (!go.activeInHierarchy)
            {
                continue;
            }
            List<string> parts = new List<string>();
            UILabel label = go.GetComponent<UILabel>();
            if (label != null)
            {
                parts.Add(": \"" + (label.text ?? "").Replace("\n", "\\n") + "\"");
            }
            Collider collider = go.GetComponent<Collider>();
            if (collider != null)
            {
                parts.Add(collider.enabled ? " [button]" : " [button, disabled]");
            }
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
            {
                parts.Add(" sprite=" + sprite.spriteName);
            }
            if (go.GetComponent<LineRenderer>() != null)
            {
                parts.Add(" [line]");
            }
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null)
            {
                parts.Add(" toggle=" + toggle.value);
            }
            UIScrollBar scrollBar = go.GetComponent<UIScrollBar>();
            if (scrollBar != null)
            {
                parts.Add(" value=" + scrollBar.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
            if (parts.Count > 0)
            {
                sb.Append(node.Value).AppendJoin("", parts).Append('\n');
            }
        }
        return sb.Append("--").ToString();
    }

    static string Click(string name)
    {
        string path;
        GameObject go = Target(name, out path);
        if (go == null)
        {
            return "click: " + path;
        }
        Collider collider = go.GetComponent<Collider>();
        if (collider != null && !collider.enabled)
        {
            return "click: " + path + " is disabled";
        }
        UICamera.Notify(go, "OnClick", null);
        return "clicked " + path;
    }

    static string Type(string name, string text)
    {
        string path;
        GameObject go = Target(name, out path);
        UILabel label = go == null ? null : go.GetComponent<UILabel>() ?? go.GetComponentInChildren<UILabel>();
        if (label == null)
        {
            return "type: " + (go == null ? path : path + " has no label");
        }
        label.text = text;
        return "typed into " + path;
    }

    static string Set(string name, string value)
    {
        string path;
        GameObject go = Target(name, out path);
        if (go == null)
        {
            return "set: " + path;
        }
        UIToggle toggle = go.GetComponent<UIToggle>();
        UIScrollBar scrollBar = go.GetComponent<UIScrollBar>();
        if (toggle != null)
        {
            toggle.value = bool.Parse(value);
            return "set " + path + " toggle=" + toggle.value;
        }
        if (scrollBar != null)
        {
            scrollBar.value = float.Parse(value, CultureInfo.InvariantCulture);
            return "set " + path + " value=" + scrollBar.value.ToString("0.##", CultureInfo.InvariantCulture);
        }
        return "set: " + path + " is neither a toggle nor a scrollbar";
    }

    /// <summary>
    /// The first shown object that NAME names, topmost pane first. NAME is an object's name or a
    /// path "A/B/name" whose earlier names are ancestors in that order, not necessarily adjacent.
    /// Returns null with the reason in path when none is shown. NAME#n takes the n-th shown match
    /// (from 1), e.g. the second of several clones.
    /// </summary>
    static GameObject Target(string name, out string path)
    {
        int hash = name.LastIndexOf('#'), skip = 0;
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out skip))
        {
            name = name.Substring(0, hash);
            skip--;
        }
        string[] want = name.Split('/');
        path = "no object " + name + " under UI Root";
        foreach (KeyValuePair<Transform, string> node in Walk())
        {
            string[] have = node.Value.Split('/');
            if (have[have.Length - 1] != want[want.Length - 1])
            {
                continue;
            }
            int j = want.Length - 2;
            for (int i = have.Length - 2; i >= 0 && j >= 0; i--)
            {
                if (have[i] == want[j])
                {
                    j--;
                }
            }
            if (j >= 0)
            {
                continue;
            }
            if (node.Key.gameObject.activeInHierarchy && skip-- <= 0)
            {
                path = node.Value;
                return node.Key.gameObject;
            }
            path = node.Value + " is not shown";
        }
        return null;
    }

    /// <summary>
    /// Every object under UI Root with its path, pane by pane, topmost first: the highest UIPanel
    /// depth in the pane, the later child of UI Root on a tie.
    /// </summary>
    static List<KeyValuePair<Transform, string>> Walk()
    {
        List<List<KeyValuePair<Transform, string>>> panes = new List<List<KeyValuePair<Transform, string>>>();
        for (int i = uiRoot.transform.childCount - 1; i >= 0; i--)
        {
            List<KeyValuePair<Transform, string>> nodes = new List<KeyValuePair<Transform, string>>();
            Collect(uiRoot.transform.GetChild(i), "", nodes);
            panes.Add(nodes);
        }
        return panes.OrderByDescending(nodes => nodes.Max(n => n.Key.GetComponent<UIPanel>() == null ? int.MinValue : n.Key.GetComponent<UIPanel>().depth))
            .SelectMany(nodes => nodes).ToList();
    }

    static void Collect(Transform t, string parentPath, List<KeyValuePair<Transform, string>> into)
    {
        string path = parentPath + t.name;
        into.Add(new KeyValuePair<Transform, string>(t, path));
        for (int i = 0; i < t.childCount; i++)
        {
            Collect(t.GetChild(i), path + "/", into);
        }
    }
}
