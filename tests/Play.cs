using System;
using System.IO;
using StandIn;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>テストの起動：毎回新しい保存先で、サーバーはこのマシンの宛先</summary>
public static class Play
{
    static Play()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:8642/");
        Engine.Echo = false;
    }

    public static void Start(string scene)
    {
        Player.Start(scene, Path.Combine(Path.GetTempPath(), "escapegame-tests", Guid.NewGuid().ToString("N")));
    }
}
