/*
 * Plays each of the six Ayumi stages from the opening conversation to leaving the room, using
 * taps, tilts, multi-finger touches and simulated time. Each test hands Begin a setup callback,
 * which goes on to Play.Start; the callback builds the scene objects the stage uses and wires them
 * into the stage manager, points and close-ups, mostly by field name through Kit.Set. The test
 * body then taps in puzzle order and asserts on the text window, renderer and collider states,
 * Animator states and door flags. Touch and Swipe feed raw touch phases to Engine one frame at a
 * time. Played counts entries in AudioController's private played list, so a test can check how
 * often a sound was played.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>歩美の部屋（Ayumi_1〜6）：始めからクリアまで</summary>
public class AyumiTests
{
    /// <summary>
    /// Casts the current scene's manager to the stage's own GameManager subclass, for example
    /// Ayumi2 in J42. A T that does not match the stage throws InvalidCastException.
    /// </summary>
    static T Manager<T>() where T : GameManager => (T)Scenes.Current.Manager;

    /// <summary>場面のアイテム：BG_名前 をタップすると n 番の物（画像名 sprite）が手に入る</summary>
    static void Item(string name, int n, string sprite)
    {
        // Two objects are paired by n: BG_<name> gets n as its item number, and the sprite named
        // Item<n> shows the picture. For example, Item("Rope", 1, "a_st5_rope") sets up BG_Rope
        // and Item1.
        Kit.Set(Scenes.Point<ItemZoomPoint>("BG_" + name), "アイテム番号", n);
        Scenes.Point<tk2dSprite>("Item" + n).SetSprite(sprite);
    }

    /// <summary>当たり判定のある場面の物</summary>
    static T Solid<T>(string name) where T : Component
    {
        // The component comes from Scenes.Point and its GameObject gets a BoxCollider. Callers use
        // the result to tap the object and to wire it into the manager; for example, BG_FireAnime
        // becomes the manager's fire.
        T c = Scenes.Point<T>(name);
        c.gameObject.AddComponent<BoxCollider>();
        return c;
    }

    /// <summary>ステージを始める：最初の会話が出るのを見て、読み終える</summary>
    static void Begin(string stage, System.Action extra)
    {
        Play.Start(stage, extra);
        // Half a simulated second passes before the first page of the opening event,
        // "<stage>「ステージ開始イベント」1/2", is expected in the text window. Every test relies on this
        // check before its own taps.
        Player.Wait(0.5f);
        Assert.Equal(stage + "「ステージ開始イベント」1/2", Scenes.TextWindowText());
        Play.Talk();
    }

    /// <summary>アイテム欄 n を選ぶ（twice でアップ画面も開く）</summary>
    static void Select(int n, bool twice = false)
    {
        // Select(n) alone comes before using an item on the scene. Select(n, true) comes before
        // working inside the item's close-up.
        Player.Tap("OwnItemBox" + n);
        if (twice) Player.Tap("OwnItemBox" + n);
    }

    [Fact]
    public void J41_Ayumi_1()
    {
        // The setup builds two umbrellas, blue as item 1 and red as item 2, each with a closed and
        // an open close-up. It also builds two hidden umbrella slots, the manager's fire sprite
        // and a TapSerifPoint on the door.
        Begin("Ayumi_1", () =>
        {
            foreach (string color in new[] { "blue", "red" })
            {
                string item = "a_st1_umbrella_" + color;
                // color == "blue" gives 1, so blue goes to OwnItemBox1 and red to OwnItemBox2.
                // This matches the (1, Blue), (2, Red) pairs in the test body.
                Item("Umbrella_" + color, color == "blue" ? 1 : 2, item + "_close");
                // 閉じた傘のアップで傘をタップすると開いた傘になる
                var open = Scenes.Point<ChangeItemStatePoint>("umbrella_" + color + "_close", Scenes.ItemUp("Item_" + item + "_close").transform, p => p.ChangeItemState);
                // The three fields name the item to replace, its replacement and the close-up to
                // show next. For example, a_st1_umbrella_red_close becomes
                // a_st1_umbrella_red_open.
                Kit.Set(open, "古いアイテムの名", item + "_close");
                Kit.Set(open, "新しいアイテムの名", item + "_open");
                Kit.Set(open, "新しいアップ画面の名", item + "_open");
                // The open umbrella's close-up is created as well, because the ChangeItemState
                // point names it as the next close-up.
                Scenes.ItemUp("Item_" + item + "_open");
            }
            // Both slots start with their renderer off. After the red umbrella is placed, the test
            // expects SetUmbrella_Red's renderer to be on.
            Solid<SpriteRenderer>("SetUmbrella_Blue").enabled = false;
            Solid<SpriteRenderer>("SetUmbrella_Red").enabled = false;
            Kit.Set(Scenes.Current.Manager, "fire", Solid<tk2dSprite>("BG_FireAnime"));
            // Because the door has a TapSerifPoint, the first Door tap is expected to show
            // Ayumi_1「火が邪魔」.
            Scenes.Current.Door.gameObject.AddComponent<TapSerifPoint>();
        });
        Player.Tap("TutorialCloseBtn");
        Player.Tap("Door");
        Assert.Equal("Ayumi_1「火が邪魔」", Scenes.TextWindowText());
        Play.Talk();
        Player.Tap("BG_Umbrella_blue");
        Player.Tap("BG_Umbrella_red");
        // For each umbrella, the test opens its close-up and taps the closed umbrella so it
        // becomes the open item. It then leaves with UIActionBtn, selects the box again and taps
        // the matching slot.
        foreach (var (box, color) in new[] { (1, "Blue"), (2, "Red") })
        {
            Select(box, true);
            Player.Tap("umbrella_" + color.ToLower() + "_close");
            Player.Tap("UIActionBtn");
            Select(box);
            Player.Tap("SetUmbrella_" + color);
        }
        Assert.True(Player.Find("SetUmbrella_Red").GetComponent<SpriteRenderer>().enabled);
        // Four simulated seconds pass after both umbrellas are placed before the line
        // Ayumi_1「火が消える」 is expected.
        Player.Wait(4f);
        Assert.Equal("Ayumi_1「火が消える」", Scenes.TextWindowText());
        Play.Talk();
        Play.Leave("Ayumi_1");
    }

    [Fact]
    public void J42_Ayumi_2()
    {
        Begin("Ayumi_2", () =>
        {
            // The vase needs a collider and an Animator and becomes the manager's vase. The driver
            // point also gets an Animator and starts with both its close-up and its pickup
            // restricted.
            SpriteRenderer vase = Solid<SpriteRenderer>("a_st2_flower");
            vase.gameObject.AddComponent<Animator>();
            Kit.Set(Scenes.Current.Manager, "vase", vase);
            Item("Driver", 1, "a_st2_driver");
            ItemZoomPoint driver = Player.Find("BG_Driver").GetComponent<ItemZoomPoint>();
            driver.gameObject.AddComponent<Animator>();
            Kit.Set(driver, "アップ制限", "制限中");
            Kit.Set(driver, "アイテムゲット制限", "入手制限中");
            Kit.Set(Scenes.Current.Manager, "driver", driver);
            // 板 0 はネジ 2 本、板 1 は 1 本で留まっている
            Transform barrier = Kit.Obj("Barrier", Scenes.Current.Walls.GetChild(0)).transform;
            // Barrier is created under the first child of Walls and handed to the manager. The
            // plates and screws are its children, and each screw is a TapSerifPoint with a
            // SpriteRenderer.
            foreach (string name in new[] { "plate_0", "plate_1" }) Kit.Add<SpriteRenderer>("a_st2_" + name, barrier);
            foreach (string name in new[] { "spike_0a", "spike_0b", "spike_1a" })
                Kit.Add<TapSerifPoint>("a_st2_" + name, barrier).gameObject.AddComponent<SpriteRenderer>();
            Kit.Set(Scenes.Current.Manager, "barrier", barrier);
        });
        // 揺らすたびに花瓶の当たりは切れ、揺れ終わり（アニメーションのイベント）で戻る。5 回目でドライバーが落ちる
        Animator driver = Player.Find("BG_Driver").GetComponent<Animator>();
        // Each round first checks that the driver's Animator has no state yet. It then taps the
        // vase twice, waits half a second and calls VaseColliderOn directly, so the vase can be
        // tapped in the next round.
        for (int i = 0; i < 5; i++)
        {
            Assert.Null(driver.State);
            Player.Tap("a_st2_flower");
            Player.Tap("a_st2_flower");
            Player.Wait(0.5f);
            Manager<Ayumi2>().VaseColliderOn();
        }
        // After five rounds the driver's Animator state is expected to be ドライバーコロコロ. One more
        // second passes before BG_Driver is tapped.
        Assert.Equal("ドライバーコロコロ", driver.State);
        Player.Wait(1f);
        Player.Tap("BG_Driver");
        // A screw tapped with nothing selected gives the screw line. With the driver (item 1)
        // selected, removing spike_1a hides plate_1 while plate_0 stays shown. After spike_0b,
        // OwnItem1's sprite is expected to be off.
        Player.Tap("a_st2_spike_0a");
        Assert.Equal("Ayumi_2「ネジ台詞」", Scenes.TextWindowText());
        Play.Talk();
        Select(1);
        Player.Tap("a_st2_spike_0a");
        Player.Tap("a_st2_spike_1a");
        Assert.False(Player.Find("a_st2_plate_1").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Player.Find("a_st2_plate_0").GetComponent<SpriteRenderer>().enabled);
        Player.Tap("a_st2_spike_0b");
        Assert.False(Player.Find("OwnItem1").GetComponent<UISprite>().enabled);
        Play.Leave("Ayumi_2");
    }

    /// <summary>
    /// 床のボタンを指で押さえる（buttons[i] は指 i の押すボタン、null は使わない指）。
    /// 指は一本ずつ置き、hold 秒押さえてから離す
    /// </summary>
    static void Touch(float hold, params string[] buttons)
    {
        // touches holds the fingers already down, each as Stationary. A new finger is sent as
        // Began together with them for one frame, and only then joins the list.
        var touches = new System.Collections.Generic.List<Touch>();
        for (int finger = 0; finger < buttons.Length; finger++)
        {
            // A null entry skips the finger but keeps its index. So Touch(0.8f, null, "1") presses
            // button 1 with fingerId 1 and sends no finger 0.
            if (buttons[finger] == null) continue;
            // Every touch sits at Vector2.zero, and Engine.Pointer is set to the finger's button
            // before its Began frame.
            Engine.Pointer = Player.Find("a_st3_btn_" + buttons[finger]);
            Engine.SetTouches(touches.Append(Engine.MakeTouch(finger, Vector2.zero, TouchPhase.Began)).ToArray());
            Engine.Step();
            touches.Add(Engine.MakeTouch(finger, Vector2.zero, TouchPhase.Stationary));
        }
        // Once all fingers are down, the stationary set is held for hold seconds. Then every
        // finger ends in one frame, keeping its id and position, and an empty frame follows.
        Engine.SetTouches(touches.ToArray());
        Player.Wait(hold);
        Engine.SetTouches(touches.Select(t => Engine.MakeTouch(t.fingerId, t.position, TouchPhase.Ended)).ToArray());
        Engine.Step();
        Engine.SetTouches();
        Engine.Step();
    }

    [Fact]
    public void J43_Ayumi_3()
    {
        Begin("Ayumi_3", () =>
        {
            // Both floor buttons get colliders and go into the manager's floorBtn array in order,
            // so index 0 is a_st3_btn_0.
            Kit.Set(Scenes.Current.Manager, "floorBtn", new[] { Solid<tk2dSprite>("a_st3_btn_0"), Solid<tk2dSprite>("a_st3_btn_1") });
            // 押さえて 0.5〜1 秒で、そのとき触れているボタンが答えになる
            Kit.Set(Scenes.Current.Manager, "判定範囲最小", 0.25f);
            Kit.Set(Scenes.Current.Manager, "判定範囲最大", 0.5f);
            // The floor tween starts disabled and calls the manager's DoorLockOff when it
            // finishes.
            TweenPosition floor = Scenes.Point<TweenPosition>("Floor");
            floor.enabled = false;
            floor.SetOnFinished(Manager<Ayumi3>().DoorLockOff);
            Kit.Set(Scenes.Current.Manager, "floor", floor);
            // 双眼鏡を選んでいるときだけ見える印（アップの中の印は話す場所）
            Item("Binoculars", 1, "a_st3_binoculars");
            Kit.Set(Scenes.Current.Manager, "symbol", Scenes.Point<ZoomPoint>("BG_Symbol"));
            // BG_Symbol's close-up is allowed only under a special condition. The first tap, made
            // before the binoculars are picked up and selected, is expected to leave UpSymbol
            // unopened.
            Kit.Set(Player.Find("BG_Symbol").GetComponent<ZoomPoint>(), "アップ制限", "特定条件下のみ");
            Scenes.Point<TapSerifPoint>("St3Symbol", Scenes.Up("UpSymbol").transform);
        });
        Player.Tap("BG_Symbol");
        Assert.Null(GameObject.Find("UpSymbol"));
        Player.Tap("BG_Binoculars");
        Select(1);
        Player.Tap("BG_Symbol");
        Player.Tap("St3Symbol");
        Assert.Equal("Ayumi_3「ヒント矢印」", Scenes.TextWindowText());
        Play.Talk();
        Player.Tap("UIActionBtn");
        // 短すぎる押さえは数えない。答えは 1, 0, 両方, 両方, 0
        Touch(0.3f, "0");
        Touch(0.8f, null, "1");
        Touch(0.8f, "0");
        Touch(0.8f, "0", "1");
        // Fingers 0 and 1 on buttons 1 and 0 are expected to count as both, the same as the press
        // before them, so finger order does not decide the answer.
        Touch(0.8f, "1", "0");
        // With four answers entered, the door is still expected to be restricted. The fifth press,
        // on button 0, is expected to bring the shared correct line.
        Assert.False(Scenes.Current.Door.IsRestriction);
        Touch(0.8f, "0");
        Assert.Equal("共通「歩美正解」", Scenes.TextWindowText());
        Play.Talk();
        Player.Wait(1.5f);
        Play.Leave("Ayumi_3");
    }

    /// <summary>指 fingers 本で画面を上から下へなぞる</summary>
    static void Swipe(int fingers)
    {
        // Finger i starts at x = 100 + 100·i, y = 600 and ends at y = 300 one frame later. With
        // two fingers, that is (100, 600) and (200, 600), then (100, 300) and (200, 300). An empty
        // frame follows.
        foreach (var (y, phase) in new[] { (600, TouchPhase.Began), (300, TouchPhase.Ended) })
        {
            Engine.SetTouches(Enumerable.Range(0, fingers).Select(i => Engine.MakeTouch(i, new Vector2(100 + 100 * i, y), phase)).ToArray());
            Engine.Step();
        }
        Engine.SetTouches();
        Engine.Step();
    }

    [Fact]
    public void J44_Ayumi_4()
    {
        Begin("Ayumi_4", () =>
        {
            // The ball needs both a position tween and a rotation tween and is given to the
            // manager. The hint mark starts with its close-up restricted.
            TweenPosition ball = Scenes.Point<TweenPosition>("Ball");
            ball.gameObject.AddComponent<TweenRotation>();
            Kit.Set(Scenes.Current.Manager, "ball", ball);
            ZoomPoint hint = Scenes.Point<ZoomPoint>("BG_HintMark");
            Kit.Set(hint, "アップ制限", "制限中");
            Kit.Set(Scenes.Current.Manager, "hintMark", hint);
            Scenes.Point<TapSerifPoint2D>("HintMark", Scenes.Up("UpHintMark").transform, p => p.SendAction);
            // 箱のアップ：リボン、蓋（ほどくまで押せない）、中の鍵、リボンを見る二つのスワイプ
            Scenes.Point<ZoomPoint>("BG_Box");
            Transform up = Scenes.Up("UpBox").transform;
            Ayumi4Box box = Scenes.Point<Ayumi4Box>("Box", up);
            // Cover calls box.OpenCover when tapped, but its BoxCollider is switched off here. The
            // test expects the first Cover tap to leave Cover active.
            UIEventTrigger cover = Scenes.Button("Cover", up, box.OpenCover);
            cover.GetComponent<BoxCollider>().enabled = false;
            Kit.Set(box, "cover", cover.gameObject.AddComponent<UI2DSprite>());
            Kit.Set(box, "ribbon", Scenes.Point<UISprite>("Ribbon", up));
            // The key inside the box is item 1 and starts with both its close-up and its pickup
            // restricted.
            ItemZoomPoint2D key = Scenes.Point<ItemZoomPoint2D>("BG_Key", up, p => p.OnPressObject);
            Kit.Set(key, "アップ制限", "制限中");
            Kit.Set(key, "アイテムゲット制限", "入手制限中");
            Kit.Set(key, "アイテム番号", 1);
            Scenes.Point<tk2dSprite>("Item1").SetSprite("ItemKey");
            Kit.Set(box, "key", key);
            // The two SwipeDetectors go to the box as ribbonSwipe. The test expects a one-finger
            // swipe to leave the ribbon unchanged and a two-finger swipe to set it to
            // a_st4_box_ribbon_2.
            Kit.Set(box, "ribbonSwipe", new[] { Scenes.Point<SwipeDetector>("Swipe0", up), Scenes.Point<SwipeDetector>("Swipe1", up) });
        });
        // 左に傾けるとボールが転がり、ヒントの絵が見られる
        Player.Tap("BG_HintMark");
        Assert.Null(GameObject.Find("UpHintMark"));
        // Two tilt readings are sent, (-0.7, 0, -0.7) and then (0, 0, -1). After them the hint
        // close-up is expected to open.
        Player.Tilt(-0.7f, 0f, -0.7f);
        Player.Tilt(0f, 0f, -1f);
        Player.Tap("BG_HintMark");
        Player.Tap("HintMark");
        Assert.Equal("Ayumi_4「ヒント絵」", Scenes.TextWindowText());
        Play.Talk();
        Player.Tap("UIActionBtn");
        // 箱のアップで二本の指で下へなぞるとリボンがほどけ、蓋が開けられる
        Player.Tap("BG_Box");
        Player.Tap("Cover");
        Assert.True(Player.Find("Cover").activeSelf);
        Swipe(1);
        Assert.NotEqual("a_st4_box_ribbon_2", Player.Find("Ribbon").GetComponent<UISprite>().spriteName);
        Swipe(2);
        Assert.Equal("a_st4_box_ribbon_2", Player.Find("Ribbon").GetComponent<UISprite>().spriteName);
        Player.Tap("Cover");
        Player.Tap("BG_Key");
        Player.Tap("UIActionBtn");
        // 鍵でドアを開けられるようにする
        Select(1);
        Player.Tap("Door");
        Assert.True(Scenes.Current.Door.IsRestriction);
        Play.Leave("Ayumi_4");
    }

    /// <summary>アップ画面 UpTenkey の数字キー Key0, Key1（押すたびに 1 増える）と OK。答えは 1, 2</summary>
    static void Keypad()
    {
        Scenes.Point<ZoomPoint>("BG_Tenkey");
        Transform up = Scenes.Up("UpTenkey").transform;
        NumberTenkey tenkey = Scenes.Point<NumberTenkey>("Tenkey", up);
        // The keypad checks its answer on OK, its buttons are named with the prefix Key, counts
        // are capped at 9, and the answer is {1, 2}. So Key0 must be pressed once and Key1 twice
        // before OK, as EnterCode does.
        Kit.Set(tenkey, "答え合わせのタイプ", "OKボタンを押して答え合わせ");
        Kit.Set(tenkey, "ボタンの名前", "Key");
        Kit.Set(tenkey, "カウント上限値", 9);
        Kit.Set(tenkey, "answer", new[] { 1, 2 });
        Kit.Set(tenkey, "upCountBtn", new[] { 0, 1 }.Select(i => Scenes.Point<TenkeyBtn>("Key" + i, up, p => p.SendBtnName)));
        // downCountBtn gets a two-element array of nulls, so only the up buttons are tappable.
        Kit.Set(tenkey, "downCountBtn", new TenkeyBtn[2]);
        Kit.Set(tenkey, "tenkeyDisplay", new[] { 0, 1 }.Select(i => Scenes.Point<UISprite>("Digit" + i, up)));
        // The OK point also gets a UI2DSprite, which becomes the keypad's okBtn.
        Kit.Set(tenkey, "okBtn", Scenes.Point<TenkeyOkBtn>("OK", up, p => p.CallAnswerChecker).gameObject.AddComponent<UI2DSprite>());
    }

    /// <summary>テンキーで 1, 2 と打つ</summary>
    static void EnterCode()
    {
        Player.Tap("BG_Tenkey");
        foreach (string key in new[] { "Key0", "Key1", "Key1", "OK" }) Player.Tap(key);
        Assert.Equal("共通「歩美正解」", Scenes.TextWindowText());
        Play.Talk();
        Player.Tap("UIActionBtn");
    }

    /// <summary>
    /// Reads AudioController's private static played list by reflection and counts the entries
    /// equal to sound. The list must be a List&lt;string&gt;, or the cast throws.
    /// </summary>
    static int Played(string sound) =>
        ((System.Collections.Generic.List<string>)typeof(AudioController).GetField("played", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Count(s => s == sound);

    [Fact]
    public void J45_Ayumi_5()
    {
        Begin("Ayumi_5", () =>
        {
            Item("Rope", 1, "a_st5_rope");
            Item("Hoop", 2, "a_st5_hoop");
            Scenes.Point<TapPoint2D>("ItemRope", Scenes.ItemUp("Item_a_st5_rope").transform, p => p.OnPressObject);
            Scenes.ItemUp("Item_a_st5_ropexhoop_1");
            Solid<SpriteRenderer>("a_st5_hook");
            // RopexHoop is created under the first wall and becomes the manager's ropexHoop. The
            // test later expects it to be active.
            Kit.Set(Scenes.Current.Manager, "ropexHoop", Kit.Obj("RopexHoop", Scenes.Current.Walls.GetChild(0), 0f, false));
            Animator dolphin = Scenes.Point<Animator>("Dolphin");
            // The dolphin gets a disabled TweenPosition. Two seconds after the door is tapped, its
            // local y is expected to be -2.974 to three decimal places.
            dolphin.gameObject.AddComponent<TweenPosition>().enabled = false;
            Kit.Set(Scenes.Current.Manager, "dolphin", dolphin);
            TweenScale water = Scenes.Point<TweenScale>("RoomWater");
            water.enabled = false;
            Kit.Set(Scenes.Current.Manager, "roomWater", water);
            Keypad();
        });
        // ロープのアップを開いたまま輪っかを選び、ロープをタップすると輪っかを通したロープになる
        Player.Tap("BG_Rope");
        Player.Tap("BG_Hoop");
        // The rope (item 1) stays open in close-up while the hoop (item 2) is selected. Tapping
        // ItemRope is then expected to bring up the close-up Item_a_st5_ropexhoop_1.
        Select(1, true);
        Select(2);
        Player.Tap("ItemRope");
        Assert.NotNull(GameObject.Find("Item_a_st5_ropexhoop_1"));
        Player.Tap("UIActionBtn");
        // The combined item is still in box 1. Using it on the hook is expected to show RopexHoop
        // and to set the dolphin Animator's state to SetRing=True.
        Select(1);
        Player.Tap("a_st5_hook");
        Assert.True(Player.Find("RopexHoop").activeSelf);
        Assert.Equal("SetRing=True", Player.Find("Dolphin").GetComponent<Animator>().State);
        EnterCode();
        // ドアが開くとイルカが流れる。ドアの音は一度だけ、開いた後のタップでは何も起きない
        int sounds = Played("door_open");
        // The door_open count is taken before this tap, so the last assertion allows exactly one
        // play across this tap and everything Play.Leave does.
        Player.Tap("Door");
        Player.Wait(2f);
        Assert.Equal(-2.974f, Player.Find("Dolphin").transform.localPosition.y, 3);
        Play.Leave("Ayumi_5");
        Assert.Equal(sounds + 1, Played("door_open"));
    }

    [Fact]
    public void J46_Ayumi_6()
    {
        Begin("Ayumi_6", () =>
        {
            // 加速度はテンキーが合うまで読まない
            Kit.Set(Player.Find<PlayerAction>(), "加速度を取得するか", "取得しない");
            Solid<SpriteRenderer>("a_st6_switch");
            TweenAlpha star = Scenes.Point<TweenAlpha>("Star");
            star.enabled = false;
            Kit.Set(Scenes.Current.Manager, "colorStars", new[] { star });
            Keypad();
        });
        // 明かりを消すと星が見える
        Player.Tap("a_st6_switch");
        // The switch tap is expected to enable the TweenAlpha of Star, the only entry in
        // colorStars.
        Assert.True(Player.Find("Star").GetComponent<TweenAlpha>().enabled);
        Player.Tilt(0f, 0.9f, 0f);
        // A tilt made before the code is entered is expected to leave IsRestriction false.
        Assert.False(Scenes.Current.Door.IsRestriction);
        EnterCode();
        // 逆さに持っている間だけドアが開けられる
        Player.Tilt(0f, 0f, -1f);
        // After the code is entered, a reading of (0, 0, -1) is expected to keep the door closed,
        // and (0, 0.9, 0) lets the next Door tap open it.
        Player.Tap("Door");
        Assert.False(Scenes.Current.Door.IsOpenDoor);
        Player.Tilt(0f, 0.9f, 0f);
        Player.Tap("Door");
        Assert.True(Scenes.Current.Door.IsOpenDoor);
        Play.Leave("Ayumi_6");
    }
}
