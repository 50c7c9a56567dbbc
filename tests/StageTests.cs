using StandIn;
using UnityEngine;
using Xunit;

/// <summary>どのステージでも使う仕組み（Garvilia_1 で）</summary>
public class StageTests
{
    [Fact]
    public void J09_Stage_start()
    {
        Play.Start("Garvilia_1");
        Player.Wait(0.3f);
        // 最初の会話は出ているが、フェードインが終わるまで入力は遮られる
        Assert.Equal("Garvilia_1「ステージ開始イベント」1/2", Scenes.TextWindowText());
        Player.Tap("UIActionBtn");
        Player.Wait(1.5f);
        Assert.Equal("Garvilia_1「ステージ開始イベント」1/2", Object.FindObjectOfType<Serif>().WordsText.text);
        Play.Talk();
        // ステージ 1 はチュートリアルを一度だけ出す
        Assert.True(Player.Find("Tutorial").activeSelf);
        Assert.Equal("true", PlayerPrefs.GetString("isShowTutorial"));
        Player.Tap("TutorialNextBtn");
        Assert.True(Player.Find("TutorialBackBtn").activeSelf);
        Assert.False(Player.Find("TutorialNextBtn").activeSelf);
        Player.Tap("TutorialCloseBtn");
        Assert.False(Player.Find("Tutorial").activeSelf);
        Player.Do("scene Garvilia_1");
        Player.Wait(1f);
        Play.Talk();
        Assert.False(Player.Find("Tutorial").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J10_Dialogue()
    {
        Play.Start("Garvilia_1", () => Scenes.Point<TapSerifPoint2D>("FireExtinguisher", null, p => p.SendAction));
        Player.Wait(1f);
        Serif serif = Object.FindObjectOfType<Serif>();
        Assert.Equal("Garvilia_1「ステージ", serif.WordsText.text);
        Player.Tap("UIActionBtn");
        Assert.Equal("Garvilia_1「ステージ開始イベント」1/2", serif.WordsText.text);
        Player.Tap("UIActionBtn");
        Assert.Equal("Garvilia_1「ステージ開始イベント」2/2", serif.CharaSerif);
        Assert.Equal("閉じる", Player.Find("UIActionBtnLabel").GetComponent<UILabel>().text);
        Player.Tap("UIActionBtn");
        Assert.Null(Scenes.TextWindowText());
        Player.Tap("TutorialCloseBtn");
        // 話す場所をタップすると、その物の会話が出る
        Player.Tap("FireExtinguisher");
        Assert.Equal("Garvilia_1「消化器アップ」1/2", Scenes.TextWindowText());
        Assert.Empty(Engine.Errors);
    }

    static Vector3 Pos(string name) => Player.Find(name).transform.localPosition;

    [Fact]
    public void J11_Walls()
    {
        Play.Stage("Garvilia_1");
        Player.Tap("TutorialCloseBtn");
        Player.Tap("RightArrow");
        Assert.Equal(Vector3.zero, Pos("Wall1"));
        Player.Tap("LeftArrow");
        Player.Tap("LeftArrow");
        Assert.Equal(Vector3.zero, Pos("Wall7"));
        // やり直すと正面の壁から
        Player.Do("scene Garvilia_1");
        Player.Wait(0.7f);
        Play.Talk();
        Player.Tap("RightArrow");
        Assert.Equal(Vector3.zero, Pos("Wall1"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J12_Close_ups()
    {
        Play.Stage("Garvilia_1", () =>
        {
            Scenes.Point<ZoomPoint2D>("BG_Tenkey", null, p => p.OnPressObject);
            Kit.Set(Scenes.Point<ZoomPoint2D>("BG_Shelf", null, p => p.OnPressObject), "アップ制限", 2);
            Scenes.Point<ZoomPoint>("BG_Desk");
            Scenes.Up("UpTenkey");
            Scenes.Up("UpShelf");
            Scenes.Up("UpDesk");
        });
        Player.Tap("TutorialCloseBtn");
        Player.Tap("BG_Shelf");
        Assert.Null(GameObject.Find("UpShelf"));
        Player.Tap("BG_Tenkey");
        Assert.NotNull(GameObject.Find("UpTenkey"));
        Assert.Equal("閉じる", Player.Find("UIActionBtnLabel").GetComponent<UILabel>().text);
        Player.Tap("UIActionBtn");
        Assert.Null(GameObject.Find("UpTenkey"));
        Player.Tap("BG_Desk");
        Assert.NotNull(GameObject.Find("UpDesk"));
        Player.Tap("ZoomCloseBtn");
        Assert.Null(GameObject.Find("UpDesk"));
        // 閉じるボタンの後、少しすると UI はまた押せる
        Player.Wait(0.3f);
        Player.Tap("RightArrow");
        Assert.Equal(Vector3.zero, Pos("Wall1"));
        Assert.Empty(Engine.Errors);
    }
}
