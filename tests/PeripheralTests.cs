using System.Collections.Generic;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>ゲームの周り：サーバー、広告、ヒント、共有、スクリーンショット（サーバーは 127.0.0.1 のスタンドイン）</summary>
public class PeripheralTests
{
    [Fact]
    public void J01_Boot_with_server()
    {
        using GameServer server = GameServer.Start();
        Play.Start(Scenes.Boot);
        Player.Wait(2f);
        Assert.Equal("Title", Engine.ActiveScene);
        // LoadValueFromServer が書く鍵はすべてサーバーの値（stubs/Server/settings.xml）
        var served = new Dictionary<string, object>
        {
            ["adenable"] = "adon", ["bannermode"] = "webview", ["topbannermode"] = "webview", ["rectanglemode"] = "nend",
            ["iconadmode"] = "webview", ["wallmode"] = "app", ["interstitialmode"] = "nend,goodad", ["actadRate"] = 10,
            ["actadPackage"] = "com.example.moreapps", ["lineurl"] = "http://127.0.0.1:8642/actkey/line/str.php",
            ["reviewurl"] = "https://play.google.com/store/apps/details?id=com.example.escapegame", ["toolpos"] = 20,
            ["inter_rate_menu"] = 50, ["open_door_duration"] = 1.5f, ["set_price_mode"] = "normal", ["price"] = 240,
            ["bottom_btn_size"] = 90,
        };
        foreach (var (key, value) in served)
        {
            object got = value is int ? PlayerPrefs.GetInt(key, -1) : value is float ? PlayerPrefs.GetFloat(key, -1f) : PlayerPrefs.GetString(key, "");
            Assert.True(value.Equals(got), key + ": " + got);
        }
        // 起動の記録がサーバーに届く
        Assert.NotNull(server.WaitFor("/actkey/access_a.php?os=android&aid=YOUR_APP_ID&version=100"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J79_Share()
    {
        using GameServer server = GameServer.Start();
        Play.Start("Title");
        Player.Wait(1f);
        // シーンの共有ボタン（Social、種類はインスペクターの値）
        Social social = Kit.Add<Social>("ShareBtn", Player.Find("UI Root").transform);
        foreach (Social.SNSType type in new[] { Social.SNSType.Twitter, Social.SNSType.LINE, Social.SNSType.All })
        {
            Kit.Set(social, "type", type);
            Player.Press("Social.OnSNS");
        }
        Assert.Equal(2, Engine.OpenedUrls.Count);
        Assert.StartsWith("https://twitter.com/intent/tweet?&text=%E3%80%90", Engine.OpenedUrls[0]);
        Assert.StartsWith("http://line.me/R/msg/text/?%E3%80%90", Engine.OpenedUrls[1]);
        // 「すべて」はサーバーから文章を取って共有のプラグインに渡す
        Assert.NotNull(server.WaitFor("/actkey/twitter/str.php com=0"));
        Assert.Contains("SocialConnector.Share: " + GameServer.ShareText + "  " + ScreenShot.FilePath, Engine.Log);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J80_Screenshot()
    {
        Play.Start("Title");
        Player.Wait(1f);
        MonoBehaviour scene = Player.Find<TitleManager>();
        bool taken = false;
        scene.StartCoroutine(ScreenShot.ICaptureScreenshot());
        scene.StartCoroutine(ScreenShot.ITakeScreenShot(() => taken = true));
        Player.Wait(0.2f);
        // エンジンが保存先（GAME_DATA_DIR）に画面の PNG を書き、読み戻せる
        string file = Path.Combine(Application.persistentDataPath, ScreenShot.FileName);
        Assert.Equal(Screen.height, ScreenShot.LoadScreenShot(file, 10, 10).height);
        Assert.True(taken && File.Exists(ScreenShot.FilePath));
        Assert.Empty(Engine.Errors);
    }
}
