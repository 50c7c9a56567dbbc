/*
 * Plays stages Charges_16 to Charges_30 end to end. Each test builds its scene in the Play.Stage
 * setup callback, then drives it with taps, swipes, holds, tilts and waits through Player. It
 * asserts on the text window, sprite names, tween and emission states, and the door's
 * IsRestriction flag. The static helpers build recurring scene parts: Keypad wires a four-button
 * pattern keypad into a close-up and returns its wall zoom point, Item and Item2D make pickable
 * objects, and Off stops a new tween so only the stage starts it. The usual input path is Enter,
 * then Close, then Leave, and Leave calls Close itself before the door is tapped.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>課金ステージ 16〜30：最初から Clear まで（シーンの物は extra で足す）</summary>
public class ChargesBTests
{
    /// <summary>
    /// First child of the current scene's Walls, used as the parent for most stage objects.
    /// GetChild(0) throws if Walls has no children.
    /// </summary>
    static Transform Wall => Scenes.Current.Walls.GetChild(0);

    /// <summary>
    /// Casts the scene's manager to the stage-specific subclass the test needs. An
    /// InvalidCastException results if the loaded manager is of another type.
    /// </summary>
    static T Manager<T>() where T : GameManager => (T)Scenes.Current.Manager;

    /// <summary>壁のテンキー BG_{up}（ZoomPoint）と、アップ画面 Up{up} のパターンテンキー（ボタン {up}Key0..3）</summary>
    static ZoomPoint Keypad<T>(string up, string tag, params int[] answer) where T : PatternTenkey
    {
        // The pad is named up + "Pad" and placed under the close-up "Up" + up, so
        // Keypad<T>("Number", ...) builds NumberPad under UpNumber.
        T pad = Kit.Add<T>(up + "Pad", Scenes.Up("Up" + up).transform);
        for (int i = 0; i < 4; i++)
        {
            // Button i is named up + "Key" + i and its tap is routed to SendPattern. Enter relies
            // on this naming when it taps up + "Key" + k.
            PushPatternBtn key = Scenes.Point<PushPatternBtn>(up + "Key" + i, pad, k => k.SendPattern);
            Kit.Set(key, "pearent", pad);
            // The name prefix is stored next to the name itself, so for up "Tenkey" the button is
            // "TenkeyKey2" and the stored string is "TenkeyKey".
            Kit.Set(key, "除去したい文字列", up + "Key");
            // One UI2DSprite per button is appended to the pad's btn list in button order, so each
            // call adds four entries.
            Kit.Get<List<UI2DSprite>>(pad, "btn").Add(key.gameObject.AddComponent<UI2DSprite>());
        }
        Kit.Set(pad, "answer", answer);
        // The answer length doubles as the number of presses checked, so Keypad(3, 1, 2) checks
        // three presses.
        Kit.Set(pad, "答え合わせするカウント", answer.Length);
        // Only a null tag turns tagging off (0) and stores an empty string. Any non-null tag, even
        // an empty one, sets 1.
        Kit.Set(pad, "結果送信する時タグを付けるか", tag == null ? 0 : 1);
        Kit.Set(pad, "送信タグ", tag ?? "");
        // Returns the wall zoom point BG_{up}, which Enter taps to open this close-up. Stages with
        // several keypads hand these zoom points to their manager.
        return Scenes.Point<ZoomPoint>("BG_" + up);
    }

    /// <summary>
    /// Default keypad: a plain PatternTenkey in the "Tenkey" close-up with no result tag.
    /// </summary>
    static ZoomPoint Keypad(params int[] answer) => Keypad<PatternTenkey>("Tenkey", null, answer);

    /// <summary>テンキーだけのステージ：答えを押し、ドアから出る</summary>
    static void KeypadStage(string stage, params int[] answer)
    {
        Play.Stage(stage, () => Keypad(answer));
        // Presses exactly the answer, so stages built this way only exercise the correct path.
        Enter("Tenkey", answer);
        Leave(stage);
    }

    /// <summary>テンキーのアップを開いて押す</summary>
    static void Enter(string up, params int[] keys)
    {
        Player.Tap("BG_" + up);
        // Keys are tapped by index in the given order: Enter("Tenkey", 3, 1, 0) taps TenkeyKey3,
        // TenkeyKey1, then TenkeyKey0.
        foreach (int k in keys) Player.Tap(up + "Key" + k);
    }

    /// <summary>台詞を読み終え、開いているアップを閉じる</summary>
    static void Close()
    {
        Play.Talk();
        // The close button is tapped only while a close-up is open, so Close can also be called
        // after plain dialogue.
        if (EscapeGameData.EscapeGame.IsUpNow) Player.Tap("ZoomCloseBtn");
        // A 0.3 s wait of game time separates the close from the next input.
        Player.Wait(0.3f);
    }

    /// <summary>ドアを開けて奥へ：保存は Clear</summary>
    static void Leave(string stage, int doorTaps = 1)
    {
        // Close runs first, so pending dialogue or an open close-up is dismissed before the door
        // is tapped.
        Close();
        // doorTaps goes to Play.Leave unchanged. Here the stages that pick up and select a key
        // before leaving pass 2.
        Play.Leave(stage, doorTaps);
    }

    /// <summary>タップで拾える 3D の物（アイテム名 = 画像名）。locked なら制限中で始まる</summary>
    static ItemZoomPoint Item(string name, string sprite, Transform parent, bool locked = false)
    {
        ItemZoomPoint item = Scenes.Point<ItemZoomPoint>(name, parent);
        Kit.Set(item, "入手経路", "画像");
        // Only the sprite's name is set, and inventory assertions compare spriteName against it.
        // The object name and sprite name can differ, as with BG_st46_key_broke0 and
        // st46_key_broke.
        Kit.Set(item, "アイテム画像", new Sprite { name = sprite });
        // Both restrictions follow locked together: true starts zoom and pickup restricted, false
        // starts both released.
        Kit.Set(item, "アップ制限", locked ? "制限中" : "制限解除");
        Kit.Set(item, "アイテムゲット制限", locked ? "入手制限中" : "入手制限解除");
        return item;
    }

    /// <summary>アップ画面の中でタップして拾う物</summary>
    static ItemZoomPoint2D Item2D(string name, string sprite, Transform parent)
    {
        // Unlike Item, the tap goes to OnPressObject and no restriction fields are set.
        ItemZoomPoint2D item = Scenes.Point<ItemZoomPoint2D>(name, parent, p => p.OnPressObject);
        Kit.Set(item, "入手経路", "画像");
        Kit.Set(item, "アイテム画像", new Sprite { name = sprite });
        return item;
    }

    /// <summary>
    /// Disables the tween and returns it with its own type, so a tween can be added, stopped and
    /// stored in one expression. Tests later read enabled to see whether the stage started it.
    /// </summary>
    static T Off<T>(T tween) where T : UITweener
    {
        tween.enabled = false;
        return tween;
    }

    [Fact]
    public void J62_Charges_16()
    {
        Play.Stage("Charges_16", () =>
        {
            // うさぎのアップ：うさぎをタップすると目の瞬きが繰り返される
            Transform face = Kit.Obj("Face", Scenes.Up("UpRabitObj").transform).transform;
            // Four eye sprites eye0..eye3 go under Face. The test checks eye1 after the rabbit is
            // tapped.
            for (int i = 0; i < 4; i++) Kit.Add<UISprite>("eye" + i, face);
            // Rabit sits beside Face under the close-up, gets a collider so taps reach it, and
            // receives Face as faceParts.
            Charges16RabitObj rabit = Scenes.Point<Charges16RabitObj>("Rabit", face.parent, r => r.StartLoopPattern);
            rabit.gameObject.AddComponent<BoxCollider>();
            Kit.Set(rabit, "faceParts", face);
            Scenes.Point<ZoomPoint>("BG_RabitObj");
            // 紐 4 本、落ちてくる本物の鍵と折れる鍵
            Transform ropes = Kit.Obj("Ropes", Wall).transform;
            // Ropes st46_rope0..3 each carry a stopped TweenPosition, and their indices are what
            // the answer below refers to.
            for (int i = 0; i < 4; i++) Off(Scenes.Point<BoxCollider>("st46_rope" + i, ropes).gameObject.AddComponent<TweenPosition>());
            Off(Item("ItemKey", "ItemKey", ropes, true).gameObject.AddComponent<TweenPosition>());
            Off(Item("BG_st46_key_broke0", "st46_key_broke", ropes, true).gameObject.AddComponent<TweenPosition>());
            Kit.Set(Scenes.Current.Manager, "ropeParent", ropes);
            // The manager's answer 1, 3, 0, 1, 2 is the same sequence tapped below. Rope 1 appears
            // twice.
            Kit.Set(Scenes.Current.Manager, "答え", new[] { 1, 3, 0, 1, 2 });
        });
        // 何も選ばずにドア：何も起きない
        Player.Tap("Door");
        Assert.Null(Scenes.TextWindowText());
        Player.Tap("BG_RabitObj");
        Player.Tap("Rabit");
        Assert.Equal("st46_usagi_eye_close", Player.Find("eye1").GetComponent<UISprite>().spriteName);
        Close();
        // Ropes are tapped in answer order, and the correct-answer line appears at once, with no
        // wait.
        foreach (int n in new[] { 1, 3, 0, 1, 2 }) Player.Tap("st46_rope" + n);
        Assert.Equal("共通「コナン正解」", Scenes.TextWindowText());
        Play.Talk();
        // The 1 s wait comes before the two dropped keys are tapped.
        Player.Wait(1f);
        // 折れる鍵でドア：鍵は消え、折れたと言う
        Player.Tap("BG_st46_key_broke0");
        Player.Tap("ItemKey");
        // The broken key was picked first, so box 1 holds it and box 2 holds the real key. Using
        // box 1 at the door gives the broken-key line.
        Player.Tap("OwnItemBox1");
        Player.Tap("Door");
        Assert.Equal("Charges_16「鍵が折れる」", Scenes.TextWindowText());
        // The broken key's inventory sprite is disabled after the door attempt.
        Assert.False(Player.Find("OwnItem1").GetComponent<UISprite>().enabled);
        Play.Talk();
        // The real key in box 2 is selected before leaving.
        Player.Tap("OwnItemBox2");
        Leave("Charges_16", 2);
    }

    [Fact]
    public void J63_Charges_17()
    {
        Play.Stage("Charges_17", () =>
        {
            // Two keypads go into bgTenkeys, each sending its result with its own tag: "Pattern"
            // expects 2, 0, 3, 1 and "Number" expects 1, 1, 2.
            Kit.Set(Scenes.Current.Manager, "bgTenkeys", new[]
            {
                Keypad<PatternTenkey>("Pattern", "パターンテンキーの結果", 2, 0, 3, 1),
                Keypad<PatternTenkey>("Number", "ドア上数字テンキー結果", 1, 1, 2)
            });
            // ガラスを押すと赤外線の見え方が変わる（ヒント）
            Scenes.Point<Charges17Glass>("Glass", null, g => g.InfraredSwitch).gameObject.AddComponent<BoxCollider>();
        });
        Player.Tap("Glass");
        // The tap changes the sprite of the object named glass, not Glass.
        Assert.Equal("st47_glass_2", Player.Find("glass").GetComponent<UISprite>().spriteName);
        Enter("Pattern", 2, 0, 3, 1);
        Close();
        // Once the pattern is solved and closed, its wall zoom point BG_Pattern is inactive.
        Assert.False(Player.Find("BG_Pattern").activeSelf);
        Enter("Number", 1, 1, 2);
        Leave("Charges_17");
    }

    [Fact]
    public void J64_Charges_18()
    {
        Play.Stage("Charges_18", () => Keypad(3, 1, 2));
        // 3, 1, 0 differs from the answer only in the last digit, which gives the wrong-answer
        // line.
        Enter("Tenkey", 3, 1, 0);
        Assert.Equal("共通「コナン不正解」", Scenes.TextWindowText());
        Close();
        // A 1 s wait follows the wrong answer before the retry.
        Player.Wait(1f);
        Enter("Tenkey", 3, 1, 2);
        // IsRestriction reads true once the right code is in.
        Assert.True(Scenes.Current.Door.IsRestriction);
        Leave("Charges_18");
    }

    [Fact]
    public void J65_Charges_19()
    {
        Play.Stage("Charges_19", () =>
        {
            Scenes.Current.Manager.gameObject.AddComponent<SwipeDetector>();
            // Charges19Tenkey replaces the plain keypad class. Solving it must enable the
            // TweenPosition on pictureTween.
            Keypad<Charges19Tenkey>("Tenkey", null, 3, 2, 1, 0);
            // 絵のアップ：上になぞると絵がずれ、ガムテープが拾える
            Transform pic = Scenes.Up("Upst49_pic_2").transform;
            // ItemPicture2 starts stopped, and the upward swipe (0, 200) in the picture close-up
            // must enable it.
            Off(Kit.Add<TweenPosition>("ItemPicture2", pic));
            Item2D("st49_tape", "st49_tape", pic);
            Scenes.Point<ZoomPoint>("BG_st49_pic_2");
            tk2dSprite button = Scenes.Point<tk2dSprite>("st49_btn");
            button.gameObject.AddComponent<BoxCollider>();
            // The floor button needs a collider and tk2dButton to take taps. As floorBtn it goes
            // inactive once the tape is used on it.
            button.gameObject.AddComponent<tk2dButton>();
            Kit.Set(Scenes.Current.Manager, "floorBtn", button);
            Scenes.Point<BoxCollider>("st49_smoke_base");
        });
        Enter("Tenkey", 3, 2, 1, 0);
        Assert.True(Player.Find("pictureTween").GetComponent<TweenPosition>().enabled);
        Close();
        Player.Tap("BG_st49_pic_2");
        Player.Swipe(0, 200);
        Assert.True(Player.Find("ItemPicture2").GetComponent<TweenPosition>().enabled);
        Player.Tap("st49_tape");
        Close();
        Player.Tap("OwnItemBox1");
        Player.Tap("st49_btn");
        Assert.False(Player.Find("st49_btn").activeSelf);
        // A single 1.5 s hold leaves IsRestriction false. The following 2.1 s hold makes it true.
        Player.Hold("st49_smoke_base", 1.5f);
        Assert.False(Scenes.Current.Door.IsRestriction);
        Player.Hold("st49_smoke_base", 2.1f);
        Assert.True(Scenes.Current.Door.IsRestriction);
        Leave("Charges_19");
    }

    [Fact]
    public void J66_Charges_20()
    {
        // Keypad-only stage with answer 0, 2, 2, 3 on the default keypad.
        KeypadStage("Charges_20", 0, 2, 2, 3);
    }

    [Fact]
    public void J67_Charges_21()
    {
        Play.Stage("Charges_21", () =>
        {
            Charges21 manager = Manager<Charges21>();
            Item("BG_st51_yumi", "st51_yumi", Wall);
            for (int i = 0; i < 3; i++)
            {
                // Target0..2 go into targets and Arrow0..2 into onTragetArrow in the same order,
                // so index i in both lists means the same target.
                Kit.Get<List<GameObject>>(manager, "targets").Add(Scenes.Point<BoxCollider>("Target" + i).gameObject);
                TweenAlpha arrow = Off(Kit.Add<TweenAlpha>("Arrow" + i, Wall));
                arrow.gameObject.AddComponent<SpriteRenderer>();
                Kit.Get<List<TweenAlpha>>(manager, "onTragetArrow").Add(arrow);
            }
            // Answer 2, 0, 1 is met by tapping Target2, Target0, then Target1 below.
            Kit.Set(manager, "answer", new[] { 2, 0, 1 });
            // 当たると風船が割れ（fallKey）、その終わりに鍵が落ちて拾えるようになる
            Charges21FallKey key = Item("ItemKey", "ItemKey", Wall, true).gameObject.AddComponent<Charges21FallKey>();
            Off(key.gameObject.AddComponent<TweenPosition>());
            Kit.Set(key, "newParent", Wall.gameObject);
            TweenPosition balloon = Off(Kit.Add<TweenPosition>("st51_balloon", Wall));
            // The balloon tween's finish calls PlayFallKey, which has the key's own stopped
            // TweenPosition and newParent to work with. The key starts locked.
            balloon.SetOnFinished(key.PlayFallKey);
            Kit.Set(manager, "fallKey", balloon);
        });
        Player.Tap("BG_st51_yumi");
        Player.Tap("OwnItemBox1");
        foreach (string t in new[] { "Target2", "Target0", "Target1" }) Player.Tap(t);
        Assert.Equal("共通「コナン正解」", Scenes.TextWindowText());
        Play.Talk();
        // 2.5 s passes before ItemKey is tapped.
        Player.Wait(2.5f);
        Player.Tap("ItemKey");
        Player.Tap("OwnItemBox1");
        Leave("Charges_21", 2);
    }

    [Fact]
    public void J68_Charges_22()
    {
        KeypadStage("Charges_22", 1, 2, 3, 0);
        // After the stage is left, BG_Tenkey's collider is disabled.
        Assert.False(Player.Find("BG_Tenkey").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void J69_Charges_23()
    {
        KeypadStage("Charges_23", 3, 3, 0);
    }

    [Fact]
    public void J70_Charges_24()
    {
        KeypadStage("Charges_24", 2, 1, 0, 3);
    }

    [Fact]
    public void J71_Charges_25()
    {
        Play.Stage("Charges_25", () =>
        {
            var zooms = new List<ZoomPoint>();
            // Two sliders, each with two knobs and three levels. Slider 0 expects 2, 1 and slider
            // 1 expects 1, 2.
            foreach (var (n, answer) in new[] { (0, new[] { 2, 1 }), (1, new[] { 1, 2 }) })
            {
                // アップ UpS{n} に SliderTenkey{n}（物の名前が結果のタグ）、つまみ S{n}Key0..1
                SliderTenkey slider = Kit.Add<SliderTenkey>("SliderTenkey" + n, Scenes.Up("UpS" + n).transform);
                for (int i = 0; i < 2; i++)
                {
                    // Knob i of slider n is named S{n}Key{i}, taps go to SendBtnNo, and S{n}Key is
                    // stored as its prefix.
                    SliderTenkeyBtn knob = Scenes.Point<SliderTenkeyBtn>("S" + n + "Key" + i, slider, b => b.SendBtnNo);
                    Kit.Set(knob, "parent", slider);
                    Kit.Set(knob, "除去したい文字列", "S" + n + "Key");
                    Kit.Get<List<SliderTenkeyBtn>>(slider, "slider").Add(knob);
                }
                // positionLevel has three entries to match the level count of 3.
                Kit.Set(slider, "positionLevel", new[] { 0f, 10f, 20f });
                Kit.Set(slider, "レベル数", 3);
                Kit.Set(slider, "answer", answer);
                zooms.Add(Scenes.Point<ZoomPoint>("BG_S" + n));
            }
            Kit.Set(Scenes.Current.Manager, "bgTenkey", zooms);
        });
        // Knob 0 is tapped twice and knob 1 once. These tap counts, 2 and 1, equal slider 0's
        // answer, and S1's taps 0, 1, 1 give 1 and 2 the same way.
        Enter("S0", 0, 0, 1);
        Assert.Equal("共通「灰原正解」", Scenes.TextWindowText());
        Close();
        // With only slider 0 solved, IsRestriction is still false.
        Assert.False(Scenes.Current.Door.IsRestriction);
        Enter("S1", 0, 1, 1);
        Leave("Charges_25");
    }

    [Fact]
    public void J72_Charges_26()
    {
        Play.Stage("Charges_26", () =>
        {
            // パネルのテンキー（物の名前 PanelTenkey を付けて結果を送る）、OK で答え合わせ
            PanelTenkey pad = Keys.Counter<PanelTenkey>(3, 3, true);
            var sprites = new List<Sprite>();
            // Four panel sprites st56_panel_0..3, one per digit value.
            for (int i = 0; i < 4; i++) sprites.Add(new Sprite { name = "st56_panel_" + i });
            Kit.Set(pad, "panelSprite", sprites);
            Kit.Set(pad, "結果の送信方式", "タグ付きで送信する");
            Kit.Set(pad, "answer", new[] { 2, 0, 1 });
            Kit.Set(Scenes.Current.Manager, "bgTenkey", new[] { Scenes.Point<ZoomPoint>("BG_Box") });
            // 箱の中の鍵
            GameObject box = Kit.Obj("BoxInside", Wall, 0f, false);
            Item("ItemKey", "ItemKey", box.transform);
            // The box interior holding the key is handed to the manager as boxInside.
            Kit.Set(Scenes.Current.Manager, "boxInside", box);
        });
        // After this input and OK, Display0 is expected to show st56_panel_2, matching the first
        // answer digit 2.
        Keys.Enter("Tenkey", "Key0", "Key0", "Key2", "OK");
        Assert.Equal("st56_panel_2", Keys.Sprite("Display0"));
        Close();
        Player.Tap("ItemKey");
        Player.Tap("OwnItemBox1");
        Leave("Charges_26", 2);
    }

    [Fact]
    public void J73_Charges_27()
    {
        Play.Stage("Charges_27", () =>
        {
            // 壁のアップの穴の鍵：傾けると滑り出る
            GameObject up = Scenes.Up("Upst57_wall");
            ItemZoomPoint2D key = Item2D("ItemKey", "ItemKey", up.transform);
            Off(key.gameObject.AddComponent<TweenScale>());
            Off(key.gameObject.AddComponent<TweenPosition>());
            // The Hole behaviour in the close-up holds the key, whose TweenScale and TweenPosition
            // both start stopped.
            Kit.Set(Kit.Add<Charges27UpKey>("Hole", up.transform), "key", key);
            Scenes.Point<ZoomPoint>("BG_st57_wall");
        });
        // アップを開く前の傾きでは何も起きない
        Player.Tilt(0, 0, 1);
        // The tilt is returned to 0 before the close-up opens, so the later 0.8 is a fresh change.
        Player.Tilt(0, 0, 0);
        Player.Tap("BG_st57_wall");
        Assert.False(Player.Find("ItemKey").GetComponent<TweenPosition>().enabled);
        // With the close-up open, tilting the third axis to 0.8 starts the key's slide.
        Player.Tilt(0, 0, 0.8f);
        Assert.True(Player.Find("ItemKey").GetComponent<TweenPosition>().enabled);
        Player.Wait(1f);
        Player.Tap("ItemKey");
        Close();
        Player.Tap("OwnItemBox1");
        Leave("Charges_27", 2);
    }

    [Fact]
    public void J74_Charges_28()
    {
        Play.Stage("Charges_28", () =>
        {
            Keypad(0, 1, 1);
            // 雨でドアの汚れが落ちると（汚れのトゥイーンの終わり）ドアが開く
            TweenAlpha dirt = Off(Kit.Add<TweenAlpha>("DoorDirt", Wall));
            // DoorDirt stays stopped until the stage starts it, and its finish calls DoorLockOff.
            dirt.SetOnFinished(Manager<Charges28>().DoorLockOff);
            Kit.Set(Scenes.Current.Manager, "doorDirt", dirt);
            Kit.Set(Scenes.Current.Manager, "roomShadow", Off(Kit.Add<TweenAlpha>("RoomShadow", Wall)));
        });
        Enter("Tenkey", 0, 1, 1);
        Close();
        // Right after closing, rain emission is on and IsRestriction is still false. After 4 s
        // emission is off.
        Assert.True(Player.Find("rain").GetComponent<ParticleSystem>().emission.enabled);
        Assert.False(Scenes.Current.Door.IsRestriction);
        Player.Wait(4f);
        Assert.False(Player.Find("rain").GetComponent<ParticleSystem>().emission.enabled);
        Leave("Charges_28");
    }

    [Fact]
    public void J75_Charges_29()
    {
        // fade is captured outside the setup lambda so the assertions can read its alpha.
        TweenAlpha fade = null;
        Play.Stage("Charges_29", () =>
        {
            Charges29 manager = Manager<Charges29>();
            // 正面と後ろでは偽のドア（奥は暗転）、左右を向くと本物の出口
            SpriteRenderer fake = Kit.Add<SpriteRenderer>("Door Fake", Wall);
            // The fake back sits 0.05 behind the fake door and is placed behind the real door's
            // object. Its collider is what the test taps after the door opens.
            GameObject fakeBack = Kit.Obj("DoorsBack Fake", fake, -0.05f);
            fakeBack.AddComponent<BoxCollider>();
            Engine.PlaceBehind(fakeBack, Scenes.Current.Door.gameObject);
            Kit.Set(manager, "fakeDoors", new[] { fake });
            Kit.Set(manager, "rotatingSprite", Off(Kit.Add<TweenAlpha>("Rotating", Wall)));
            // 暗転のフェードが黒くなりきると WhiteIn
            fade = Keys.Fade("BlackFade", Scenes.Current.UI);
            // Only a finish at alpha 1 calls WhiteIn, so the tween ending back at 0 does not call
            // it again.
            fade.AddOnFinished(() => { if (Keys.Alpha(fade) == 1f) manager.WhiteIn(); });
            Kit.Set(manager, "fade", fade);
            // ドアは始めから開けられる（偽の奥へも正面でドアを開けて入る）
            Kit.Set(Scenes.Current.Door, "stageState", "戸開き可");
        });
        Player.Tap("Door");
        Player.Wait(2f);
        Player.Tap("DoorsBack Fake");
        Player.Wait(0.9f);
        // Within 0.9 s of tapping the fake back the fade is above 0.8. After 1.6 s more it is 0
        // and the door is closed again.
        Assert.True(Keys.Alpha(fade) > 0.8f);
        Player.Wait(1.6f);
        Assert.Equal(0f, Keys.Alpha(fade));
        Assert.False(Scenes.Current.Door.IsOpenDoor);
        // A left swipe of -200 turns the view. After 2.5 s Door Fake is inactive, and Leave then
        // uses the real door.
        Player.Swipe(-200, 0);
        Player.Wait(2.5f);
        Assert.False(Player.Find("Door Fake").activeSelf);
        Leave("Charges_29");
    }

    [Fact]
    public void J76_Charges_30()
    {
        KeypadStage("Charges_30", 3, 0, 0, 2);
        Player.Wait(3.5f);
        // 3.5 s after the last stage is left, the active scene is Ending2.
        Assert.Equal("Ending2", Engine.ActiveScene);
    }
}
