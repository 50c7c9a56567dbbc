/*
 * Tests the shared helpers outside the rooms: saved preferences and session values, flags, XML
 * numbers, answer checking, fades, motion components, the object pool, language choice, device
 * info, scene merging, the two endings and the choice window. Each test starts a scene with
 * Play.Start or Play.Stage and builds only the objects a component reads, often between
 * Engine.BeginBuild and EndBuild so they exist together before they start. It then moves time
 * forward with Player.Wait and checks results; most tests finish by asserting that Engine.Errors
 * is empty.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EscapeGameData;
using StandIn;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// Max is not a lamp but the count given to Flag, so Flag&lt;Lamp&gt;(Lamp.Max) tracks three
    /// flags: Red, Green and Blue.
    /// </summary>
    enum Lamp { Red, Green, Blue, Max }

    /// <summary>選択肢で問うステージ（ゲームには無い）：受け取った名前を覚える</summary>
    class AskingStage : GameManager
    {
        public string Received;
        public override void ReceiveName(string _tag, string _name) { Received = _tag + ":" + _name; }
    }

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
        // Before Flush the value is readable through MyPlayerPrefs, yet PlayerPrefs has no key.
        Assert.False(PlayerPrefs.HasKey("count"));
        MyPlayerPrefs.Flush();
        // Flushed values are stored as strings: 3 becomes "3" and true becomes "True".
        Assert.Equal("3", PlayerPrefs.GetString("count"));
        Assert.Equal("True", PlayerPrefs.GetString("sound"));
        // KeysInfo is a comma list of keys with a type suffix (_i, _f, _b, _s); it is sorted here
        // because the test does not rely on the stored order.
        Assert.Equal(new[] { "count_i", "name_s", "sound_b", "volume_f" }, PlayerPrefs.GetString("KeysInfo").Split(',').OrderBy(k => k, System.StringComparer.Ordinal));
        // 次の起動：KeysInfo の索引から型どおりに読み戻す
        typeof(MyPlayerPrefs).TypeInitializer.Invoke(null, null);
        Assert.Equal(3, MyPlayerPrefs.GetInt("count"));
        Assert.Equal(0.5f, MyPlayerPrefs.GetFloat("volume"));
        Assert.True(MyPlayerPrefs.GetBoolean("sound"));
        Assert.Equal("歩美", MyPlayerPrefs.GetString("name"));
        Assert.Equal("歩美", PublicMethod.ConvertEncoding("歩美", System.Text.Encoding.UTF8));
        // null の文字列も空として書く
        MyPlayerPrefs.SetString("memo", null);
        MyPlayerPrefs.Flush();
        // A null string is stored as "", so PlayerPrefs returns "" instead of the default "x", and
        // MyPlayerPrefs returns "" too.
        Assert.Equal(("", ""), (PlayerPrefs.GetString("memo", "x"), MyPlayerPrefs.GetString("memo")));

        Session.SetInt("部屋番号", 5);
        Assert.Equal(5, Session.GetInt("部屋番号"));
        // An unset key returns the given default, 2, or 0 when no default is given.
        Assert.Equal(2, Session.GetInt("未設定", 2));
        Assert.Equal(0, Session.GetInt("未読"));

        var flag = new Flag<Lamp>(Lamp.Max);
        // Setting Blue gives [false, false, true]; SetFlag(true) then sets all three, and clearing
        // Red leaves [false, true, true].
        flag.OnFlag(Lamp.Blue);
        Assert.Equal(new[] { false, false, true }, flag.GetFlags());
        flag.SetFlag(true);
        flag.OffFlag(Lamp.Red);
        Assert.Equal(new[] { false, true, true }, flag.GetFlags());

        // サーバーの XML の小数は端末の言語によらず点で読む
        var xml = new System.Xml.XmlDocument();
        xml.LoadXml("<game><open_door_duration>1.5</open_door_duration></game>");
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE uses a comma as its decimal separator, so a culture-dependent parse of "1.5" would
        // not give 1.5; the finally block restores the culture even when the assert fails.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Assert.Equal(1.5f, xml.FroatParse("game/open_door_duration")); }
        finally { CultureInfo.CurrentCulture = culture; }

        // Arguments are compared with the answers in order: 1 then "赤" passes, and the swapped
        // order fails.
        Assert.True(EscapeGameMethod.AnswerChecker(new object[] { 1, "赤" }, 1, "赤"));
        Assert.False(EscapeGameMethod.AnswerChecker(new object[] { 1, "赤" }, "赤", 1));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J82_Fades()
    {
        Play.Start("Title");
        // Every existing CameraFade object is removed first, so the one built below is the only
        // one in the scene.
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
        // Trans covers the screen in 0.3 s, runs the callback with "Now Loading" shown, then waits
        // 1 s before clearing; by 1.9 s in total the intensity is 0 and the caption is hidden
        // again.
        CameraFade.Trans(0.3f, () => called = true, 1f);
        Player.Wait(0.7f);
        Assert.True(called && caption.gameObject.activeSelf);
        Assert.Equal("Now Loading", caption.text);
        Player.Wait(1.2f);
        Assert.Equal(0f, overlay.intensity);
        Assert.False(caption.gameObject.activeSelf || CameraFade.IsActive);
        // The range attached to the field trans_interval has a maximum of 10.
        Assert.Equal(10f, PublicMethod.GetMyRange(typeof(CameraFade), "trans_interval").MaxF);
        Object.DestroyImmediate(cam);

        FadeManager fade = Kit.Add<FadeManager>("FadeManager");
        UISprite black = Kit.Add<UISprite>("Black", fade);
        UISprite loading = Kit.Add<UISprite>("NowLoading", fade);
        UILabel dot = Kit.Add<UILabel>("Dot", fade);
        Kit.Set(fade, "ngui", black);
        Kit.Set(fade, "nowloading", loading);
        Kit.Set(fade, "nowloading_dot", dot);
        // SetActive with an alpha sets the black sprite to that alpha; SetActive(false) hides it.
        FadeManager.SetActive(true, 0.5f);
        Assert.Equal(0.5f, black.alpha);
        FadeManager.SetActive(false);
        Assert.False(black.gameObject.activeSelf);
        FadeManager.LoadingStart();
        Player.Wait(0.5f);
        Assert.True(black.gameObject.activeSelf && loading.gameObject.activeSelf && dot.text == "...");
        FadeManager.LoadingStop();
        // Brightly runs after LoadingStop; within 0.5 s the dots are cleared to "" and both
        // sprites are hidden.
        fade.StartCoroutine(fade.Brightly(0.3f));
        Player.Wait(0.5f);
        Assert.Equal("", dot.text);
        Assert.False(black.gameObject.activeSelf || loading.gameObject.activeSelf);
        // 色の書き換えと半透明
        Color tint = Color.black;
        // SetColor(Color) replaces the black with white, and SetColor(0.5f) sets the alpha, giving
        // (1, 1, 1, 0.5); Skelton sets the sprite's alpha to 128/255, about 0.502.
        tint.SetColor(Color.white);
        tint.SetColor(0.5f);
        black.Skelton();
        Assert.Equal((new Color(1f, 1f, 1f, 0.5f), 128 / 255f), (tint, black.alpha));

        // FlushFade（MyEffect.AlphaFade）：3 秒で消えて隠れる
        FlushFade flush = Kit.Add<FlushFade>("Flush");
        SpriteRenderer[] bad = { Kit.Add<SpriteRenderer>("Bad1", flush), Kit.Add<SpriteRenderer>("Bad2", flush) };
        Kit.Set(flush, "badSprite", bad);
        // The fade lasts 3 s: at 1.5 s the alpha is about 0.5, and after 3.1 s both sprites have
        // alpha 0 and are inactive.
        flush.FadeSprite();
        Player.Wait(1.5f);
        Assert.InRange(bad[1].color.a, 0.45f, 0.55f);
        Player.Wait(1.6f);
        Assert.True(bad.All(b => b.color.a == 0f && !b.gameObject.activeSelf));
        // Channels are given on a 0–255 scale, so 255 red becomes 1.0; the resulting color has
        // alpha 0.
        flush.StartCoroutine(MyEffect.ColorFade(bad[0], 0.5f, 255f, 0f, 0f));
        Player.Wait(0.6f);
        Assert.Equal(new Color(1f, 0f, 0f, 0f), bad[0].color);
        // 現すフェードは現したまま残す
        flush.StartCoroutine(PublicMethod.AlphaLerp(bad[0], 0.2f, true));
        flush.StartCoroutine(PublicMethod.AlphaLerp(black, 0.2f, true));
        Player.Wait(0.3f);
        Assert.True(bad[0].gameObject.activeSelf && bad[0].color.a == 1f && black.gameObject.activeSelf && black.alpha == 1f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J82_Motion()
    {
        Play.Start("Title");
        // EscapeGame is added before the build, apart from the objects built between BeginBuild
        // and EndBuild.
        Kit.Add<EscapeGame>("EscapeGame");
        Engine.BeginBuild();
        SpriteRenderer water = Kit.Add<SpriteRenderer>("Water");
        var scroll = water.gameObject.AddComponent<GlobalTextureOffset>();
        // With a speed of (50, 0), after 0.5 s the x offset is between −0.26 and −0.22.
        Kit.Set(scroll, "speed", new Vector2(50f, 0f));
        var layer = water.gameObject.AddComponent<SortingLayer>();
        Kit.Set(layer, "layerName", "Front");
        Kit.Set(layer, "orderInLayer", 3);
        Transform goal = Kit.Obj("Goal").transform;
        // The goal is at x 90 and the move takes 1 s, so at 0.5 s the liner is between 40 and 50,
        // roughly halfway.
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
        // The layer name and order are applied once the build ends; setting OrderInLayer
        // afterwards updates the renderer at once.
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
        Vector3 spot = Vector3.one;
        // SetX and SetY change only their own component, so z stays 1.
        spot.SetX(2f);
        spot.SetY(3f);
        Assert.Equal(new Vector3(2f, 3f, 1f), spot);

        // 引き出し：タップで上がり、動く間は当たりが無く、もう一度で戻る
        Player.Tap("Drawer");
        // The drawer's collider is off while it moves, so taps during the 0.5-second move are
        // ignored; it is back on once the drawer reaches y 60.
        Assert.False(drawer.GetComponent<BoxCollider>().enabled);
        Player.Wait(0.6f);
        Assert.Equal(60f, drawer.transform.localPosition.y);
        Assert.True(drawer.GetComponent<BoxCollider>().enabled);
        Player.Tap("Drawer");
        Player.Wait(0.6f);
        Assert.Equal(0f, drawer.transform.localPosition.y);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J83_Pool()
    {
        Play.Start("Title");
        // プレハブ（ダメージ文字・残像・アニメーションする効果）とプール
        Engine.BeginBuild();
        var pool = Kit.Add<ObjectPool>("ObjectPool");
        var number = Kit.Add<NumberTextScript>("NumberText");
        Kit.Set(number, "label", number.gameObject.AddComponent<UILabel>());
        var gen = Kit.Add<PopupDamageGen>("DamageGen");
        Kit.Set(gen, "textobj", number.gameObject);
        var after = Kit.Add<AfterImageUni2D>("AfterImage");
        Kit.Set(after, "sprite", after.gameObject.AddComponent<SpriteRenderer>());
        var effect = Kit.Add<AnimationCompleted2D>("Effect");
        effect.anima = new[] { effect.gameObject.AddComponent<tk2dSpriteAnimator>() };
        Engine.EndBuild();

        // Each character of "12" gets its own NumberText; the first is placed at (10, 20, 0) and
        // the second at local (100, 0, 0).
        gen.Popup(new Vector2(10f, 20f), "12");
        Player.Wait(0.1f);
        NumberTextScript[] texts = gen.GetComponentsInChildren<NumberTextScript>(false);
        Assert.Equal(new[] { "1", "2" }, texts.Select(t => t.Text));
        Assert.Equal((new Vector3(10f, 20f, 0f), new Vector3(100f, 0f, 0f)), (texts[0].LocalPosition, texts[1].LocalPosition));
        // The animation-end event is called directly; after a second both texts are inactive, have
        // alpha 0, are back under the generator and have risen above y 100.
        foreach (NumberTextScript t in texts) t.Invoke("OnAnimationFinish", 0f); // アニメーションの終わりのイベント
        Player.Wait(1f);
        Assert.True(texts.All(t => !t.gameObject.activeSelf && t.Alpha == 0f && t.Parent == gen.transform));
        Assert.True(texts[0].LocalPosition.y > 100f);
        // 返したものを使い回す
        gen.Popup(Vector2.zero, "3");
        Player.Wait(0.1f);
        Assert.Equal(("3", 1f), (texts[0].Text, texts[0].Alpha));
        Assert.Equal(2, Engine.SceneObjects().Count(g => g.name == "NumberText(Clone)"));
        Assert.False(new List<GameObject> { texts[0].gameObject }.IsEqual(texts.Select(t => t.gameObject).ToList()));

        // The after-image lives 0.5 s: at 0.3 s its alpha is between 0.3 and 0.5 and its position
        // is unchanged; by 0.6 s it is inactive.
        var image = ObjectPool.GetGameObject(after.gameObject).GetComponent<AfterImageUni2D>();
        image.StartUp(new Vector3(5f, 5f, 0f), 0.5f, gen.transform);
        Player.Wait(0.3f);
        Assert.InRange(image.AfterImage.color.a, 0.3f, 0.5f);
        Assert.Equal(new Vector3(5f, 5f, 0f), image.LocalPosition);
        Player.Wait(0.3f);
        Assert.False(image.gameObject.activeSelf);

        bool ended = false;
        var fx = ObjectPool.GetGameObject(effect.gameObject).GetComponent<AnimationCompleted2D>();
        // With a callback, the effect both calls it and deactivates within 0.1 s; the next call
        // passes no callback, so ended stays false.
        fx.StartUp(gen.transform, Vector3.one, () => ended = true);
        Player.Wait(0.1f);
        Assert.True(ended && !fx.gameObject.activeSelf);
        ended = false;
        ObjectPool.GetGameObject(effect.gameObject).GetComponent<AnimationCompleted2D>().StartUp(gen.transform, Vector3.one);
        Player.Wait(0.1f);
        Assert.False(ended || fx.gameObject.activeSelf);

        // 余った控えは間引く
        Player.Wait(1f);
        // With "期待値" set to 1, PoolCheck removes spare clones until one NumberText clone is left.
        Kit.Set(pool, "期待値", 1);
        ObjectPool.PoolCheck();
        Player.Wait(0.1f);
        Assert.Equal(1, Engine.SceneObjects().Count(g => g.name == "NumberText(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J84_Language()
    {
        Play.Start("Title");
        // With the device language set to English, the popup lists every known language and starts
        // on English; choosing items[0] switches to Japanese.
        Localization.language = "English"; // 端末の言語
        UIPopupList popup = Kit.Add<LanguageSelection>("Language").GetComponent<UIPopupList>();
        Player.Wait(0.1f);
        Assert.Equal(Localization.knownLanguages, popup.items);
        Assert.Equal(("English", "English"), (popup.value, Localization.language));
        popup.value = popup.items[0]; // 一覧から選ぶ
        Assert.Equal("Japanese", Localization.language);
    }

    [Fact]
    public void J85_Device()
    {
        Play.Start(Scenes.Boot);
        Player.Wait(2f);
        Assert.Contains("インストールチェック-----終了", Engine.Log);
        // Java 側の無いブリッジ：dpi は 0 と答える → 既定の比率、タブレットではない
        Assert.Equal((0, 1f, 1f, false), (DeviceInfo.Dpi, DeviceInfo.DpiRatio, DeviceInfo.WebDpiRatio, DeviceInfo.IsTablet));
        Kit.Add<GPush>("GPush");
        Player.Wait(0.1f);
        Assert.Contains("=========================== GencyManager.GetAID ()", Engine.Log);
        Assert.Null(GencyManager.GetAID());
        // Errors starting with "Error: LoadXML" are allowed; any other error fails the test.
        Assert.Empty(Engine.Errors.FindAll(e => !e.StartsWith("Error: LoadXML")));
    }

    [Fact]
    public void J86_Merge()
    {
        Play.Start("Title");
        Player.Wait(0.5f);
        TitleManager title = Player.Find<TitleManager>();
        Engine.BeginBuild();
        Kit.Obj("_overlay");
        var merger = Kit.Add<SceneMerger>("SceneMerger");
        merger.content_list.Add(new SceneContent("Title", true));
        merger.content_list.Add(new SceneContent("Boot", false));
        var resources = Kit.Add<ResourceManager>("ResourceManager");
        Engine.EndBuild();
        // _overlay is already gone by the end of the build.
        Assert.Null(GameObject.Find("_overlay"));
        Player.Wait(0.1f);
        // 印の付いたシーンだけを足す：前のシーンの物は残る
        Assert.Contains("[scene] Title (additive)", Engine.Log);
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[scene] Boot"));
        Assert.Equal("Title", Engine.ActiveScene);
        Assert.Equal(2, Engine.SceneObjects().Count(g => g.GetComponent<TitleManager>() != null));
        Assert.True(title != null && merger != null);
        // ResourceManager はシーンを替えても残る
        Player.Do("scene Title");
        // After the scene reload the merger compares equal to null, meaning it was destroyed, but
        // the ResourceManager survives; it is then destroyed by hand so later tests do not see it.
        Assert.True(resources != null && merger == null);
        Object.DestroyImmediate(resources.gameObject);
    }

    [Fact]
    public void J87_Ends()
    {
        Play.Start("Title");
        // Pre-filled so the test can check that BadEnd deletes it.
        PlayerPrefs.SetString("FromToTrueEnd", "true");
        var bad = Kit.Add<BadEnd>("BadEnd");
        UISprite black = Kit.Add<UISprite>("Fade", bad);
        black.gameObject.AddComponent<BoxCollider>();
        black.gameObject.SetActive(false);
        Kit.Set(bad, "fadeSprite", black);
        Player.Wait(0.1f);
        // The bad end sets FromToBadEnd, removes FromToTrueEnd and logs a send ending in
        // clearstage=21.
        Assert.Equal("true", PlayerPrefs.GetString("FromToBadEnd"));
        Assert.False(PlayerPrefs.HasKey("FromToTrueEnd"));
        Assert.Contains(Engine.Log, l => l.StartsWith("ログ送信---->http://127.0.0.1:") && l.EndsWith("&clearstage=21"));
        Player.Wait(2.5f);
        // After 2.5 s the black sprite is still active but has alpha 0, and its collider is off,
        // so it no longer blocks taps.
        Assert.True(black.gameObject.activeSelf && black.alpha == 0f && !black.GetComponent<BoxCollider>().enabled);

        var good = Kit.Add<TrueEnd>("TrueEnd");
        UILabel label = Kit.Add<UILabel>("Label", good);
        Kit.Set(good, "fadeSprite", black);
        Kit.Set(good, "label", label);
        black.alpha = 1f;
        Player.Wait(0.1f);
        Assert.Equal("その後、俺が未来を見ることは…\n2度と無くなった。", label.text);
        // The true end sets isTrueEnd and FromToTrueEnd, removes FromToBadEnd, and reports
        // clearstage=20.
        Assert.Equal(("true", "true"), (PlayerPrefs.GetString("isTrueEnd"), PlayerPrefs.GetString("FromToTrueEnd")));
        Assert.False(PlayerPrefs.HasKey("FromToBadEnd"));
        Assert.Contains(Engine.Log, l => l.EndsWith("&clearstage=20"));
        // 字幕を消してから黒を消す
        good.FadeOutLabelAndSprite();
        // The label is gone by 2.3 s while the black sprite is still shown; the sprite is hidden
        // only after another 1.3 s.
        Player.Wait(2.3f);
        Assert.False(label.gameObject.activeSelf);
        Assert.True(black.gameObject.activeSelf);
        Player.Wait(1.3f);
        Assert.False(black.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J88_Choose()
    {
        Play.Stage("Garvilia_1");
        Player.Tap("TutorialCloseBtn");
        ChooseWindow window = EscapeGame.Instance.ChooseWindow;
        Assert.False(window.gameObject.activeSelf);
        GameObject holder = Kit.Obj("AskingStage");
        holder.SetActive(false);
        // The window's result goes to EscapeGame.Instance.GameManager, so replacing it with
        // AskingStage captures the chosen answer.
        EscapeGame.Instance.GameManager = holder.AddComponent<AskingStage>();
        // ステージが選択肢を書いて窓を出す
        string[] choices = { "赤", "青", "黄" };
        for (int i = 0; i < 3; i++) window.Label[i].text = choices[i];
        window.ActiveOn();
        // ChooseAnswer1 is the second button, so the window reports "青" with the tag "Choosing"
        // and then closes itself.
        Player.Tap("ChooseAnswer1");
        Assert.Equal("Choosing:青", holder.GetComponent<AskingStage>().Received);
        Assert.False(window.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
