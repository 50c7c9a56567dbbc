/*
 * Plays each Genta and Mituhiko room from start to exit. Play.Stage builds the room, and its
 * callback adds the scene objects the room's manager reads, using the small builders Pick, Hit,
 * Part, Tween, LunchBox and Keypad. After setup each test taps, tilts and waits through Player,
 * then checks text-window lines, which objects are active, animator states and the door's
 * IsRestriction, and ends with Play.Leave. Select, Combine, Answer and CloseItemUp wrap the
 * item-bar and up-screen gestures that several rooms repeat. Manager reads the current scene each
 * time, so it only has meaning inside or after a Play.Stage call.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>元太と光彦の部屋：場面の物はシーンにあった通りに足す</summary>
public class GentaMituhikoTests
{
    /// <summary>
    /// Reads Scenes.Current on every access instead of caching it, so the manager it returns is
    /// always the one for the stage most recently loaded.
    /// </summary>
    static GameManager Manager => Scenes.Current.Manager;

    /// <summary>拾える物（BG_名前）と、その絵（Item番号、絵の名がアイテム名）</summary>
    static ItemZoomPoint Pick(string bg, int no, string item, Component parent = null)
    {
        // The point gets number `no` under "アイテム番号", and a separate sprite "Item"+no shows `item`;
        // for example Pick("BG_ItemKey", 2, "ItemKey") yields the point plus an "Item2" sprite set
        // to "ItemKey", and later steps pass that same "ItemKey" to Select.
        ItemZoomPoint point = Scenes.Point<ItemZoomPoint>(bg, parent);
        Kit.Set(point, "アイテム番号", no);
        // The sprite shares `parent` with the point, so rooms that nest a pick under another
        // object keep both under the same parent.
        Scenes.Point<tk2dSprite>("Item" + no, parent).SetSprite(item);
        return point;
    }

    /// <summary>3D でタップできる物</summary>
    static GameObject Hit(string name, Component parent = null) => Scenes.Point<BoxCollider>(name, parent).gameObject;

    /// <summary>アップ画面の中の NGUI の部品（押すとメソッドが呼ばれる）</summary>
    static UI2DSprite Part(string name, Component parent, EventDelegate.Callback onClick) => Scenes.Button(name, parent, onClick).gameObject.AddComponent<UI2DSprite>();

    /// <summary>
    /// GetComponent returns null when the object has no UIEventTrigger, so this is only applied to
    /// objects made by Part, which go through Scenes.Button; it adds a second handler when Part
    /// already wired one.
    /// </summary>
    static void OnClick(Component part, EventDelegate.Callback onClick) => part.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(onClick));

    /// <summary>止まった NGUI のトゥイーン（終わると onFinished）</summary>
    static T Tween<T>(string name, Component parent = null) where T : UITweener
    {
        T tween = Scenes.Point<T>(name, parent);
        // Disabled at creation so the tween does not play by itself; the room code must enable it,
        // and only then does its onFinished callback run.
        tween.enabled = false;
        return tween;
    }

    /// <summary>弁当のアップ画面：蓋とうな重（FoodBox）</summary>
    static void LunchBox()
    {
        // Genta_1 and Genta_6 share this up screen: tapping "cover" calls SendRemoveAction and
        // tapping "food" calls EatFood on the same FoodBox.
        FoodBox box = Scenes.ItemUp("Item_g_st1_box_ss").AddComponent<FoodBox>();
        Kit.Set(box, "cover", Part("cover", box, box.SendRemoveAction));
        Kit.Set(box, "food", Part("food", box, box.EatFood));
    }

    /// <summary>アップ画面 up の 1 桁のテンキー（OK で答え合わせ、答えは 1）</summary>
    static void Keypad(string up)
    {
        // The keypad is configured entirely through named fields; "カウント上限値" 9 and the one-element
        // answer {1} make it a single digit whose correct value is 1.
        NumberTenkey key = Scenes.Up(up).AddComponent<NumberTenkey>();
        Kit.Set(key, "答え合わせのタイプ", 1);
        Kit.Set(key, "ボタンの名前", "Btn");
        Kit.Set(key, "カウント上限値", 9);
        Kit.Set(key, "answer", new[] { 1 });
        // Btn0 is the only count-up button, so its array has one element, matching the one digit
        // in "answer".
        Kit.Set(key, "upCountBtn", new[] { Scenes.Point<TenkeyBtn>("Btn0", key, p => p.SendBtnName) });
        // The count-down array keeps the same length of one, using a null entry because this
        // keypad has no down button.
        Kit.Set(key, "downCountBtn", new TenkeyBtn[] { null });
        Kit.Set(key, "tenkeyDisplay", new[] { Kit.Add<UISprite>("Display0", key) });
        TenkeyOkBtn ok = Scenes.Point<TenkeyOkBtn>("OkBtn", key, p => p.CallAnswerChecker);
        // okBtn is stored as a UI2DSprite added to the object that already carries TenkeyOkBtn, so
        // the OK button and its sprite are one object.
        Kit.Set(key, "okBtn", ok.gameObject.AddComponent<UI2DSprite>());
    }

    /// <summary>テンキーに 1 を入れて OK</summary>
    static void Answer()
    {
        // One tap on Btn0 followed by OK is the input the tests expect to match the answer 1 set
        // in Keypad.
        Player.Tap("Btn0");
        Player.Tap("OkBtn");
    }

    /// <summary>アイテム欄でその物を選ぶ（twice = 続けてもう一度：アップ画面）</summary>
    static void Select(string item, bool twice = false)
    {
        // Scans slots 1 to Constans.MaxItemNum for an enabled UISprite whose spriteName equals
        // `item`; the `is` pattern skips slots without a UISprite, and First throws when no slot
        // matches, failing the test. If the key sits in slot 3, the next line taps "OwnItemBox3".
        int box = Enumerable.Range(1, Constans.MaxItemNum).First(i => Player.Find("OwnItem" + i).GetComponent<UISprite>() is UISprite s && s.enabled && s.spriteName == item);
        Player.Tap("OwnItemBox" + box);
        // Tapping the same box a second time opens that item's up screen instead of only selecting
        // it.
        if (twice) Player.Tap("OwnItemBox" + box);
    }

    /// <summary>a のアップ画面で b を選んで part を押す：組み合わさった物のアップ画面 Item_ab が開く</summary>
    static void Combine(string a, string b, string part, string ab)
    {
        // Order matters: a's up screen must be open before b is selected, so that tapping `part`
        // uses b on a.
        Select(a, true);
        Select(b);
        Player.Tap(part);
        // GameObject.Find only returns active objects, so this passes only if the combined item's
        // up screen is actually shown.
        Assert.NotNull(GameObject.Find("Item_" + ab));
    }

    /// <summary>アイテムのアップ画面を閉じる（閉じるボタンの後は少し入力が止まる）</summary>
    static void CloseItemUp()
    {
        Player.Tap("ItemZoomCloseBtn");
        // Later taps come after this pause; the tests use the same 0.3-second wait after
        // ZoomCloseBtn too.
        Player.Wait(0.3f);
    }

    [Fact]
    public void J29_Genta_1()
    {
        // The lunch box is picked up; eating it cold only produces a line, using it on the fire
        // warms it, and the warm food can then be eaten; the key finally opens the door.
        Play.Stage("Genta_1", () =>
        {
            Pick("BG_g_st1_box_ss", 1, "g_st1_box_ss");
            Pick("BG_ItemKey", 2, "ItemKey");
            Hit("BG_FireAnime");
            LunchBox();
        });
        Player.Tap("TutorialCloseBtn");
        Player.Tap("BG_g_st1_box_ss");
        Select("g_st1_box_ss", true);
        Player.Tap("cover");
        // Tapping the cover hides the cover part, which exposes the food.
        Assert.False(Player.Find("cover").activeSelf);
        // 冷たいうな重は食べない
        Player.Tap("food");
        Assert.Equal("Genta_1「うな重アップ」1/2", Scenes.TextWindowText());
        Play.Talk();
        // The food is still active because the cold dish is refused.
        Assert.True(Player.Find("food").activeSelf);
        CloseItemUp();
        // A single tap only selects the box, so the following tap on BG_FireAnime uses it on the
        // fire.
        Select("g_st1_box_ss");
        Player.Tap("BG_FireAnime");
        Assert.Equal("Genta_1「温まった」", Scenes.TextWindowText());
        Play.Talk();
        Select("g_st1_box_ss", true);
        Player.Tap("food");
        // Once warmed, the same tap on the food now hides it.
        Assert.False(Player.Find("food").activeSelf);
        CloseItemUp();
        Player.Tap("BG_ItemKey");
        Select("ItemKey");
        Player.Tap("Door");
        // These tests treat IsRestriction true as the door being passable; Mituhiko_5, for
        // example, sees it false until its water fades.
        Assert.True(Scenes.Current.Door.IsRestriction);
        Play.Leave("Genta_1");
    }

    [Fact]
    public void J30_Genta_2()
    {
        // Declared outside the setup lambda so the assertions after the stage starts can read the
        // Animator created inside it.
        Animator board = null;
        Play.Stage("Genta_2", () =>
        {
            Pick("BG_g_st2_hammer_1", 1, "g_st2_hammer_1");
            Pick("BG_g_st2_hammer_2_b", 2, "g_st2_hammer_2_b");
            // The stick's collider sits under the hammer_1 up screen, so Combine can tap it while
            // that screen is open; the next line creates the up screen Combine checks for.
            Scenes.Point<BoxCollider2D>("HammerStick", Scenes.ItemUp("Item_g_st2_hammer_1").transform);
            Scenes.ItemUp("Item_g_st2_hammer");
            Kit.Set(Manager, "anime", board = Hit("Barrier").AddComponent<Animator>());
        });
        Player.Tap("BG_g_st2_hammer_1");
        Player.Tap("BG_g_st2_hammer_2_b");
        // 棒のアップ画面で金具を選んで棒をタップ：金槌になる
        Combine("g_st2_hammer_1", "g_st2_hammer_2_b", "HammerStick", "g_st2_hammer");
        Assert.StartsWith("Genta_2「アイテム合成した時」", Scenes.TextWindowText());
        Play.Talk();
        CloseItemUp();
        Select("g_st2_hammer");
        // Four hits with the hammer are not enough: the door is still not passable after them.
        for (int i = 0; i < 4; i++) Player.Tap("Barrier");
        Assert.False(Scenes.Current.Door.IsRestriction);
        Player.Tap("Barrier");
        // The fifth hit moves the board's animator to "板が落ちる".
        Assert.Equal("板が落ちる", board.State);
        Player.Wait(1f);
        // One second after the fall the board's own BoxCollider is off, so the board can no longer
        // be tapped.
        Assert.False(board.GetComponent<BoxCollider>().enabled);
        Play.Leave("Genta_2");
    }

    [Fact]
    public void J31_Genta_3()
    {
        Play.Stage("Genta_3", () =>
        {
            // Before the stage starts, the PlayerAction field "加速度を取得するか" is set to "取得しない"; the
            // test then drives tilt only through Player.Tilt.
            Kit.Set(Object.FindObjectOfType<PlayerAction>(), "加速度を取得するか", "取得しない");
            Hit("HoleTrigger");
            Hit("h_st2_memo_ss");
        });
        Player.Tap("HoleTrigger");
        Assert.Equal("Genta_3「穴に挟まった」1/2", Scenes.TextWindowText());
        Play.Talk();
        // メモを見るまでは逆さにしても出られない
        Player.Tilt(0, 1, 0);
        // Turning fully over before the memo has been seen does not free the player.
        Assert.False(Scenes.Current.Door.IsRestriction);
        // Returns to level before the memo is tapped, so the next tilt starts from rest.
        Player.Tilt(0, 0, 0);
        Player.Tap("h_st2_memo_ss");
        // After the memo, a tilt of 0.9 is enough to escape, which is less than the 1 that failed
        // before.
        Player.Tilt(0, 0.9f, 0);
        Assert.StartsWith("Genta_3「穴からの脱出時の台詞」", Scenes.TextWindowText());
        Play.Talk();
        Assert.True(Scenes.Current.Door.IsRestriction);
        Play.Leave("Genta_3");
    }

    [Fact]
    public void J32_Genta_4()
    {
        Play.Stage("Genta_4", () =>
        {
            Hit("g_st4_wall_ball_0");
            Hit("g_st4_wall_lid");
            Hit("g_st4_wall_ball_1");
            Pick("BG_ItemKey", 1, "ItemKey");
        });
        // ballAnime is not created in setup; it is read from the manager, so it comes from the
        // room itself.
        Animator balls = Kit.Get<Animator>(Manager, "ballAnime");
        Player.Tap("g_st4_wall_ball_0");
        // Each of the three taps moves the animator forward one state, KickBall_0 to KickBall_2.
        Assert.Equal("KickBall_0", balls.State);
        Player.Tap("BG_ItemKey");
        Select("ItemKey");
        Player.Tap("g_st4_wall_lid");
        Assert.Equal("KickBall_1", balls.State);
        // Using the key on the lid removes the lid object, so Find returns null.
        Assert.Null(GameObject.Find("g_st4_wall_lid"));
        Player.Tap("g_st4_wall_ball_1");
        Assert.Equal("KickBall_2", balls.State);
        // KickBall_2 の終わりのアニメーションイベント：ボールがドアを壊す
        Player.Wait(1f);
        ((Genta4)Manager).DoorBreak();
        // DoorBreak hides the door object itself instead of changing IsRestriction.
        Assert.False(Scenes.Current.Door.gameObject.activeSelf);
        Play.Leave("Genta_4");
    }

    [Fact]
    public void J33_Genta_5()
    {
        Play.Stage("Genta_5", () =>
        {
            Pick("BG_g_st5_float_1", 1, "g_st5_float_1");
            Pick("BG_g_st5_tape_ss", 2, "g_st5_tape_ss");
            Pick("BG_g_st5_pump_ss_1", 3, "g_st5_pump_ss_1");
            Pick("BG_ItemKey", 4, "ItemKey");
            // The float's up screen gets the tape and pump-mount parts; the pump is made with no
            // click handler and is hidden, and then its FloatPump.PushingPump is wired through
            // OnClick.
            Genta5Float ring = Scenes.ItemUp("Item_g_st5_float_1").AddComponent<Genta5Float>();
            Kit.Set(ring, "tape", Part("Tape", ring, ring.SetTape));
            Kit.Set(ring, "setPumpTrigger", Part("SetPumpTrigger", ring, ring.SetPump));
            UI2DSprite pump = Part("Pump", ring, null);
            pump.gameObject.SetActive(false);
            OnClick(pump, pump.gameObject.AddComponent<FloatPump>().PushingPump);
            Kit.Set(ring, "pump", pump);
            Scenes.ItemUp("Item_g_st5_float_2");
            GameObject trigger = Hit("FloatSetTrigger");
            // FloatSetTrigger starts with its collider turned off, as the scene object does.
            trigger.GetComponent<BoxCollider>().enabled = false;
            Kit.Set(Manager, "floatTrigger", trigger.AddComponent<SpriteRenderer>());
            // Two float sprites are supplied; the test later checks that Float1 becomes active
            // after the float event.
            Kit.Set(Manager, "floats", new[] { Scenes.Point<SpriteRenderer>("Float0"), Scenes.Point<SpriteRenderer>("Float1") });
            // 画面のフラッシュ（カメラのフェード）
            GameObject cam = Kit.Obj("CameraFade");
            Kit.Add<TextMesh>("Loading", cam.transform).gameObject.SetActive(false);
            cam.AddComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>();
            cam.AddComponent<CameraFade>();
        });
        // Expands to the three background names BG_g_st5_float_1, BG_g_st5_tape_ss and
        // BG_g_st5_pump_ss_1.
        foreach (string item in new[] { "float_1", "tape_ss", "pump_ss_1" }) Player.Tap("BG_g_st5_" + item);
        // 浮き輪のアップ画面：ガムテで穴を塞ぎ、空気入れを付けて 5 回押す
        Select("g_st5_float_1", true);
        Select("g_st5_tape_ss");
        Player.Tap("Tape");
        Select("g_st5_pump_ss_1");
        Player.Tap("SetPumpTrigger");
        // Four pushes leave the float flat, so the inflated float's up screen does not exist yet.
        for (int i = 0; i < 4; i++) Player.Tap("Pump");
        Assert.Null(GameObject.Find("Item_g_st5_float_2"));
        Player.Tap("Pump");
        // The fifth push makes the inflated float's up screen active, so five is the exact count.
        Assert.NotNull(GameObject.Find("Item_g_st5_float_2"));
        CloseItemUp();
        Select("g_st5_float_2");
        Player.Tap("FloatSetTrigger");
        Assert.StartsWith("Genta_5「浮き輪イベント」", Scenes.TextWindowText());
        Play.Talk();
        // The float event runs for a while after the dialogue, so the test waits 1.5 s before
        // checking Float1.
        Player.Wait(1.5f);
        Assert.True(Player.Find("Float1").activeSelf);
        Player.Tap("BG_ItemKey");
        Select("ItemKey");
        Player.Tap("Door");
        Play.Leave("Genta_5");
    }

    [Fact]
    public void J34_Genta_6()
    {
        Play.Stage("Genta_6", () =>
        {
            Hit("Panel");
            ItemZoomPoint box = Pick("BG_g_st1_box_ss", 1, "g_st1_box_ss");
            // The box is placed at x = 2; from the tap on Panel the expected hint is the
            // far-distance line followed by "右の方向です。".
            box.transform.localPosition = new Vector3(2f, 0, -0.1f);
            // With both restrictions set, the first tap on the box only reports a bump and neither
            // zooms nor picks it up.
            Kit.Set(box, "アップ制限", "制限中");
            Kit.Set(box, "アイテムゲット制限", "入手制限中");
            Kit.Set(Manager, "foodBox", box);
            LunchBox();
            TweenAlpha dark = Tween<TweenAlpha>("BlackPanel");
            dark.gameObject.AddComponent<BoxCollider>();
            // When the dark panel's alpha tween finishes, Genta6.DoorLockOff runs; this is what
            // ends the room after the food is eaten.
            dark.SetOnFinished(((Genta6)Manager).DoorLockOff);
            Kit.Set(Manager, "blackPanel", dark);
        });
        // 暗闇で触った所から弁当までの距離と向き
        Player.Tap("Panel");
        Assert.Equal("Genta_6「遠距離」\n---右の方向です。", Scenes.TextWindowText());
        // The hint text needs 1.6 s before the next tap is accepted.
        Player.Wait(1.6f);
        Player.Tap("BG_g_st1_box_ss");
        Assert.Equal("Genta_6「何かに当たった」", Scenes.TextWindowText());
        Player.Wait(1f);
        Play.Talk();
        Player.Tap("BG_g_st1_box_ss");
        Assert.Equal("Genta_6「弁当アップ」", Scenes.TextWindowText());
        Play.Talk();
        Select("g_st1_box_ss", true);
        Player.Tap("cover");
        Assert.False(Player.Find("cover").activeSelf);
        Player.Tap("food");
        Player.Wait(4f);
        // After eating and a 4-second wait the light has widened to a spotAngle of at least 115.
        Assert.True(Object.FindObjectOfType<Light>().spotAngle >= 115);
        Play.Leave("Genta_6");
    }

    [Fact]
    public void J35_Mituhiko_1()
    {
        Play.Stage("Mituhiko_1", () =>
        {
            Pick("BG_m_st1_tarai_1", 1, "m_st1_tarai_1");
            Pick("BG_a_st1_umbrella_blue_close", 2, "a_st1_umbrella_blue_close");
            // The tub part sits under the tarai_1 up screen; it gets a UISprite and, through
            // OnClick, Tarai.TraiAction, which Combine triggers with the umbrella selected.
            UI2DSprite tub = Part("Tarai", Scenes.ItemUp("Item_m_st1_tarai_1").transform, null);
            tub.gameObject.AddComponent<UISprite>();
            OnClick(tub, tub.gameObject.AddComponent<Tarai>().TraiAction);
            Scenes.ItemUp("Item_m_st1_tarai_3");
            Hit("SetTarai");
        });
        Player.Tap("TutorialCloseBtn");
        Player.Tap("BG_m_st1_tarai_1");
        Player.Tap("BG_a_st1_umbrella_blue_close");
        // 傘を選んでたらいを押す：蓋付きのたらいになる
        Combine("m_st1_tarai_1", "a_st1_umbrella_blue_close", "Tarai", "m_st1_tarai_3");
        Assert.StartsWith("Mituhiko_1「たらいと傘を合成」", Scenes.TextWindowText());
        Play.Talk();
        CloseItemUp();
        Select("m_st1_tarai_3");
        Player.Tap("SetTarai");
        // Setting the covered tub puts out the fire, so the manager's "fire" sprite becomes
        // inactive.
        Assert.False(Kit.Get<tk2dSprite>(Manager, "fire").gameObject.activeSelf);
        Play.Leave("Mituhiko_1");
    }

    [Fact]
    public void J36_Mituhiko_2()
    {
        // Kept outside the lambda so the drag steps and the final position check can use the shelf
        // built in setup.
        DrugAction shelf = null;
        Play.Stage("Mituhiko_2", () =>
        {
            Pick("BG_m_st2_wrench", 1, "m_st2_wrench");
            Kit.Set(Manager, "chair", Pick("BG_m_st2_chair_1", 2, "m_st2_chair_2"));
            ItemZoomPoint bar = Pick("BG_m_st2_bar", 3, "m_st2_bar");
            Kit.Set(bar, "アップ制限", "制限中");
            Kit.Set(bar, "アイテムゲット制限", "入手制限中");
            Kit.Set(Manager, "bar", bar);
            // 動かせない小さな棚（x 1〜4.5）、その下のキャスター
            shelf = Scenes.Point<DrugAction>("MiniShelf");
            shelf.gameObject.AddComponent<BoxCollider>();
            shelf.transform.localPosition = new Vector3(3f, 0, 0);
            // Set to "不許可" with limits x 1 and x 4.5; the shelf starts at x 3, between them.
            Kit.Set(shelf, "dragClamp", "不許可");
            Kit.Set(shelf, "mixPos", new Vector3(1f, 0, 0));
            Kit.Set(shelf, "maxPos", new Vector3(4.5f, 0, 0));
            Kit.Set(Manager, "minishelf", shelf);
            Kit.Set(Manager, "shelfBottom", Scenes.Point<ZoomPoint>("BG_ShelfBottom"));
            // The bolt array holds [Bolt, BoltOff]; only Bolt gets SpinBolt, which the test taps
            // with the wrench selected.
            Caster caster = Scenes.Up("UpShelfBottom").AddComponent<Caster>();
            Kit.Set(caster, "bolt", new[] { Part("Bolt", caster, null), Part("BoltOff", caster, null) });
            OnClick(Player.Find("Bolt").GetComponent<UI2DSprite>(), caster.SpinBolt);
            GameObject setChair = Hit("SetChair");
            // SetChair starts with its collider off.
            setChair.GetComponent<BoxCollider>().enabled = false;
            Kit.Set(Manager, "setChairCollider", setChair);
            // The barrier is placed under the first wall child with one plate and two spike hit
            // objects, all passed to the manager together.
            Transform barrier = Kit.Obj("Barrier", Scenes.Current.Walls.GetChild(0)).transform;
            Scenes.Point<SpriteRenderer>("a_st2_plate_0", barrier);
            foreach (string spike in new[] { "m_st2_spike_0a", "m_st2_spike_0b" }) Hit(spike, barrier).AddComponent<SpriteRenderer>();
            Kit.Set(Manager, "barrier", barrier);
        });
        Player.Tap("BG_m_st2_wrench");
        Player.Tap("BG_ShelfBottom");
        Select("m_st2_wrench");
        Player.Tap("Bolt");
        Player.Tap("ZoomCloseBtn");
        Player.Wait(0.3f);
        Player.Tap("BG_m_st2_chair_1");
        // 棚を右へドラッグ
        Engine.Pointer = shelf.gameObject;
        Engine.MouseDown(shelf.transform.position);
        Engine.Step();
        Engine.MouseMove(new Vector3(4.3f, 0, 0));
        Engine.Step();
        Engine.MouseUp();
        Engine.Step();
        // Checks x ≥ 4.1 rather than the 4.3 the pointer moved to, which leaves room for how the
        // shelf follows the pointer.
        Assert.True(shelf.transform.localPosition.x >= 4.1f);
        Select("m_st2_chair_2");
        Player.Tap("SetChair");
        Player.Tap("BG_m_st2_bar");
        Select("m_st2_bar");
        Player.Tap("m_st2_spike_0a");
        // Breaking the first spike leaves the plate visible; it disappears only after the second
        // spike.
        Assert.True(Player.Find("a_st2_plate_0").GetComponent<SpriteRenderer>().enabled);
        Player.Tap("m_st2_spike_0b");
        Assert.False(Player.Find("a_st2_plate_0").GetComponent<SpriteRenderer>().enabled);
        Play.Leave("Mituhiko_2");
    }

    [Fact]
    public void J37_Mituhiko_3()
    {
        TweenPosition ladder = null;
        Play.Stage("Mituhiko_3", () =>
        {
            ladder = Tween<TweenPosition>("Ladder2");
            // The fallen ladder starts at x 5 and hidden.
            ladder.transform.localPosition = new Vector3(5f, 0, 0);
            ladder.gameObject.SetActive(false);
            Kit.Set(Manager, "ladder2", ladder);
        });
        // 伏せるとはしごが倒れる。まだ右端でないドアは渡れない
        Player.Tilt(0, 0, 1);
        // Lying face down (z = 1) shows the ladder.
        Assert.True(ladder.gameObject.activeSelf);
        Player.Tilt(0, 0, 0);
        Player.Tap("Door");
        Assert.Equal("Mituhiko_3「はしごが一番右側にない時に渡ろうとする」", Scenes.TextWindowText());
        Play.Talk();
        // 右に傾けるとはしごが滑る
        Player.Tilt(0.5f, 0, 0);
        Player.Wait(1f);
        // After a one-second rightward tilt the ladder has slid from x 5 to at least 5.44, and
        // only then is the door passable.
        Assert.True(ladder.transform.localPosition.x >= 5.44f);
        Assert.True(Scenes.Current.Door.IsRestriction);
        Play.Leave("Mituhiko_3");
    }

    [Fact]
    public void J38_Mituhiko_4()
    {
        Play.Stage("Mituhiko_4", () =>
        {
            Pick("BG_m_st4_ball", 1, "m_st4_ball");
            foreach (string x in new[] { "A", "B", "C" })
            {
                // For each of A, B and C: a zoom point, an up screen with ClearBall, its ball
                // point, and a button that calls SetClearBall.
                Scenes.Point<ZoomPoint>("BG_m_st4_wall_ball_" + x);
                ClearBall up = Scenes.Up("Upm_st4_wall_ball_" + x).AddComponent<ClearBall>();
                Kit.Set(up, "clearBall", Kit.Add<TapSerifPoint2D>("Ball" + x, up, 0, false));
                Part("Button" + x, up, up.SetClearBall);
            }
            // bgBall holds one background sprite per button, BgBallA to BgBallC, under the first
            // wall child.
            Kit.Set(Manager, "bgBall", new[] { "A", "B", "C" }.Select(x => Kit.Add<SpriteRenderer>("BgBall" + x, Scenes.Current.Walls.GetChild(0), 0, false)));
            Scenes.Point<ZoomPoint>("BG_Tenkey");
            Keypad("UpTenkey");
        });
        Player.Tap("BG_m_st4_ball");
        Select("m_st4_ball");
        // 透明なボールを 3 つのボタンのアップ画面に重ねる（閉じると消える）
        foreach (string x in new[] { "A", "B", "C" })
        {
            Player.Tap("BG_m_st4_wall_ball_" + x);
            Player.Tap("Button" + x);
            // The background ball is active while that button's up screen is open and inactive
            // after it closes, as checked at the end of each loop.
            Assert.True(Player.Find("BgBall" + x).activeSelf);
            Assert.Equal("Mituhiko_4「ボタンアップに風船を重ねる（全部共通）」", Scenes.TextWindowText());
            Play.Talk();
            Player.Tap("ZoomCloseBtn");
            Player.Wait(0.3f);
            Assert.False(Player.Find("BgBall" + x).activeSelf);
        }
        Player.Tap("BG_Tenkey");
        Answer();
        Assert.Equal("共通「光彦正解」", Scenes.TextWindowText());
        // The door is already passable before the correct-answer line is dismissed.
        Assert.True(Scenes.Current.Door.IsRestriction);
        Play.Talk();
        Player.Tap("ZoomCloseBtn");
        Play.Leave("Mituhiko_4");
    }

    [Fact]
    public void J39_Mituhiko_5()
    {
        Play.Stage("Mituhiko_5", () =>
        {
            var m = (Mituhiko5)Manager;
            // The field name "bgExminer" is used exactly as the manager spells it.
            Kit.Set(m, "bgExminer", Scenes.Point<ZoomPoint>("BG_Examiner").gameObject.AddComponent<SpriteRenderer>());
            Scenes.Up("UpExaminer").AddComponent<Mituhiko5Examiner>();
            GameObject lid = Hit("g_st4_wall_lid");
            lid.GetComponent<BoxCollider>().enabled = false;
            Kit.Set(m, "wallCover", lid.AddComponent<SpriteRenderer>());
            ItemZoomPoint goggle = Pick("BG_k_st5_Goggle", 1, "k_st5_Goggle");
            // Both the goggle and the hole are set to "特定条件下のみ", so tapping the hole without
            // goggles only gives a line.
            Kit.Set(goggle, "アップ制限", "特定条件下のみ");
            Kit.Set(m, "goggle", goggle);
            ZoomPoint hole = Scenes.Point<ZoomPoint>("BG_Hole");
            Kit.Set(hole, "アップ制限", "特定条件下のみ");
            Kit.Set(m, "hole", hole);
            Mituhiko5Hole plug = Scenes.Up("UpHole").AddComponent<Mituhiko5Hole>();
            Kit.Set(plug, "cover", Part("HoleCover", plug, plug.RemoveCover));
            // 水：縮み終わると消え、消え終わるとドアが開く
            TweenScale water = Tween<TweenScale>("Water");
            TweenAlpha fade = water.gameObject.AddComponent<TweenAlpha>();
            fade.enabled = false;
            water.SetOnFinished(m.FadeOutWater);
            fade.SetOnFinished(m.DoorLockOff);
            Kit.Set(m, "water", water);
        });
        Player.Tap("BG_Examiner");
        // 傾けたままでは振ったことにならない
        Player.Tilt(0, 0.9f, 0);
        Player.Wait(1f);
        // Holding a tilt for a second is not counted as a shake, so no text appears.
        Assert.Null(Scenes.TextWindowText());
        // 試験管のアップ画面で 20 回振る
        for (int i = 1; i <= 20; i++)
        {
            Assert.Null(Scenes.TextWindowText());
            Player.Tilt(0.9f, -0.5f, 0);
            Player.Tilt(0, -1, 0);
        }
        Assert.Equal("Mituhiko_5「混ざり合った液体をアップ」", Scenes.TextWindowText());
        Play.Talk();
        Player.Tap("ZoomCloseBtn");
        Player.Wait(0.3f);
        Player.Tap("g_st4_wall_lid");
        Player.Tap("BG_k_st5_Goggle");
        Player.Tap("BG_Hole");
        Assert.Equal("Mituhiko_5「ゴーグル無しで水中の栓タップ」", Scenes.TextWindowText());
        Play.Talk();
        Select("k_st5_Goggle");
        Player.Tap("BG_Hole");
        Player.Tap("HoleCover");
        // Removing the plug closes the hole's up screen.
        Assert.Null(GameObject.Find("UpHole"));
        Player.Wait(1.1f);
        // 1.1 s after the plug comes out the water is still draining; one more second lets both
        // tweens finish and DoorLockOff open the door.
        Assert.False(Scenes.Current.Door.IsRestriction);
        Player.Wait(1f);
        Assert.True(Scenes.Current.Door.IsRestriction);
        Play.Leave("Mituhiko_5");
    }

    [Fact]
    public void J40_Mituhiko_6()
    {
        Play.Stage("Mituhiko_6", () =>
        {
            Hit("a_st6_switch");
            ItemZoomPoint knob = Pick("BG_m_st6_knob", 1, "m_st6_knob");
            // The knob starts hidden; turning off the switch reveals it.
            knob.gameObject.SetActive(false);
            Kit.Set(knob, "アップ制限", "特定条件下のみ");
            Kit.Set(Manager, "bgKnob", knob);
            TweenAlpha tenkey = Tween<TweenAlpha>("BG_Tenkey");
            Kit.Set(tenkey.gameObject.AddComponent<ZoomPoint>(), "アップ制限", "特定条件下のみ");
            Kit.Set(Manager, "bgTenkey", tenkey);
            Kit.Set(Manager, "roomShadow", Tween<TweenAlpha>("RoomShadow"));
            Keypad("UpTenkey");
        });
        // 明かりを消すとドアノブが見える
        Player.Tap("a_st6_switch");
        Player.Tap("BG_m_st6_knob");
        Select("m_st6_knob");
        Player.Tap("BG_Tenkey");
        // Before the knob is attached to the door, tapping the keypad does not open its up screen.
        Assert.Null(GameObject.Find("UpTenkey"));
        Player.Tap("Door");
        // Attaching the knob starts an effect, so the line is checked after 1.1 s.
        Player.Wait(1.1f);
        Assert.StartsWith("Mituhiko_6「ドアのぶをドアに取り付ける」", Scenes.TextWindowText());
        Play.Talk();
        Player.Tap("BG_Tenkey");
        Answer();
        Assert.Equal("共通「光彦正解」", Scenes.TextWindowText());
        Play.Talk();
        Player.Tap("ZoomCloseBtn");
        Play.Leave("Mituhiko_6");
    }
}
