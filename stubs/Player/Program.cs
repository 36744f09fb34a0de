// Stands in for Unity's player and the start scene: loads the scene and runs about 60 frames a
// second, taking commands (show, click, type, set, wait, quit) from standard input, one a line.
using System;
using System.Collections.Concurrent;
using System.Threading;

static class Program
{
    static void Main()
    {
        // stdin is read on its own thread; every engine and game call stays on this one.
        BlockingCollection<string> commands = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Add(line);
            }
            commands.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        Host.CreateScene();
        string command;
        while (!commands.IsCompleted)
        {
            if (!commands.TryTake(out command))
            {
                Host.RunFrames(1);
            }
            else if (command.Trim() == "quit")
            {
                break;
            }
            else
            {
                string output = Host.Execute(command);
                if (output.Length > 0)
                {
                    Console.WriteLine(output);
                }
            }
        }
        // Quitting ends the process, with the game's network thread in it, as Unity's player does.
        Environment.Exit(0);
    }
}
