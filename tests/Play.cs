/*
 * Holds the start-up helpers that every test class shares. The static constructor picks a free
 * loopback port once per process and publishes it in GAME_SERVER_URL. Start resets the game's
 * static purchase flags and boots a scene with a new temporary save folder. Stage, ThroughDoor,
 * Leave and Talk wrap the common tap sequences. Parallel test runs are turned off for the assembly
 * because these helpers work on static Engine and Player state.
 */
using System;
using System.IO;
using System.Reflection;
using StandIn;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>テストの起動：毎回新しい保存先で、サーバーはこのマシンの宛先</summary>
public static class Play
{
    static Play()
    {
        // ポートはこのプロセスだけのもの（同時に走る他のテストのサーバーのスタンドインと混ざらない）
        var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        free.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + ((System.Net.IPEndPoint)free.LocalEndpoint).Port + "/");
        free.Stop();
        Engine.Echo = false;
    }

    /// <summary>起動し直したように始める。extra はシーンに足す物（アップ画面の中身など）</summary>
    public static void Start(string scene, Action extra = null)
    {
        // 起動し直すとプロセスの静的な状態も初期値に戻る
        foreach (string name in new[] { "isCharged", "IsAllClaerFreeRoom" })
            typeof(EscapeGameData.EscapeGame).GetProperty(name, BindingFlags.Static | BindingFlags.Public).SetValue(null, false);
        // A new GUID folder under the temp path gives each start an empty save, so values written
        // by earlier tests do not carry over.
        Player.Start(scene, Path.Combine(Path.GetTempPath(), "escapegame-tests", Guid.NewGuid().ToString("N")), extra);
    }

    /// <summary>ステージを始め、最初の会話を読み終えて閉じる</summary>
    public static void Stage(string scene, Action extra = null)
    {
        Start(scene, extra);
        Player.Wait(0.5f);
        Talk();
    }

    /// <summary>開けられるドアを開けて奥へ進む</summary>
    public static void ThroughDoor(int doorTaps = 1)
    {
        for (int i = 0; i < doorTaps; i++) Player.Tap("Door");
        // The two second wait covers the door opening before DoorsBack is tapped. doorTaps lets a
        // door that needs several taps reuse this.
        Player.Wait(2f);
        Player.Tap("DoorsBack");
        Player.Wait(0.5f);
    }

    /// <summary>ドアを通って奥へ：保存は Clear、エラーは無い</summary>
    public static void Leave(string stage, int doorTaps = 1)
    {
        ThroughDoor(doorTaps);
        Xunit.Assert.Equal("Clear", PlayerPrefs.GetString(stage));
        Xunit.Assert.Empty(Engine.Errors);
    }

    /// <summary>テキストウィンドウが閉じるまで決定ボタンを押す</summary>
    public static void Talk()
    {
        // The loop stops once TextWindowText returns null. The limit of 40 taps ends it if a
        // window never closes.
        for (int i = 0; i < 40 && Scenes.TextWindowText() != null; i++) Player.Tap("UIActionBtn");
    }
}
