// The start: `dotnet run --project player` opens the game at the main menu (or at the scene named
// by its argument, as DemoScene) and reads one command a line from standard input.
using System;
using UnityEngine;

namespace GamePlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Player.Launch(args.Length > 0 ? args[0] : "MainMenu");
            Console.WriteLine("scene " + Engine.loadedScene + " (commands: click NAME, drag NAME TARGET, key escape, wait SECONDS, show, quit)");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string output;
                try { output = Player.Run(line); }
                catch (Exception e) { output = "error: " + e; }
                if (output == null) break;
                if (output != "") Console.WriteLine(output);
            }
            return 0;
        }
    }
}
