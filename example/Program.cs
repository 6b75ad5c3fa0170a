/*
 * Parses the arguments, starts a Runner on the chosen scene and passes it standard-input lines
 * until input ends or the game quits; exit code 2 means no valid scene name was given.
 */
using System;
using UnityEngine;

// dotnet run --project example -- game [DATA_DIR] [--seed N] [--screen WIDTHxHEIGHT]
// dotnet run --project example -- demo [--seed N] [--screen WIDTHxHEIGHT]
// Reads commands from standard input, one a line.
public static class Program {
    public static int Main(string[] args) {
        string scene = null, dataDir = "save";
        int seed = 1, width = 600, height = 1020;
        for (int i = 0; i < args.Length; i++) {
            // A flag at the very end, with no value after it, is not read as a flag and falls
            // through like any other word.
            if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
            else if (args[i] == "--screen" && i + 1 < args.Length) {
                string[] size = args[++i].Split('x');
                width = int.Parse(size[0]);
                height = int.Parse(size[1]);
            }
            else if (scene == null) scene = args[i];
            else dataDir = args[i];
        }
        if (scene != "game" && scene != "demo") {
            Console.Error.WriteLine("usage: example game [DATA_DIR] [--seed N] [--screen WIDTHxHEIGHT] | example demo [--seed N] [--screen WIDTHxHEIGHT]");
            return 2;
        }
        Runner runner = Runner.Start(scene, dataDir, seed, width, height);
        Console.WriteLine("scene " + scene + " built; type commands (show, wait S, tap X Y, press NAME, ...)");
        string line;
        while ((line = Console.ReadLine()) != null) {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Console.WriteLine(runner.Do(line));
            // This is checked after every command, since "key escape" can make the game quit.
            if (Application.quitRequested) {
                Console.WriteLine("the game quit (Application.Quit)");
                break;
            }
        }
        return 0;
    }
}
