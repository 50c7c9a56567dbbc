/*
 * Drives the game's boot, ad, hint, share and screenshot paths against a GameServer started on the
 * address that Play's static constructor puts in GAME_SERVER_URL. Each test starts from a fresh
 * save through Play.Start and advances time with Player.Wait. It then checks PlayerPrefs keys,
 * scene objects, Engine.OpenedUrls, Engine.Log and the requests the server saw through WaitFor.
 * Server() is called before Scenes.Boot runs, so the settings download and the access record reach
 * it. Every test ends by asserting that Engine.Errors is empty.
 */
using System.Collections.Generic;
using System.IO;
using NendUnityPlugin.AD;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>ゲームの周り：サーバー、広告、ヒント、共有、スクリーンショット（サーバーは 127.0.0.1 のスタンドイン）</summary>
public class PeripheralTests
{
    [Fact]
    public void J01_Boot_with_server()
    {
        using GameServer server = Server();
        Play.Start(Scenes.Boot);
        // Boot gets two seconds to fetch settings and move on to Title. Reaching Title alone would
        // not show that the download worked, so the loop below checks every saved value.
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
            // The getter is picked by the expected value's runtime type: an int uses GetInt, a
            // float uses GetFloat, anything else uses GetString. The defaults -1, -1f and "" make
            // an unwritten key fail, unless the served value equals that default.
            object got = value is int ? PlayerPrefs.GetInt(key, -1) : value is float ? PlayerPrefs.GetFloat(key, -1f) : PlayerPrefs.GetString(key, "");
            // Equals compares the boxed values, so a stored int 10 matches the expected 10. The
            // message carries the key and the value read, so a wrong key is named in the failure.
            Assert.True(value.Equals(got), key + ": " + got);
        }
        // 起動の記録がサーバーに届く
        Assert.NotNull(server.WaitFor("/actkey/access_a.php?os=android&aid=YOUR_APP_ID&version=100"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J79_Share()
    {
        using GameServer server = Server();
        // シーンの共有ボタン（Social.OnSNS につないだもの、種類はインスペクターの値）
        Social social = null;
        // The extra callback adds the share button to Title while it loads. social is captured
        // here so the loop can change its type between taps.
        Play.Start("Title", () =>
        {
            UIEventTrigger button = Scenes.Button("ShareBtn", Player.Find("UI Root").transform, null);
            social = button.gameObject.AddComponent<Social>();
            // The EventDelegate sends the button's onClick to Social.OnSNS, so Player.Tap goes
            // through the same path as a real tap.
            button.onClick.Add(new EventDelegate(social.OnSNS));
        });
        Player.Wait(1f);
        // There are three taps with the type changed in between. Twitter and LINE each open one
        // URL, in that order. All opens none, which is why OpenedUrls holds exactly 2 entries.
        foreach (Social.SNSType type in new[] { Social.SNSType.Twitter, Social.SNSType.LINE, Social.SNSType.All })
        {
            // Kit.Set writes the field named type, in place of the value chosen in the inspector.
            Kit.Set(social, "type", type);
            Player.Tap("ShareBtn");
        }
        Assert.Equal(2, Engine.OpenedUrls.Count);
        Assert.StartsWith("https://twitter.com/intent/tweet?&text=%E3%80%90", Engine.OpenedUrls[0]);
        Assert.StartsWith("http://line.me/R/msg/text/?%E3%80%90", Engine.OpenedUrls[1]);
        // 「すべて」はサーバーから文章を取って共有のプラグインに渡す
        Assert.NotNull(server.WaitFor("/actkey/twitter/str.php com=0"));
        // For All, the logged share call must carry the text the server returned and
        // ScreenShot.FilePath, joined by two spaces. This ties that path to both the server reply
        // and the capture.
        Assert.Contains("SocialConnector.Share: " + GameServer.ShareText + "  " + ScreenShot.FilePath, Engine.Log);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J80_Screenshot()
    {
        Play.Start("Title");
        Player.Wait(1f);
        // Title only serves as a host here: its TitleManager is the MonoBehaviour that runs the
        // ScreenShot coroutines.
        MonoBehaviour scene = Player.Find<TitleManager>();
        bool captured = false, taken = false;
        // 共有用の画面は後のフレームに書かれる：知らせを受けた時にはファイルがある
        scene.StartCoroutine(ScreenShot.ICaptureScreenshot(() => captured = File.Exists(ScreenShot.FilePath)));
        // captured is set only inside the callback, so it stays false if the coroutine never calls
        // back within the 0.2 seconds.
        Player.Wait(0.2f);
        Assert.True(captured);
        scene.StartCoroutine(ScreenShot.ITakeScreenShot(() => taken = true));
        Player.Wait(0.2f);
        // エンジンが保存先（GAME_DATA_DIR）に画面の PNG を書き、読み戻せる
        string file = Path.Combine(Application.persistentDataPath, ScreenShot.FileName);
        // The texture is requested at 10 by 10, yet its height must equal Screen.height. So the
        // loaded height follows the saved PNG, not the requested size.
        Assert.Equal(Screen.height, ScreenShot.LoadScreenShot(file, 10, 10).height);
        Assert.True(taken && File.Exists(ScreenShot.FilePath));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>同じ保存のまま次のステージへ（最初の会話を閉じる）</summary>
    static void Enter(string stage)
    {
        // The console scene change keeps the current PlayerPrefs, unlike Play.Start, which gives a
        // new save folder. The 0.7 second wait lets the opening talk appear before Talk closes it.
        Player.Do("scene " + stage);
        Assert.Equal(stage, Engine.ActiveScene);
        Player.Wait(0.7f);
        Play.Talk();
    }

    /// <summary>ゲームが指すこのマシンの宛先でサーバーのスタンドインを始める</summary>
    static GameServer Server() { return GameServer.Start(System.Environment.GetEnvironmentVariable("GAME_SERVER_URL")); }

    /// <summary>
    /// Finds the named object and returns its component of type T. It is used for the ad views,
    /// whose names end in a two-digit index.
    /// </summary>
    static T Ad<T>(string name) where T : Component { return Player.Find(name).GetComponent<T>(); }

    [Fact]
    public void J77_Ads()
    {
        using GameServer server = Server();
        Play.Start(Scenes.Boot);
        Player.Wait(2f);
        // Set after boot, this overrides the served value of 50. The menu close below is then
        // expected to add exactly one interstitial.
        PlayerPrefs.SetInt("inter_rate_menu", 100);
        // シーンのバナーに合わせる物（インスペクターでカメラをつないだもの）
        Scenes.Extra = () =>
        {
            // Scenes.Extra builds the anchor, with both cameras filled in, into the scene that
            // Enter loads next.
            BannerAnchor anchor = Kit.Add<BannerAnchor>("BannerAnchor", Scenes.Current.World);
            anchor.main_camera = Player.Find("tk2dCamera").GetComponent<Camera>();
            anchor.ui_camera = Player.Find("UICamera").GetComponent<Camera>();
        };
        Enter("Garvilia_2");
        // サーバーの設定：上下のバナーはウェブビュー（サーバーのページ）、レクタングルは Nend、アイコンはウェブビュー
        WebViewObject bottom = Ad<WebViewObject>("WebViewAdBanner00"), top = Ad<WebViewObject>("WebViewAdBanner01");
        Assert.True(bottom.Visible && top.Visible);
        Assert.Equal("<html><body>広告：actkey/webview/banner/footer.php</body></html>", bottom.Page);
        // The bottom banner is checked by the page the server returned and the top one by its URL
        // under ServerExamination.BaseURL.
        Assert.Equal(ServerExamination.BaseURL + "webview/banner/header.php?os=android&aid=YOUR_APP_ID&type=banner", top.Url);
        Assert.Contains("webview/icon.php?os=android&aid=YOUR_APP_ID&type=icon&iconsize=", Ad<WebViewObject>("WebViewAdIcon00").Url);
        NendAdBanner rectangle = Ad<NendAdBanner>("NendAdRectangle00");
        Assert.False(rectangle.IsShown);
        // 上のバナーの下端：端末の縮尺（Android のスタンドインでは 1）× 高さ 50 とサーバーの toolpos 20
        Assert.Equal(Screen.height - 70f, Player.Find("BannerAnchor").transform.position.y);

        // メニューを開くとバナーを隠し、閉じると戻してインタースティシャル（読み込み済み）を出す
        int shown = NendAdInterstitial.Instance.ShownCount;
        Player.Tap("MenuBtn");
        Assert.False(bottom.Visible || top.Visible);
        Player.Tap("CloseMenuBtn");
        Assert.True(bottom.Visible && top.Visible);
        Assert.Equal(shown + 1, NendAdInterstitial.Instance.ShownCount);

        // クリアのジョイント：レクタングルを出し、バナーを隠す。クリアの記録はサーバーへ
        Scenes.Current.Door.RestrictionOff();
        Play.ThroughDoor();
        Assert.True(Player.Find("Joint").activeSelf && rectangle.IsShown);
        Assert.False(bottom.Visible || top.Visible);
        Assert.NotNull(server.WaitFor("/actkey/clear_update.php?os=android&aid=YOUR_APP_ID&clearstage=2"));

        // 買った後：課金のステージにも無料のステージにも広告は出ない
        PlayerPrefs.SetString("Charging", "true");
        foreach (string stage in new[] { "Charges_1", "Garvilia_2" })
        {
            Enter(stage);
            // A paid stage and a free stage must both show neither banner.
            Assert.False(Ad<WebViewObject>("WebViewAdBanner00").Visible || Ad<WebViewObject>("WebViewAdBanner01").Visible);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J77_Ads_of_each_network()
    {
        // i-mobile と GoodAd の設定なら、その広告を作って出す
        Play.Start("Title");
        // No server is started in this test, so these PlayerPrefs writes are the ad settings the
        // stage reads. interstitialmode takes a comma-separated list.
        foreach (string mode in new[] { "bannermode", "rectanglemode", "wallmode" }) PlayerPrefs.SetString(mode, "imobile");
        PlayerPrefs.SetString("interstitialmode", "goodad,imobile");
        Enter("Garvilia_2");
        foreach (string view in new[] { "ImobileAdBanner00", "ImobileAdBanner01", "ImobileAdRectangle00", "ImobileInterstitial", "ImobileWal" })
            Assert.NotNull(Player.Find(view));
        // Counting before and after shows that FullScreenAdShow went to GoodAdPlugin for this
        // list.
        int movies = GoodAdPlugin.ShownCount;
        AdManager.Instance.FullScreenAdShow();
        Assert.Equal(movies + 1, GoodAdPlugin.ShownCount);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J78_Hint()
    {
        // ゲームの無い場面のメニュー：ヒントを作らずに始まる
        Play.Start("Title", () => Kit.Add<AdWebViewMenu>("HintView"));
        // A short wait lets the component start before errors are checked.
        Player.Wait(0.1f);
        Assert.Empty(Engine.Errors);
        using GameServer server = Server();
        // The server is started only after the no-stage check. Boot then fetches settings such as
        // adenable before the stages load.
        Play.Start(Scenes.Boot);
        Player.Wait(2f);
        // 通しのステージ番号（灰原の 3 は 9、課金の 5 は 35）、買った後は広告なしのページ
        foreach (var (stage, charging, query) in new[] { ("Haibara_3", "", "stage=9&adenable=adon"), ("Charges_5", "true", "stage=35&adenable=adoff") })
        {
            // An empty Charging leaves the game unpaid. "true" marks it bought, which the query
            // expects to turn adenable to adoff.
            PlayerPrefs.SetString("Charging", charging);
            Enter(stage);
            Player.Tap("MenuBtn");
            Player.Tap("HintBtn");
            WebViewObject page = Ad<WebViewObject>("HintView");
            Assert.True(page.Visible && Player.Find("Hint").activeSelf);
            // The hint URL is built on ServerExamination.MiladexURL, not BaseURL, with the running
            // stage number and the ad flag.
            Assert.Equal(ServerExamination.MiladexURL + "hint.php?os=android&" + query, page.Url);
            // query.Split('=', '&')[1] takes the stage number: "stage=9&adenable=adon" splits into
            // stage, 9, adenable, adon, so the page must read ステージ 9.
            Assert.Equal("<html><body>ヒント：ステージ " + query.Split('=', '&')[1] + "</body></html>", page.Page);
            Player.Tap("HintCloseBtn");
            Assert.False(page.Visible || Player.Find("Hint").activeSelf);
        }
        Assert.Empty(Engine.Errors);
    }
}
