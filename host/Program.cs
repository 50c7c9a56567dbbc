// The host example: plays Unity's part for the game's scripts. It builds the first scene (the boot
// scene, or the one named on the command line; --server also starts the game's server stand-in on
// GAME_SERVER_URL), then reads one command a line:
//   tap NAME | press Component.Method [OBJ] | tilt X Y Z | hold NAME SECONDS | swipe DX DY | wait SECONDS
//   | scene NAME | prefs | quit
using System;
using System.Linq;
using StandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        // ゲームのサーバーはこのマシンのスタンドイン（stubs/Server）を指す
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:8642/");

        using GameServer server = args.Contains("--server") ? GameServer.Start(Environment.GetEnvironmentVariable("GAME_SERVER_URL")) : null;
        args = args.Where(a => a != "--server").ToArray();
        if (args.Length > 0 && Player.Locked(args[0])) return 1;
        Player.Start(args.Length > 0 ? args[0] : Scenes.Boot);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Player.Do(line)) break;
        }
        return 0;
    }
}
