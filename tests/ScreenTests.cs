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
        Assert.Empty(Engine.Errors.FindAll(e => !e.StartsWith("Error: LoadXML")));
    }

    [Fact]
    public void J02_Title()
    {
        Play.Start("Title");
        Player.Wait(1f);
        Player.Tap("EluaBtn");
        Player.Tap("InqBtn");
        Assert.Equal(new[] { TitleManager.URL.Elua, TitleManager.URL.Inq }, Engine.OpenedUrls);
        Player.Tap("StartBtn");
        Player.Wait(1.5f);
        Assert.Equal("Opening", Engine.ActiveScene);

        foreach (var (button, scene) in new[] { ("SelectBtn", "StageSelect"), ("EndingBtn", "Ending") })
        {
            Play.Start("Title");
            Player.Wait(1f);
            Player.Tap(button);
            Player.Wait(1.5f);
            Assert.Equal(scene, Engine.ActiveScene);
        }
    }
}
