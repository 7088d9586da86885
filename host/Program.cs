/*
 * Runs a Player from a console loop. Each input line is split into words and sent to Screen,
 * Click, Type or Wait, and the result is written to standard output. One Frame runs at startup and
 * another after every click or type. The loop ends on quit or at the end of input, and Stop runs
 * in both cases.
 */
using System;
using System.Globalization;

/// <summary>
/// The host example: `dotnet run --project host [-- --server]`, then commands on standard input.
/// </summary>
public static class Program
{
    const string Usage = "commands: screen | click <path> | type <path> <text> | wait <seconds> | quit";

    public static void Main(string[] args)
    {
        Player player = Player.Start(Array.IndexOf(args, "--server") >= 0);
        player.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // At most three parts are made: "type a/b hello world" gives type, a/b and "hello
            // world", so typed text keeps its spaces but a type path cannot hold any.
            string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                continue;
            }
            string command = parts[0];
            if (command == "quit")
            {
                break;
            }
            if (command == "screen" && parts.Length == 1)
            {
                Console.Write(player.Screen());
            }
            else if (command == "click" && parts.Length >= 2)
            {
                // A path may hold spaces ("BuildingRequirementUI (Clone)"): it is the rest of the line.
                string path = line.Trim().Substring(command.Length).Trim();
                // Find is evaluated before Click, so a missing path answers "not found" whatever
                // Click returns.
                Console.WriteLine(Answer(player.Find(path) != null, player.Click(path)));
                player.Frame();
            }
            else if (command == "type" && parts.Length >= 2)
            {
                string text = parts.Length == 3 ? parts[2] : "";
                Console.WriteLine(Answer(player.Find(parts[1]) != null, player.Type(parts[1], text)));
                player.Frame();
            }
            else if (command == "wait" && parts.Length == 2
                && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                player.Wait(seconds);
            }
            else
            {
                Console.WriteLine(Usage);
            }
        }
        player.Stop();
    }

    static string Answer(bool found, bool done)
    {
        if (!found)
        {
            return "not found";
        }
        return done ? "ok" : "ignored";
    }
}
