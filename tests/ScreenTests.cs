/*
 * Walks the screens outside the stages: boot without a server, the title buttons, the opening talk
 * and stage select with its locks and pages. It also covers the paid room and its store, both
 * endings, the result screen and the ending gallery. Each test starts from a fresh save through
 * Play.Start or Play.Stage and writes PlayerPrefs to set up progress. It then taps named objects
 * and checks the active scene, labels and Engine.OpenedUrls. TalkTo and ThroughTheDoor finish a
 * conversation or a stage without solving its puzzle.
 */
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void J01_Boot()
    {
        Play.Start(Scenes.Boot);
        Player.Wait(2f);
        Assert.Equal("Title", Engine.ActiveScene);
        // サーバーに届かない：設定は既定値
        Assert.Equal("adon", PlayerPrefs.GetString("adenable", ""));
        Assert.Equal("nend", PlayerPrefs.GetString("bannermode", ""));
        Assert.Equal(15, PlayerPrefs.GetInt("toolpos", 0));
        Assert.Equal(30, PlayerPrefs.GetInt("inter_rate_menu", 0));
        // Errors that start with "Error: LoadXML" are expected from the failed settings download
        // and filtered out. Any other error fails the test.
        Assert.Empty(Engine.Errors.FindAll(e => !e.StartsWith("Error: LoadXML")));
    }

    [Fact]
    public void J02_Title()
    {
        Play.Start("Title");
        Player.Wait(1f);
        Player.Tap("EluaBtn");
        Player.Tap("InqBtn");
        // The two links must open in tap order and equal TitleManager.URL's values.
        Assert.Equal(new[] { TitleManager.URL.Elua, TitleManager.URL.Inq }, Engine.OpenedUrls);
        Player.Tap("StartBtn");
        Player.Wait(1.5f);
        Assert.Equal("Opening", Engine.ActiveScene);

        foreach (var (button, scene) in new[] { ("SelectBtn", "StageSelect"), ("EndingBtn", "Ending") })
        {
            // Each button gets a fresh Title start because the previous tap has already left the
            // scene.
            Play.Start("Title");
            Player.Wait(1f);
            Player.Tap(button);
            Player.Wait(1.5f);
            Assert.Equal(scene, Engine.ActiveScene);
        }
    }
}

public class ScreenFlowTests
{
    /// <summary>
    /// Shown reads UIWidget.enabled and Open reads Collider.enabled, so a button counts as open
    /// when it can take taps.
    /// </summary>
    static bool Shown(string name) => Player.Find(name).GetComponent<UIWidget>().enabled;

    static bool Open(string name) => Player.Find(name).GetComponent<Collider>().enabled;

    /// <summary>会話を読み終えて閉じると、フェードして次の場面へ</summary>
    static void TalkTo(string scene)
    {
        Play.Talk();
        Player.Wait(1f);
        Assert.Equal(scene, Engine.ActiveScene);
    }

