// Stand-in for the host (Unity's player): the console program. It starts the game from "GameWorld" and runs frames at a
// steady 30 a second; between frames it takes one typed command a line from stdin (see Host.Execute).
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string workFolder = args.Length > 0 ? args[0] : "work";
            var host = new Host(workFolder);
            if (!host.Start())
            {
                Console.Error.WriteLine("player: " + Host.MainTypeName + " is not in the build; nothing to start.");
                return 1;
            }
            Console.WriteLine("player: started in " + host.WorkFolder
                + "; commands: show [PATH] | click PATH | press PATH | release PATH | hear SAMPLES | type PATH TEXT | key KEYCODE | wait N | quit");

            // Lines are read on their own thread so that frames keep running while nobody types. The end of stdin
            // counts as "quit" once the lines before it have run.
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                    lines.Add(line);
                lines.Add("quit");
            });
            reader.IsBackground = true;
            reader.Start();

            // One command at most between two frames, as a person's input lands in a frame.
            while (!host.Quit)
            {
                string line;
                if (lines.TryTake(out line))
                {
                    Console.Write(host.Execute(line));
                    Console.Out.Flush();
                    if (host.Quit)
                        break;
                }
                host.Frames(1);
            }
            if (EngineLoop.QuitRequested)
                Console.WriteLine("player: the game quit");
            // As the player ends, so do the game's own threads (sockets, downloads).
            Environment.Exit(0);
            return 0;
        }
    }
}
