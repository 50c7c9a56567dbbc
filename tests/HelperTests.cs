using System.Linq;
using EscapeGameData;
using StandIn;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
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

    [Fact]
    public void J82_Fades()
    {
        Play.Start("Title");
        foreach (GameObject g in Engine.SceneObjects().Where(g => g.GetComponent<CameraFade>() != null).ToList()) Object.DestroyImmediate(g);
        GameObject cam = Kit.Obj("CameraFade");
        TextMesh caption = Kit.Add<TextMesh>("Loading", cam.transform);
        caption.gameObject.SetActive(false);
        ScreenOverlay overlay = cam.AddComponent<ScreenOverlay>();
        cam.AddComponent<CameraFade>();
        Player.Wait(0.1f);
        // 覆う：画面と字幕の濃さが一緒に上がる
        CameraFade.Start(CameraFade.Mode.In, 1f);
        Player.Wait(0.5f);
        Assert.InRange(overlay.intensity, 0.4f, 0.6f);
        Assert.Equal(overlay.intensity, caption.color.a);
        Player.Wait(0.6f);
        Assert.Equal(1f, overlay.intensity);
        Assert.False(CameraFade.IsActive);
        // 覆って字幕を出し、処理をして、待ってから明ける
        bool called = false;
        CameraFade.Trans(0.3f, () => called = true, 1f);
        Player.Wait(0.7f);
        Assert.True(called && caption.gameObject.activeSelf);
        Assert.Equal("Now Loading", caption.text);
        Player.Wait(1.2f);
        Assert.Equal(0f, overlay.intensity);
        Assert.False(caption.gameObject.activeSelf || CameraFade.IsActive);
        Object.DestroyImmediate(cam);

        FadeManager fade = Kit.Add<FadeManager>("FadeManager");
        UISprite black = Kit.Add<UISprite>("Black", fade);
        UISprite loading = Kit.Add<UISprite>("NowLoading", fade);
        UILabel dot = Kit.Add<UILabel>("Dot", fade);
        Kit.Set(fade, "ngui", black);
        Kit.Set(fade, "nowloading", loading);
        Kit.Set(fade, "nowloading_dot", dot);
        FadeManager.SetActive(true, 0.5f);
        Assert.Equal(0.5f, black.alpha);
        FadeManager.SetActive(false);
        Assert.False(black.gameObject.activeSelf);
        FadeManager.LoadingStart();
        Player.Wait(0.5f);
        Assert.True(black.gameObject.activeSelf && loading.gameObject.activeSelf && dot.text == "...");
        FadeManager.LoadingStop();
        fade.StartCoroutine(fade.Brightly(0.3f));
        Player.Wait(0.5f);
        Assert.Equal("", dot.text);
        Assert.False(black.gameObject.activeSelf || loading.gameObject.activeSelf);

        // FlushFade（MyEffect.AlphaFade）：3 秒で消えて隠れる
        FlushFade flush = Kit.Add<FlushFade>("Flush");
        SpriteRenderer[] bad = { Kit.Add<SpriteRenderer>("Bad1", flush), Kit.Add<SpriteRenderer>("Bad2", flush) };
        Kit.Set(flush, "badSprite", bad);
        flush.FadeSprite();
        Player.Wait(1.5f);
        Assert.InRange(bad[1].color.a, 0.45f, 0.55f);
        Player.Wait(1.6f);
        Assert.True(bad.All(b => b.color.a == 0f && !b.gameObject.activeSelf));
        flush.StartCoroutine(MyEffect.ColorFade(bad[0], 0.5f, 255f, 0f, 0f));
        Player.Wait(0.6f);
        Assert.Equal(new Color(1f, 0f, 0f, 0f), bad[0].color);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J82_Motion()
    {
        Play.Start("Title");
        Kit.Add<EscapeGame>("EscapeGame");
        Engine.BeginBuild();
        SpriteRenderer water = Kit.Add<SpriteRenderer>("Water");
        var scroll = water.gameObject.AddComponent<GlobalTextureOffset>();
        Kit.Set(scroll, "speed", new Vector2(50f, 0f));
        var layer = water.gameObject.AddComponent<SortingLayer>();
        Kit.Set(layer, "layerName", "Front");
        Kit.Set(layer, "orderInLayer", 3);
        Transform goal = Kit.Obj("Goal").transform;
        goal.position = new Vector3(90f, 0f, 0f);
        var liner = Kit.Add<ObjectLiner>("Liner");
        Kit.Set(liner, "target_obj", goal);
        Kit.Set(liner, "time", 1f);
        bool arrived = false;
        liner.GetComponent<AddEventDelegate>()._event.Add(new EventDelegate(() => arrived = true));
        var drawer = Kit.Add<MovePosition>("Drawer");
        drawer.gameObject.AddComponent<BoxCollider>();
        Kit.Set(drawer, "targetPos", new Vector3(0f, 60f, 0f));
        Kit.Set(drawer, "移動時間", 0.5f);
        var auto = Kit.Add<AnimatorAutoLayer>("Door");
        Kit.Set(auto, "animator", auto.GetComponent<Animator>());
        Kit.Set(auto, "state", "Open");
        Engine.EndBuild();
        Assert.Equal(("Front", 3), (water.sortingLayerName, water.sortingOrder));
        layer.OrderInLayer = 7;
        Assert.Equal(7, water.sortingOrder);

        Player.Wait(0.5f);
        Assert.Equal("Open", auto.GetComponent<Animator>().State);
        Assert.InRange(Kit.Get<float>(scroll, "offset_x"), -0.26f, -0.22f);
        Assert.InRange(liner.transform.position.x, 40f, 50f);
        Player.Wait(0.6f);
        Assert.True(arrived && !liner.enabled);
        Assert.Equal(goal.position, liner.transform.position);

        // 引き出し：タップで上がり、動く間は当たりが無く、もう一度で戻る
        Player.Tap("Drawer");
        Assert.False(drawer.GetComponent<BoxCollider>().enabled);
        Player.Wait(0.6f);
        Assert.Equal(60f, drawer.transform.localPosition.y);
        Assert.True(drawer.GetComponent<BoxCollider>().enabled);
        Player.Tap("Drawer");
        Player.Wait(0.6f);
        Assert.Equal(0f, drawer.transform.localPosition.y);
        Assert.Empty(Engine.Errors);
    }
}
