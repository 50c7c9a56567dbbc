using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class HelperTests
{
    enum Lamp { Red, Green, Blue, Max }

    [Fact]
    public void J81_SavedData()
    {
        Play.Start("Title");
        // 書くのは Flush のとき：値はそれまで表だけにある
        MyPlayerPrefs.SetInt("count", 3);
        MyPlayerPrefs.SetFloat("volume", 0.5f);
        MyPlayerPrefs.SetBoolean("sound", true);
        MyPlayerPrefs.SetString("name", "歩美");
        Assert.Equal(3, MyPlayerPrefs.GetInt("count"));
        Assert.False(PlayerPrefs.HasKey("count"));
        MyPlayerPrefs.Flush();
        Assert.Equal("3", PlayerPrefs.GetString("count"));
        Assert.Equal("True", PlayerPrefs.GetString("sound"));
        Assert.Equal(new[] { "count_i", "name_s", "sound_b", "volume_f" }, PlayerPrefs.GetString("KeysInfo").Split(',').OrderBy(k => k, System.StringComparer.Ordinal));
        // 次の起動：KeysInfo の索引から型どおりに読み戻す
        typeof(MyPlayerPrefs).TypeInitializer.Invoke(null, null);
        Assert.Equal(3, MyPlayerPrefs.GetInt("count"));
        Assert.Equal(0.5f, MyPlayerPrefs.GetFloat("volume"));
        Assert.True(MyPlayerPrefs.GetBoolean("sound"));
        Assert.Equal("歩美", MyPlayerPrefs.GetString("name"));

        Session.SetInt("部屋番号", 5);
        Assert.Equal(5, Session.GetInt("部屋番号"));
        Assert.Equal(2, Session.GetInt("J81未設定", 2));

        var flag = new Flag<Lamp>(Lamp.Max);
        flag.OnFlag(Lamp.Blue);
        Assert.Equal(new[] { false, false, true }, flag.GetFlags());
        flag.SetFlag(true);
        flag.OffFlag(Lamp.Red);
        Assert.Equal(new[] { false, true, true }, flag.GetFlags());

        Assert.True(EscapeGameMethod.AnswerChecker(new object[] { 1, "赤" }, 1, "赤"));
        Assert.False(EscapeGameMethod.AnswerChecker(new object[] { 1, "赤" }, "赤", 1));
        Assert.Empty(Engine.Errors);
    }
}
