/*
 * Exercises each keypad kind end to end. Each test sets up a scene in a lambda that places a
 * keypad with Keys and fills its fields by name through Kit.Set, then drives it with Player taps
 * and waits. Success is read from the door flag. Sprites, labels and colliders are inspected to
 * check lamps, displays and which buttons stay pressable. Timed effects are checked after
 * Player.Wait, so each wait must outlast the effect. Most tests end by asserting that
 * Engine.Errors is empty, so a keypad that logs an error fails even when the puzzle is solved.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>キーパッドと装置：入力を受け、答えと比べ、ステージに知らせる</summary>
public class KeypadTests
{
    /// <summary>
    /// Tests treat the current scene door's IsRestriction flag turning true as the stage accepting
    /// a correct answer.
    /// </summary>
    static bool Unlocked => Scenes.Current.Door.IsRestriction;

    /// <summary>
    /// Reads the UISprite names of name0 to name(n-1) through Keys.Sprite, in order. For example,
    /// Sprites("Display", 3) gives the three display sprites.
    /// </summary>
    static string[] Sprites(string name, int n) => Enumerable.Range(0, n).Select(i => Keys.Sprite(name + i)).ToArray();

    /// <summary>
    /// Builds n bare Sprite objects named name0 onward, so fields that take Sprite arrays can be
    /// filled and later checked by name.
    /// </summary>
    static Sprite[] Images(string name, int n) => Enumerable.Range(0, n).Select(i => new Sprite { name = name + i }).ToArray();

    [Fact]
    public void J16_Tenkey()
    {
        // 数字：OK ボタンで答え合わせ。正解はステージへ、ボタンと OK は押せなくなりランプが点く
        Play.Stage("Charges_11", () => Kit.Set(Keys.Number(4, 1, 7), "テンキーにランプがあるか", "ある"));
        // Number(4, 1, 7) gives three up buttons counting 0 to 9. Key1 is pressed once here, then
        // Key0 four times and Key2 seven times, making 4, 1, 7.
        Keys.Enter("Tenkey", "Key1");
        Keys.Tap("Key0", 4);
        Keys.Tap("Key2", 7);
        // This pad was built with ok = true, so nothing is checked until OK is pressed.
        Assert.False(Unlocked);
        Player.Tap("OK");
        Assert.True(Unlocked);
        // The checks below run 0.2 s later, so whatever the pad does on success must be done by
        // then.
        Player.Wait(0.2f);
        Assert.Equal(new[] { "num4", "num1", "num7" }, Sprites("Display", 3));
        Assert.False(Keys.Pressable("Key0") || Keys.Pressable("OK"));
        Assert.Equal("tenkey_open_on", Keys.Sprite("tenkeyOkLamp"));
        Assert.Empty(Engine.Errors);

        // かな（文字列で比べる）：押すたびに答え合わせ
        Play.Stage("Charges_11", () =>
        {
            // Two digits count up to 2 over kana a, i, u. There is no OK button, so every press is
            // checked, and both displays start on kana_a.
            KanaTenkey kana = Keys.Counter<KanaTenkey>(2, 2, false);
            Kit.Set(kana, "type", "文字列");
            Kit.Set(kana, "かなの基本画像名", "kana_");
            Kit.Set(kana, "kana", new[] { "a", "i", "u" });
            Kit.Set(kana, "answer_string", new[] { "u", "a" });
            Kit.Get<System.Collections.Generic.List<UISprite>>(kana, "tenkeyDisplay").ForEach(d => d.spriteName = "kana_a");
        });
        // The first Key0 press moves digit 0 from a to i, giving i, a, which is not the answer u,
        // a.
        Keys.Enter("Tenkey", "Key0");
        Assert.False(Unlocked);
        // The second press moves digit 0 to u, so u, a matches at once without an OK press.
        Player.Tap("Key0");
        Assert.True(Unlocked);
        Assert.Equal(new[] { "kana_u", "kana_a" }, Sprites("Display", 2));
        Player.Wait(0.2f);
        Assert.False(Keys.Pressable("Key1"));
        Assert.Empty(Engine.Errors);

        // 記号：違えばエラーランプ（0.8 秒）とステージの不正解
        Play.Stage("Garvilia_6", () =>
        {
            // One digit counts up to 3 with answer 2. The first Key0 press makes it 1, which is
            // wrong.
            MarkTenkey mark = Keys.Counter<MarkTenkey>(1, 3, false);
            Kit.Set(mark, "画像の基本画像名", "mark");
            Kit.Set(mark, "answer", new[] { 2 });
            Kit.Set(mark, "テンキーにランプがあるか", "ある");
        });
        Keys.Enter("Tenkey", "Key0");
        Assert.Equal("tenkey_error_on", Keys.Sprite("tenkeyErrorLamp"));
        // A wrong answer also makes the stage show the shared wrong-answer line in the text
        // window, which Play.Talk then reads through.
        Assert.Equal("共通「コナン不正解」", Scenes.TextWindowText());
        Play.Talk();
        // After 1 s, past the 0.8 s lamp time, the error lamp must be off again.
        Player.Wait(1f);
        Assert.Equal("tenkey_error_off", Keys.Sprite("tenkeyErrorLamp"));
        // The second press makes the digit 2, which matches: Display0 shows mark2 and the OK lamp
        // lights.
        Player.Tap("Key0");
        Assert.Equal("mark2", Keys.Sprite("Display0"));
        Assert.True(Unlocked);
        Assert.Equal("tenkey_open_on", Keys.Sprite("tenkeyOkLamp"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16_Charges12Tenkey()
    {
        // 1 桁目はラベルに数、2 桁目は隠し線の画像
        Play.Stage("Charges_11", () =>
        {
            // Two digits count up to 4, checked by the OK button, with answer 2, 1.
            Charges12Tenkey pad = Keys.Counter<Charges12Tenkey>(2, 4, true);
            Kit.Set(pad, "答え", new[] { 2, 1 });
            Kit.Set(pad, "displayLabel", Kit.Add<UILabel>("Label", pad));
        });
        // Key0 twice and Key1 once set the digits to 2 and 1. For that entry the test expects the
        // label to read 3 and Display0 to show st42_tenkey_2.
        Keys.Enter("Tenkey", "Key0", "Key0", "Key1");
        Assert.Equal("3", Player.Find("Label").GetComponent<UILabel>().text);
        Assert.Equal("st42_tenkey_2", Keys.Sprite("Display0"));
        Player.Tap("OK");
        Assert.True(Unlocked);
        Player.Wait(0.2f);
        Assert.False(Keys.Pressable("OK"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16_PanelTenkey()
    {
        // パネル：答えのどれかに合えば、キーパッドの名前を付けて知らせる（Charges_26 は箱が開く）
        GameObject box = null;
        // Two digits count up to 2 with an OK button and two accepted answers, 1, 1 and 2, 0;
        // either one should succeed.
        Play.Stage("Charges_26", () =>
        {
            PanelTenkey pad = Keys.Counter<PanelTenkey>(2, 2, true);
            Kit.Set(pad, "panelSprite", Images("panel", 3));
            Kit.Set(pad, "結果の送信方式", "タグ付きで送信する");
            Kit.Set(pad, "answerType", "manyAnswer");
            // Each accepted answer is a PanelTenkey.Answer whose numberAnswer is filled by name.
            var answers = new[] { new[] { 1, 1 }, new[] { 2, 0 } }.Select(a => { var x = new PanelTenkey.Answer(); Kit.Set(x, "numberAnswer", a); return x; });
            Kit.Set(pad, "multianswer", answers);
            // The Charges_26 manager gets the keypad's zoom point and the box interior. The
            // interior starts inactive and is expected to become active on success.
            Kit.Set(Scenes.Current.Manager, "bgTenkey", new[] { Scenes.Point<ZoomPoint>("BG_Box") });
            Kit.Set(Scenes.Current.Manager, "boxInside", box = Kit.Obj("BoxInside", null, 0, false));
        });
        // Key0 once, then OK, gives 1, 0. This matches neither answer, so the box stays hidden and
        // the wrong-answer line is read.
        Keys.Enter("Tenkey", "Key0", "OK");
        Play.Talk();
        Assert.False(box.activeSelf);
        Player.Wait(1f);
        // Key1 once makes 1, 1, the first accepted answer, and both displays show panel1 from the
        // three panel sprites.
        Player.Tap("Key1");
        Assert.Equal(new[] { "panel1", "panel1" }, Sprites("Display", 2));
        Player.Tap("OK");
        Assert.True(box.activeSelf);
        Assert.Empty(Engine.Errors);

        // チェス：駒の画像を出し、正解で OK ランプがフェードイン
        TweenAlpha lamp = null;
        Play.Stage("Charges_11", () =>
        {
            // Two digits count up to 8 with nine panel sprites and no OK button. Key0 twice gives
            // 2, 0, which matches at once.
            ChessTenkey chess = Keys.Counter<ChessTenkey>(2, 8, false);
            Kit.Set(chess, "panelSprite", Images("panel", 9));
            Kit.Set(chess, "answer", new[] { 2, 0 });
            Kit.Set(chess, "tenkeyOkLamp_chess", lamp = Keys.Fade("ChessLamp", chess));
        });
        Keys.Enter("Tenkey", "Key0", "Key0");
        // Display0 is expected to hold the fixed name m_st6_btn_king_b, not a panel sprite name.
        // Display1 is expected to have no name, so null is turned into an empty string before
        // comparing.
        Assert.Equal(new[] { "m_st6_btn_king_b", "" }, Sprites("Display", 2).Select(s => s ?? "").ToArray());
        Assert.True(Unlocked);
        // After 1 s, the fade from Keys.Fade must have brought the OK lamp from alpha 0 to 1.
        Player.Wait(1f);
        Assert.Equal(1f, Keys.Alpha(lamp));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16_LabelTenkey()
    {
        // かなのラベル：OK ボタンで答え合わせ、タグを付けて知らせる（Charges_17 の扉の上の数字）
        Play.Stage("Charges_17", () =>
        {
            // Built by hand rather than with Keys.Counter, because this pad uses LabelTenkeyBtn
            // buttons, UILabel parts and its own OK button type.
            KanaLabelTenkey pad = Keys.Pad<KanaLabelTenkey>();
            Kit.Set(pad, "ボタンの名前", "Key");
            Kit.Set(pad, "カウント上限値", 3);
            // Two up buttons count to 3 over four kana, so counts 0 to 3 map to ア, イ, ウ, エ.
            Kit.Set(pad, "upCountBtn", Keys.Buttons<LabelTenkeyBtn>(pad, "Key", 2, b => b.SendBtnName));
            Kit.Set(pad, "ラベル", Keys.Parts<UILabel>(pad, "Label", 2));
            Kit.Set(pad, "kana", new[] { "ア", "イ", "ウ", "エ" });
            Kit.Set(pad, "answer_string", new[] { "エ", "イ" });
            Kit.Set(pad, "答え合わせのタイプ", "OKボタンを押して答え合わせ");
            Kit.Set(pad, "okBtn", Keys.Ok<LabelTenkeyOkBtn>(pad, b => b.CallAnswerChecker));
            Kit.Set(pad, "テンキーにランプがあるか", "ある");
            Kit.Set(pad, "結果の送信方式", "タグ付きで送信する");
            Kit.Set(pad, "送信タグ", "ドア上数字テンキー結果");
            // The Charges_17 manager gets both zoom points. After success, BG_Number is expected
            // to stop being pressable.
            Kit.Set(Scenes.Current.Manager, "bgTenkeys", new[] { Scenes.Point<ZoomPoint>("BG_Pattern"), Scenes.Point<ZoomPoint>("BG_Number") });
        });
        // Pressing OK straight away checks the starting labels against エ, イ, which fails and
        // lights the error lamp.
        Keys.Enter("Tenkey", "OK");
        Assert.Equal("tenkey_error_on", Keys.Sprite("tenkeyErrorLamp"));
        Play.Talk();
        Player.Wait(1f);
        // Key0 three times reaches エ and Key1 once reaches イ, matching the answer.
        Keys.Tap("Key0", 3);
        Player.Tap("Key1");
        Assert.Equal("エ", Player.Find("Label0").GetComponent<UILabel>().text);
        Player.Tap("OK");
        Assert.True(Unlocked);
        Assert.False(Keys.Pressable("BG_Number"));
        // The Key and OK colliders are only checked after 0.2 s.
        Player.Wait(0.2f);
        Assert.False(Keys.Pressable("Key0") || Keys.Pressable("OK"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16_TextTenkey()
    {
        // 文字を打って OK：答えのどれかなら入力と OK が止まる
        Play.Stage("Charges_11", () =>
        {
            // The UIInput gets a collider so Keys.Pressable can see it disabled. It also gets an
            // InputLabel whose text the test writes directly instead of typing.
            TextTenkey pad = Keys.Pad<TextTenkey>();
            UIInput input = Scenes.Point<UIInput>("Input", pad);
            input.gameObject.AddComponent<BoxCollider2D>();
            Kit.Add<UILabel>("InputLabel", input);
            Kit.Set(pad, "入力UI", input);
            Kit.Set(pad, "OKボタン", Keys.Ok<UI2DSprite>(pad, b => pad.AnswerCheck));
            // There are two accepted strings. The second, NEKO, is the one used below, showing
            // that any entry in the list counts.
            Kit.Set(pad, "答え", new[] { "ねこ", "NEKO" });
            Kit.Set(pad, "テンキーにランプがあるか", "ある");
        });
        Keys.Enter("Tenkey");
        UILabel typed = Player.Find("InputLabel").GetComponent<UILabel>();
        typed.text = "いぬ";
        Player.Tap("OK");
        // This pad's lamps are found under the names エラーランプ and 正解ランプ, not the tenkey lamp names
        // used elsewhere.
        Assert.Equal("tenkey_error_on", Keys.Sprite("エラーランプ"));
        Assert.False(Unlocked);
        typed.text = "NEKO";
        Player.Tap("OK");
        Assert.True(Unlocked);
        Assert.Equal("tenkey_open_on", Keys.Sprite("正解ランプ"));
        Assert.False(Keys.Pressable("Input") || Keys.Pressable("OK"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16_ClockTenkey()
    {
        // 時計：短針・長針・秒針のボタン。押すたび 30 度進み、12 回でひと回り。毎回答え合わせ
        Play.Stage("Charges_11", () =>
        {
            // Three pin buttons Pin0 to Pin2, with Pin written into the field 除去する文字列. The answer
            // 2, 0, 11 is in steps of 30 degrees.
            ClockTenkey pad = Keys.Pad<ClockTenkey>();
            Kit.Set(pad, "btn", Keys.Buttons<ClockTenkeyBtn>(pad, "Pin", 3, b => b.SendBtnNo, "除去する文字列"));
            Kit.Set(pad, "answer", new[] { 2, 0, 11 });
        });
        Keys.Enter("Tenkey", "Pin0", "Pin0");
        // Two presses turn the short pin to -60 degrees, which Unity reports as a z angle of 300.
        // The comparison rounds to one decimal place.
        Assert.Equal(300f, Player.Find<ClockTenkey>().ShortPin.transform.localRotation.eulerAngles.z, 1);
        // Twelve presses take the second pin a full turn back to 0.
        Keys.Tap("Pin1", 12);
        // Ten presses leave the third pin at 10, so 2, 0, 10 is still wrong. One more press makes
        // 11.
        Keys.Tap("Pin2", 10);
        Assert.False(Unlocked);
        Player.Tap("Pin2");
        Assert.True(Unlocked);
        Assert.False(Keys.Pressable("Pin0"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16_SliderTenkey()
    {
        // つまみ：折り返し（0→2→0）とサイクル（0→2→0）。キーパッドの名前を付けて知らせる（自動なら毎回、Charges_25 は 2 つ解くと扉）
        Play.Stage("Charges_25", () =>
        {
            // Builds two slider pads in one scene. Slider0 uses Knob buttons and checks
            // automatically; Slider1 uses Lever buttons and an OK button.
            string[] knob = { "Knob", "Lever" };
            for (int k = 0; k < 2; k++)
            {
                SliderTenkey pad = Keys.Pad<SliderTenkey>("Slider" + k, "SliderTenkey" + k);
                Kit.Set(pad, "slider", Keys.Buttons<SliderTenkeyBtn>(pad, knob[k], 2, b => b.SendBtnNo, "除去したい文字列"));
                // The three levels sit at y 0, 10 and 20.
                Kit.Set(pad, "positionLevel", new[] { 0f, 10f, 20f });
                Kit.Set(pad, "レベル数", 3);
                Kit.Set(pad, "スライダーの動き", k);
                // Slider0 wants levels 1, 0 and Slider1 wants 0, 2.
                Kit.Set(pad, "answer", k == 0 ? new[] { 1, 0 } : new[] { 0, 2 });
                if (k == 1) Kit.Set(pad, "答え合わせのタイプ", "OKボタンを押して答え合わせ");
                // Only the second pad gets an OK button, and it calls AnswerChecker directly.
                if (k == 1) Scenes.Button("OK", pad, pad.AnswerChecker);
            }
            Kit.Set(Scenes.Current.Manager, "bgTenkey", new[] { Scenes.Point<ZoomPoint>("BG_S0"), Scenes.Point<ZoomPoint>("BG_S1") });
        });
        // Three Knob0 presses go 0, 1, 2 and back to 1, so the knob sits at y 10. With Knob1 still
        // at 0, the answer 1, 0 matches at once.
        Keys.Enter("Slider0", "Knob0", "Knob0", "Knob0");
        Assert.Equal(10f, Player.Find("Knob0").transform.localPosition.y);
        // Solving the first pad disables its knobs and its own zoom point, while the second zoom
        // point stays pressable.
        Assert.False(Keys.Pressable("Knob1"));
        Assert.True(Keys.Pressable("BG_S1") && !Keys.Pressable("BG_S0"));
        // Reads the stage's line, closes the zoom and waits for it to close before opening the
        // second pad.
        Play.Talk();
        Player.Tap("ZoomCloseBtn");
        Player.Wait(0.3f);
        // Three Lever0 presses cycle 0, 1, 2, 0 and two Lever1 presses reach 2. That gives 0, 2,
        // which is right but not checked until OK.
        Keys.Enter("Slider1", "Lever0", "Lever0", "Lever0", "Lever1", "Lever1");
        // 2 つ目は OK ボタンで答え合わせ
        Assert.False(Unlocked);
        Player.Tap("OK");
        // Only now are both pads solved, and the door flag is expected to be set.
        Assert.True(Unlocked);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>パターンのボタン {name}0..n-1（押すと画像が変わり、コライダーを切る）</summary>
    static void PatternButtons(PatternTenkey pad, string name, int n)
    {
        // Each button is a PushPatternBtn with a UI2DSprite. The base name is written into
        // 除去したい文字列, and a press calls SendPattern.
        var buttons = Keys.Buttons<PushPatternBtn>(pad, name, n, b => b.SendPattern, "除去したい文字列", typeof(UI2DSprite));
        foreach (PushPatternBtn b in buttons)
        {
            // These settings make a pressed button disable its collider and keep the swapped
            // sprite. on and off are the sprite names checked later.
            Kit.Set(b, "ボタンを押した時コライダーを", "切る");
            Kit.Set(b, "witchEffet", "画像切替維持");
            Kit.Set(b, "元の画像", new Sprite { name = "off" });
            Kit.Set(b, "押した時に表示する画像", new Sprite { name = "on" });
        }
        // The pad receives the UI2DSprites, not the button components.
        Kit.Set(pad, "btn", buttons.Select(b => b.GetComponent<UI2DSprite>()));
    }

    [Fact]
    public void J16_PatternTenkey()
    {
        // 押す順番：決めた数押すと答え合わせ、タグを付けて知らせる（Charges_17 のパターンのアップが消える）
        Play.Stage("Charges_17", () =>
        {
            // Three buttons with answer 2, 0, 1, checked when the third press arrives.
            PatternTenkey pad = Keys.Pad<PatternTenkey>();
            PatternButtons(pad, "Pat", 3);
            Kit.Set(pad, "answer", new[] { 2, 0, 1 });
            Kit.Set(pad, "答え合わせするカウント", 3);
            Kit.Set(pad, "結果送信する時タグを付けるか", "タグ付きで送信する");
            Kit.Set(pad, "送信タグ", "パターンテンキーの結果");
            Kit.Set(Scenes.Current.Manager, "bgTenkeys", new[] { Scenes.Point<ZoomPoint>("BG_Pattern"), Scenes.Point<ZoomPoint>("BG_Number") });
        });
        // After Pat2 then Pat0, the pressed Pat2 shows on and cannot be pressed again.
        Keys.Enter("Tenkey", "Pat2", "Pat0");
        Assert.Equal("on", Player.Find("Pat2").GetComponent<UI2DSprite>().sprite2D.name);
        Assert.False(Keys.Pressable("Pat2"));
        Player.Tap("Pat1");
        // GameObject.Find only finds active objects. So null means BG_Pattern is gone or inactive
        // after the stage gets the tagged result.
        Assert.Null(GameObject.Find("BG_Pattern"));
        Assert.False(Keys.Pressable("Pat1"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16_PatternTenkey3D()
    {
        // 場面の 3D のボタン（離したとき）：決めた数押すと答え合わせ
        Play.Stage("Charges_11", () =>
        {
            // The pad sits in the scene itself with no zoom point, so the lamps are tapped
            // directly without Keys.Enter.
            PatternTenkey3D pad = Scenes.Point<PatternTenkey3D>("PatternTenkey3D");
            Keys.Buttons3D(pad, "Lamp", 2);
            Kit.Set(pad, "answer", new[] { 1, 1, 0 });
            Kit.Set(pad, "答え合わせするカウント", 3);
            Kit.Set(pad, "テンキーにランプがあるか", "ある");
        });
        // Three Lamp1 presses give 1, 1, 1, which is wrong. The error lamp is a tk2dSprite, read
        // through Keys.Tk2d.
        Keys.Tap("Lamp1", 3);
        Assert.Equal("tenkey_error_on", Keys.Tk2d("tenkeyErrorLamp"));
        // Counting starts again after the wrong try: 1, 1 here, then Lamp0 gives 1, 1, 0.
        Keys.Tap("Lamp1", 2);
        Assert.False(Unlocked);
        Player.Tap("Lamp0");
        Assert.True(Unlocked);
        Assert.Equal("tenkey_open_on", Keys.Tk2d("tenkeyOkLamp"));
        Assert.False(Keys.Pressable("Lamp0"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16_LightsOut()
    {
        // 2x2：押したマスと上下左右が反転（黒 = 点灯）。毎回答え合わせ
        Play.Stage("Charges_11", () =>
        {
            // Cells 0 and 1 form the top row and cells 2 and 3 the bottom row. The edge lists name
            // the cells on each border.
            LightsOut pad = Keys.Pad<LightsOut>();
            var cells = Keys.Buttons<LightsOutBtn>(pad, "Cell", 4, b => b.SendBtnNo, "除去する文字列", typeof(UISprite));
            Kit.Set(pad, "grid", cells.Select(c => c.GetComponent<UISprite>()));
            // The width of 2 goes into the non-public BlockSize type built by Activator below.
            Kit.Set(pad, "blockSize", Activator(pad));
            Kit.Set(pad, "topedgeNo", new[] { 0, 1 });
            Kit.Set(pad, "bottomedgeNo", new[] { 2, 3 });
            Kit.Set(pad, "leftedgeNo", new[] { 0, 2 });
            Kit.Set(pad, "rightedgeNo", new[] { 1, 3 });
            Kit.Set(pad, "answerFlag", new[] { true, false, false, true });
        });
        Keys.Enter("Tenkey", "Cell0");
        // The cells start unlit. Cell0 flips itself, Cell1 to its right and Cell2 below, so the
        // lit states read true, true, true, false.
        Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => Player.Find("Cell" + i).GetComponent<UISprite>().color.r == 0));
        Assert.False(Unlocked);
        // Cell3 flips itself, Cell1 above and Cell2 to its left, leaving true, false, false, true,
        // which is the answer.
        Player.Tap("Cell3");
        Assert.True(Unlocked);
        Assert.False(Keys.Pressable("Cell0"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Counters_wrap_both_ways()
    {
        // 上のボタンは上限の次が 0、下のボタン（名前は「Down」＋番号）は 0 の次が上限
        Play.Stage("Charges_11", () =>
        {
            // Built by hand so down buttons can be added. The up button is named 0, because its
            // base name is empty.
            NumberTenkey pad = Keys.Pad<NumberTenkey>();
            Kit.Set(pad, "ボタンの名前", "Down");
            // The count runs 0 to 2, with no OK button and answer 1.
            Kit.Set(pad, "カウント上限値", 2);
            Kit.Set(pad, "upCountBtn", Keys.Buttons<TenkeyBtn>(pad, "", 1, b => b.SendBtnName));
            Kit.Set(pad, "downCountBtn", Keys.Buttons<TenkeyBtn>(pad, "Down", 1, b => b.SendBtnName));
            Kit.Set(pad, "tenkeyDisplay", Keys.Parts<UISprite>(pad, "Display", 1));
            Kit.Set(pad, "数字の基本画像名", "num");
            Kit.Set(pad, "answer", new[] { 1 });
        });
        // Down0 from 0 wraps to the limit 2, shown as num2.
        Keys.Enter("Tenkey", "Down0");
        Assert.Equal("num2", Keys.Sprite("Display0"));
        // Two up presses go 2, 0, 1, reaching the answer.
        Keys.Tap("0", 2);
        Assert.True(Unlocked);
        // 下のボタンの名前が「ボタンの名前」＋「Down」＋番号でも同じ
        Play.Stage("Charges_11", () => { NumberTenkey pad = Keys.Number(2); Kit.Set(pad, "downCountBtn", Keys.Buttons<TenkeyBtn>(pad, "KeyDown", 1, b => b.SendBtnName)); });
        Keys.Enter("Tenkey", "KeyDown0");
        // Pressing down from 0 wraps to 9.
        Assert.Equal("num9", Keys.Sprite("Display0"));
        // かなのラベルも同じ
        Play.Stage("Charges_11", () =>
        {
            KanaLabelTenkey pad = Keys.Pad<KanaLabelTenkey>();
            Kit.Set(pad, "ボタンの名前", "Down");
            Kit.Set(pad, "カウント上限値", 2);
            // Up buttons 0 and 1, down buttons Down0 and Down1, and kana ア, イ, ウ for counts 0 to
            // 2.
            Kit.Set(pad, "upCountBtn", Keys.Buttons<LabelTenkeyBtn>(pad, "", 2, b => b.SendBtnName));
            Kit.Set(pad, "downCountBtn", Keys.Buttons<LabelTenkeyBtn>(pad, "Down", 2, b => b.SendBtnName));
            Kit.Set(pad, "ラベル", Keys.Parts<UILabel>(pad, "Label", 2));
            Kit.Set(pad, "kana", new[] { "ア", "イ", "ウ" });
            Kit.Set(pad, "answer_string", new[] { "ア", "ウ" });
        });
        // Down0 wraps digit 0 to ウ. Up button 0 then wraps it to ア, and Down1 turns digit 1 to ウ,
        // matching ア, ウ.
        Keys.Enter("Tenkey", "Down0");
        Assert.Equal("ウ", Player.Find("Label0").GetComponent<UILabel>().text);
        Keys.Tap("0");
        Keys.Tap("Down1");
        Assert.True(Unlocked);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Wrong_pattern_resets_the_buttons_with_or_without_a_lamp()
    {
        // ランプあり・自動、ランプなし・OK ボタン（一つずつ送信、答えより多く押す）：違えば 0.8 秒後にボタンが戻り、また押せる
        foreach (bool lamp in new[] { true, false })
        {
            // With a lamp: two buttons, checked automatically after two presses. Without a lamp:
            // three buttons, checked by the OK button, with results sent one at a time.
            Play.Stage("Charges_11", () =>
            {
                PatternTenkey pad = Keys.Pad<PatternTenkey>();
                PatternButtons(pad, "Pat", lamp ? 2 : 3);
                Kit.Set(pad, "answer", new[] { 1, 0 });
                Kit.Set(pad, "答え合わせするカウント", 2);
                Kit.Set(pad, "テンキーにランプがあるか", lamp ? "ある" : "なし");
                if (!lamp) Kit.Set(pad, "答え合わせ方式", "Okボタンで");
                if (!lamp) Kit.Set(pad, "結果送信方式", "一つずつ");
                // Keys.Ok returns the UI2DSprite, so the PatternOKBtn is fetched from the same
                // object.
                if (!lamp) Kit.Set(pad, "okBtn", Keys.Ok<PatternOKBtn>(pad, b => b.SendAnswerCheckSignal).GetComponent<PatternOKBtn>());
            });
            // Pat0 then Pat1 gives 0, 1 against the answer 1, 0. Without a lamp, Pat2 and OK add a
            // third press and then check.
            Keys.Enter("Tenkey", "Pat0", "Pat1");
            if (!lamp) { Player.Tap("Pat2"); Player.Tap("OK"); }
            // One second is past the 0.8 s reset, so Pat0 must be pressable again and back on its
            // off sprite.
            Player.Wait(1f);
            Assert.True(Keys.Pressable("Pat0"));
            Assert.Equal("off", Player.Find("Pat0").GetComponent<UI2DSprite>().sprite2D.name);
            // Pat1 then Pat0 is the answer. The automatic check solves it at once; the OK mode
            // solves it only after OK.
            Keys.Tap("Pat1");
            Keys.Tap("Pat0");
            Assert.Equal(lamp, Unlocked);
            if (!lamp) Player.Tap("OK");
            Assert.True(Unlocked);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void PatternSignal_cycles_until_stopped()
    {
        // Uses Play.Start rather than Play.Stage. The signal gets three sprites, 0.5 s per image
        // and a 1 s wait.
        PatternSignal signal = null;
        Play.Start("Charges_11", () =>
        {
            signal = Scenes.Point<PatternSignal>("Signal");
            signal.gameObject.AddComponent<SpriteRenderer>();
            Kit.Set(signal, "sprite", Images("sig", 3));
            Kit.Set(signal, "表示時間", 0.5f);
            Kit.Set(signal, "待機時間", 1f);
        });
        SpriteRenderer image = signal.GetComponent<SpriteRenderer>();
        // 0.7 s falls in the second 0.5 s slot, so sig1 shows.
        Player.Wait(0.7f);
        Assert.Equal("sig1", image.sprite.name);
        // Stopping freezes the image, so 3 s later it is still sig1.
        signal.StopSignal();
        Player.Wait(3f);
        Assert.Equal("sig1", image.sprite.name);
        // Playing restarts at sig0 at once, and 0.6 s later it is on sig1.
        signal.PlaySignal();
        Assert.Equal("sig0", image.sprite.name);
        Player.Wait(0.6f);
        Assert.Equal("sig1", image.sprite.name);
        // 動いている間にもう一度再生しても、流れは一つ
        signal.PlaySignal();
        Player.Wait(0.45f);
        Assert.Equal("sig0", image.sprite.name);
    }

    /// <summary>LightsOut の BlockSize（幅 2）</summary>
    static object Activator(LightsOut pad)
    {
        // BlockSize is a non-public nested type of LightsOut, so it is created by reflection and
        // its x is set by name. Activator.CreateInstance needs a parameterless constructor on that
        // type.
        object size = System.Activator.CreateInstance(pad.GetType().GetNestedType("BlockSize", System.Reflection.BindingFlags.NonPublic));
        Kit.Set(size, "x", 2);
        return size;
    }
}
