/*
 * Boots the game into a data folder, runs two frames and prints the screen text, then reads stdin
 * one line at a time and hands each command to Commands until "quit" or the end of input. The game
 * advances only inside the command calls (frames, tap, swipe, hold, release, key); "screen" only
 * prints, so the printed picture is always the state left by the last command.
 */
using System;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// dotnet run --project player [-- --data DIR]: boots the game and reads commands from stdin, one a line:
    /// frames N, tap NAME, swipe left|right|up|down, hold, release, key K, screen, quit.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataDir = Application.persistentDataPath;
            // The bound stops one short of the end, so a trailing "--data" with no folder after it
            // is ignored; when "--data" appears more than once, the last pair wins.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data")
                {
                    dataDir = args[i + 1];
                }
            }

            SceneBuilder.Boot(dataDir);
            // Two frames are stepped before the first picture, so it shows the loaded start scene
            // after it has run, not the bare objects.
            Commands.Frames(2);
            Console.Write(Commands.Screen());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Splitting into at most two parts keeps the rest of the line whole, so "tap Play
                // Again" passes the name "Play Again"; the remainder can still carry leading
                // spaces, which is why it is trimmed again below.
                string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                // Blank lines and lines beginning with "#" are skipped, so a command script can
                // hold comments.
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                string argument = words.Length > 1 ? words[1].Trim() : "";
                int count;
                KeyCode key;
                switch (words[0])
                {
                    case "frames":
                        // A missing or unreadable count runs one frame ("frames abc" gives 1); a
                        // negative count runs none, since the loop in Frames never starts.
                        Commands.Frames(int.TryParse(argument, out count) ? count : 1);
                        break;
                    case "tap":
                        if (!Commands.Tap(argument))
                        {
                            Console.WriteLine("no visible button or toggle '" + argument + "'");
                        }
                        break;
                    case "swipe":
                        if (!Commands.Swipe(argument))
                        {
                            Console.WriteLine("swipe left|right|up|down");
                        }
                        break;
                    case "hold":
                        Commands.Hold();
                        break;
                    case "release":
                        Commands.Release();
                        break;
                    case "key":
                        // Key names match KeyCode members ignoring case, so "key space" and "key
                        // Space" are the same key.
                        if (Enum.TryParse(argument, true, out key))
                        {
                            Commands.Key(key);
                        }
                        else
                        {
                            Console.WriteLine("unknown key '" + argument + "'");
                        }
                        break;
                    case "screen":
                        Console.Write(Commands.Screen());
                        break;
                    case "quit":
                        // End of input below also returns 0, so a script without "quit" ends the
                        // same way.
                        return 0;
                    default:
                        Console.WriteLine("commands: frames N, tap NAME, swipe left|right|up|down, hold, release, key K, screen, quit");
                        break;
                }
            }
            return 0;
        }
    }
}
