// The start: `dotnet run --project player` opens the game at the main menu and reads one command
// a line from standard input.
using System;

namespace GamePlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Player.Launch();
            Console.WriteLine("scene MainMenu (commands: click NAME, drag NAME TARGET, key escape, wait SECONDS, show, quit)");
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