    [Fact]
    public void J03_Opening()
    {
        Play.Start("Opening");
        Player.Wait(1f);
        Assert.Equal("Opening「オープニング」1/12", Scenes.TextWindowText());
        SpriteRenderer basement = Player.Find("op_bg_02").GetComponent<SpriteRenderer>();
        while (Scenes.TextWindowText() != "Opening「オープニング」11/12") Player.Tap("UIActionBtn");
        // 10 番（0 から数えて）の行で暗くなり、地下室の絵に替わって明ける
        Assert.False(basement.enabled);
        // The 1.2 seconds cover the fade out, the swap to the basement picture and the fade back
        // in. Alpha 0 confirms that the fade has cleared.
        Player.Wait(1.2f);
        Assert.True(basement.enabled);
        Assert.Equal(0f, Player.Find("Fade").GetComponent<UISprite>().alpha);
        // 明けると次の行へ進む
        Assert.Equal("Opening「オープニング」12/12", Scenes.TextWindowText());
        TalkTo("StageSelect");
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J04_Stage_select()
    {
        Play.Start("StageSelect");
        Player.Wait(1f);
        // With Ayumi_1 and Ayumi_2 cleared, the Ayumi window should open button 3 and leave button
        // 4 gray and closed, while the Garvilia window keeps its second button closed.
        PlayerPrefs.SetString("Ayumi_1", "Clear");
        PlayerPrefs.SetString("Ayumi_2", "Clear");
        // 他の部屋のクリアでは開かない
        Player.Do("press SelectManager.CallSelectWindow ShowGarviliaRoomWindow");
        Assert.Equal("コナンの部屋", Player.Find("SelectWindowLabel").GetComponent<UILabel>().text);
        Assert.False(Open("SelectBtn_2"));
        Assert.False(Shown("ClearMark1"));
        Player.Do("press SelectManager.CallSelectWindow ShowAyumiRoomWindow");
        Assert.Equal("歩美の部屋", Player.Find("SelectWindowLabel").GetComponent<UILabel>().text);
        Assert.True(Open("SelectBtn_3"));
        Assert.Equal(Color.gray, Player.Find("SelectBtn_4").GetComponent<UI2DSprite>().color);
        Assert.False(Open("SelectBtn_4"));
        Assert.True(Shown("ClearMark2"));
        Assert.False(Shown("ClearMark3"));
        // ページ送り：5 ページ、端で止まる
        UILabel pager = Player.Find("PagerLabel").GetComponent<UILabel>();
        // Five right taps from the first page run past the last of five pages, so the pager stays
        // on the fifth dot. One left tap then moves it back to the fourth.
        for (int i = 0; i < 5; i++) Player.Tap("RightScrollBtn");
        Assert.Equal("◯◯◯◯●", pager.text);
        Player.Tap("LeftScrollBtn");
        Assert.Equal("◯◯◯●◯", pager.text);
        // The locked SelectBtn_4 is pressed first and must do nothing, so the scene that loads
        // comes from SelectBtn_3.
        Player.Do("press SelectManager.GoToStage SelectBtn_4");
        Player.Do("press SelectManager.GoToStage SelectBtn_3");
        Player.Wait(1f);
        Assert.Equal("Ayumi_3", Engine.ActiveScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J05_Charged_room()
    {
        Play.Start("StageSelect");
        Player.Wait(1f);
        Player.Tap("ShowMainRoomWindow");
        Assert.True(Player.Find("ChargingWindow").activeSelf);
        // Before purchase, tapping the main room opens the charging window with its price label.
        Assert.Equal("¥120", Player.Find("PriceLabel").GetComponent<UILabel>().text);
        // ストアは払っていないと答える：部屋は閉じたまま
        Player.Tap("BuyBtn");
        // The store answers unpaid, so buy and restore both log failure messages and Charging
        // stays empty.
        Player.Tap("RestoreBtn");
        Assert.Contains("購入に失敗しました。", Engine.Log);
        Assert.Contains("復元に失敗しました。", Engine.Log);
        Assert.Equal("", PlayerPrefs.GetString("Charging"));
        Player.Tap("ChargingCloseBtn");
        Player.Do("press SelectManager.CallSelectWindow ShowMainRoomWindow");
        Player.Tap("ShowMainRoomWindow");
        // Neither CallSelectWindow nor a direct scene command opens the locked room: the select
        // window stays hidden and StageSelect stays active.
        Assert.False(Player.Find("SelectWindow").activeSelf);
        Player.Do("scene Charges_1");
        Assert.Equal("StageSelect", Engine.ActiveScene);

        var paid = typeof(BillingStore).GetField("paid", BindingFlags.NonPublic | BindingFlags.Static);
        // paid is a private static field reached by reflection. The finally block resets it, so
        // later tests see an unpaid store even if the tap throws.
        paid.SetValue(null, true);
        try { Player.Tap("BuyBtn"); }
        finally { paid.SetValue(null, false); }
        Assert.Equal("true", PlayerPrefs.GetString("Charging"));
        Assert.False(Player.Find("ChargingWindow").activeSelf);
        // After the purchase both lock marks hide, the thirtieth label reads 30, MainSelectBtn_2
        // stays closed and MainSelectBtn_1 loads Charges_1.
        Assert.False(Player.Find("MainRoomLockMark").activeSelf);
        Assert.False(Player.Find("MainLockMark30").activeSelf);
        Player.Tap("ShowMainRoomWindow");
        Assert.Equal("メインルーム", Player.Find("SelectWindowLabel").GetComponent<UILabel>().text);
        Assert.Equal("30", Player.Find("MainSelectBtn_30Label").GetComponent<UILabel>().text);
        Assert.False(Open("MainSelectBtn_2"));
        Player.Tap("MainSelectBtn_1");
        Player.Wait(1f);
        Assert.Equal("Charges_1", Engine.ActiveScene);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>ドアを開けて奥へ（鍵はここでは直接開ける）</summary>
    static void ThroughTheDoor()
    {
        Scenes.Current.Door.RestrictionOff();
        Play.ThroughDoor();
    }

    [Fact]
    public void J06_Ending1()
    {
        Play.Stage("Ayumi_6");
        // Stages 1 to 5 of all five rooms and stage 6 of every room but Ayumi are marked clear.
        // Finishing Ayumi_6 then completes the set, so its Next leads to Ending1.
        foreach (string who in new[] { "Garvilia", "Haibara", "Genta", "Mituhiko", "Ayumi" })
            for (int n = 1; n <= 5; n++) PlayerPrefs.SetString(who + "_" + n, "Clear");
        foreach (string who in new[] { "Garvilia", "Haibara", "Genta", "Mituhiko" }) PlayerPrefs.SetString(who + "_6", "Clear");
        ThroughTheDoor();
        Player.Tap("NextBtn");
        Player.Wait(1f);
        Assert.Equal("Ending1", Engine.ActiveScene);
        Assert.Equal("Ending「エンディング1」1/12", Scenes.TextWindowText());
        Assert.True(Scenes.Current.Door.IsOpenDoor);
        while (Scenes.TextWindowText() != "Ending「エンディング1」12/12") Player.Tap("UIActionBtn");
        // 11 番（0 から数えて）の行で揺れてドアが閉まる
        Assert.True(Player.Find("UICamera").GetComponent<Animation>().isPlaying);
        Assert.True(Player.Find("Room").GetComponent<Animation>().isPlaying);
        Assert.False(Scenes.Current.Door.IsOpenDoor);
        TalkTo("StageSelect");
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J07_Ending2_and_Result()
    {
        Play.Stage("Charges_30");
        ThroughTheDoor();
        // Clearing Charges_30 leads to Ending2 within three seconds, with no Next tap.
        Player.Wait(3f);
        Assert.Equal("Ending2", Engine.ActiveScene);
        Player.Wait(0.5f);
        Assert.Equal("Ending「エンディング2」1/2", Scenes.TextWindowText());
        TalkTo("Result");
        Player.Tap("SelectBtn");
        Player.Wait(1f);
        Assert.Equal("StageSelect", Engine.ActiveScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J08_Ending_gallery()
    {
        // Boot runs first so that reviewurl has been written before ReviewBtn opens it.
        Play.Start(Scenes.Boot);
        Player.Wait(2f);
        Player.Tap("EndingBtn");
        Player.Wait(1.5f);
        Assert.Equal("Ending", Engine.ActiveScene);
        Player.Wait(1f);
        Assert.Equal(0f, Player.Find("FadeSprite").GetComponent<UI2DSprite>().alpha);
        Assert.True(Player.Find("Font").GetComponent<Animation>().isPlaying);
        Player.Tap("ReviewBtn");
        Player.Tap("ReportBtn");
        Assert.Equal(PlayerPrefs.GetString("reviewurl", null), Engine.OpenedUrls[0]);
        Assert.StartsWith("mailto:support@", Engine.OpenedUrls[1]);
        // Tapping Review also writes ReviewFin as "Fin" into the save.
        Assert.Equal("Fin", PlayerPrefs.GetString("ReviewFin"));
        Player.Tap("TitleBtn");
        Player.Wait(1.5f);
        Assert.Equal("Title", Engine.ActiveScene);
        Assert.Empty(Engine.Errors.FindAll(e => !e.StartsWith("Error: LoadXML")));
    }
}
