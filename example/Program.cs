using System;
using UnityEngine;

// dotnet run --project example -- game [DATA_DIR] [--seed N]
// dotnet run --project example -- demo [--seed N]
// Reads commands from standard input, one a line.
public static class Program {
    public static int Main(string[] args) {
        string scene = null, dataDir = "save";
        int seed = 1;
        for (int i = 0; i < args.Length; i++) {
            if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
            else if (scene == null) scene = args[i];
            else dataDir = args[i];
        }
        if (scene != "game" && scene != "demo") {
            Console.Error.WriteLine("usage: example game [DATA_DIR] [--seed N] | example demo [--seed N]");
            return 2;
        }
        Runner runner = Runner.Start(scene, dataDir, seed);
        Console.WriteLine("scene " + scene + " built; type commands (show, wait S, tap X Y, press NAME, ...)");
        string line;
        while ((line = Console.ReadLine()) != null) {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Console.WriteLine(runner.Do(line));
            if (Application.quitRequested) {
                Console.WriteLine("the game quit (Application.Quit)");
                break;
            }
        }
        return 0;
    }
}
