/*
 * Plays twelve stages end to end, one Fact each. The scene is built in the Play.Stage setup
 * callback and then played to the exit with taps, holds, tilts and waits. Short properties read
 * shared state: the current manager, the door's IsRestriction flag as Unlocked, an inventory box's
 * sprite name, and a renderer's enabled flag. Solid makes tappable objects, Movers makes stopped
 * position tweens, and CloseItem dismisses an item close-up. Objects asserted on later are
 * captured into locals declared before Play.Stage, so the test body can read them after setup.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Garvilia_1–6、Haibara_1–6：始めからクリアまで。場面とアップ画面の中身は extra で足す</summary>
public class GarviliaHaibaraTests
{
    static GameManager Manager => Scenes.Current.Manager;

    /// <summary>
    /// Named Unlocked because these tests expect true once the door can be opened, and false again
    /// when the red button is released.
    /// </summary>
    static bool Unlocked => Scenes.Current.Door.IsRestriction;

    /// <summary>
    /// Reads the sprite name shown in inventory box n, via the object OwnItem + n.
    /// </summary>
    static string Item(int box) => Player.Find("OwnItem" + box).GetComponent<UISprite>().spriteName;

    /// <summary>
    /// Needs a Renderer on the object, since reading enabled on a missing component throws.
    /// </summary>
    static bool Shown(string name) => Player.Find(name).GetComponent<Renderer>().enabled;

    /// <summary>3D の当たり（コライダー付きの物）</summary>
    static T Solid<T>(string name, Component parent = null) where T : Component
    {
        T c = Scenes.Point<T>(name, parent);
        // A collider is added only when none exists, so objects that already carry one keep it and
        // get no second one.
        if (c.GetComponent<Collider>() == null) c.gameObject.AddComponent<BoxCollider>();
        return c;
    }

    /// <summary>止まっている TweenPosition を持つ物 name0..n-1（親 parent の下）</summary>
    static TweenPosition[] Movers(string name, int n, Component parent)
    {
        // Index i makes the object name + i under parent, so Movers("HintLamp", 3, ...) makes
        // HintLamp0..2.
        return Enumerable.Range(0, n).Select(i =>
        {
            TweenPosition t = Kit.Add<TweenPosition>(name + i, parent);
            // The target is 100 units up on y and the tween starts disabled. A started mover shows
            // enabled, and a finished one sits at y 100.
            t.to = new Vector3(0, 100, 0);
            t.enabled = false;
            return t;
        }).ToArray();
    }

    static void CloseItem()
    {
        // 0.3 s of game time passes after the item close button.
        Player.Tap("ItemZoomCloseBtn");
        Player.Wait(0.3f);
    }

    [Fact]
    public void J17_Garvilia_1()
    {
        Play.Stage("Garvilia_1", () =>
        {
            // 消火器はテンキーが合うまで見るのも取るのもできない
            ItemZoomPoint extinguisher = Keys.Item("FireExtinguisher", "FireExtinguisher", 1);
            Kit.Set(extinguisher, "アップ制限", "制限中");
            Kit.Set(extinguisher, "アイテムゲット制限", "入手制限中");
            Kit.Set(Manager, "fireExtingsuisher", extinguisher);
            // The fire gets a collider through Solid so the extinguisher can be used on it.
            Kit.Set(Manager, "fire", Solid<tk2dSprite>("BG_FireAnime"));
            Keys.Number(3, 1, 4);
        });
        // The stage opens with a tutorial, which is closed before any other tap.
        Player.Tap("TutorialCloseBtn");
        Player.Tap("BG_FireExtinguisher");
        // While locked, the pickup tap leaves box 1 empty.
        Assert.False(Player.Find("OwnItem1").GetComponent<UISprite>().enabled);
        Keys.Dial(3, 1, 4);
        Assert.Equal("Garvilia_1「キーオープン」", Scenes.TextWindowText());
        Keys.Close();
        Player.Tap("BG_FireExtinguisher");
        Assert.Equal("FireExtinguisher", Item(1));
        Player.Tap("OwnItemBox1");
        Player.Tap("BG_FireAnime");
        Player.Wait(1f);
        // Using the extinguisher on the fire unlocks the door within 1 s.
        Assert.True(Unlocked);
        Play.Leave("Garvilia_1");
    }

    [Fact]
    public void J18_Garvilia_2()
    {
        Play.Stage("Garvilia_2", () =>
        {
            Keys.Item("ItemPlate_O", "k_st2_plate_o_up", 1);
            Solid<BoxCollider>("SetPlate");
            // 板 0 は隠れていて、はめると出る。高さ 0 > 1 > 2 > 3 に並べると落ちる
            float[] y = { 10, 40, 30, 20 };
            SpriteRenderer[] plates = Enumerable.Range(0, 4).Select(i => Solid<SpriteRenderer>("k_st2_plate_" + i)).ToArray();
            for (int i = 0; i < 4; i++)
            {
                plates[i].transform.localPosition = new Vector3(0, y[i], 0);
                plates[i].gameObject.AddComponent<TweenPosition>().enabled = false;
            }
            // Plate 0 starts with its renderer off, and setting the plate turns it on, as Shown
            // checks.
            plates[0].enabled = false;
            Kit.Set(Manager, "plateList", plates);
            // 板が落ちきると扉が開けられる（シーンのつなぎ）
            plates[0].GetComponent<TweenPosition>().SetOnFinished(((Garvilia2)Manager).DoorLockOff);
        });
        Player.Tap("k_st2_plate_1");
        // A plate tap before all plates are in place gives this line.
        Assert.Equal("Garvilia_2「木板が全部はまっていないドアタップ」", Scenes.TextWindowText());
        Play.Talk();
        Player.Tap("BG_ItemPlate_O");
        Player.Tap("OwnItemBox1");
        Player.Tap("SetPlate");
        Assert.True(Shown("k_st2_plate_0"));
        foreach (string pair in new[] { "01", "12", "23" })
        {
            Player.Tap("k_st2_plate_" + pair[0]);
            Player.Tap("k_st2_plate_" + pair[1]);
        }
        Assert.Equal(20f, Player.Find("k_st2_plate_2").transform.localPosition.y);
        // After 0.6 s the door-open line shows, and the door unlocks 1 s after the talk.
        Player.Wait(0.6f);
        Assert.Equal("Garvilia_2「ドアOPEN合わせる」", Scenes.TextWindowText());
        Play.Talk();
        Player.Wait(1f);
        Assert.True(Unlocked);
        Play.Leave("Garvilia_2");
    }

    [Fact]
    public void J19_Garvilia_3()
    {
        TweenPosition[] lamps = null, boards = null;
        Play.Stage("Garvilia_3", () =>
        {
            Transform parent = Kit.Obj("Boards", Scenes.Current.Walls).transform;
            // Six floor boards go under Boards, which the manager receives. The three hint lamps
            // are movers under Walls.
            boards = Movers("k_st3_floor_", 6, parent);
            Kit.Set(Manager, "bordsParent", parent);
            Kit.Set(Manager, "hintLamps", lamps = Movers("HintLamp", 3, Scenes.Current.Walls));
            // 扉の上のパネル：3D のボタンで 1 つずつ答えを知らせる
            PatternTenkey3D pad = Solid<PatternTenkey3D>("k_st3_boad");
            Keys.Buttons3D(pad, "Panel", 3);
            // Three 3D buttons Panel0..2. The six presses 1, 0, 2, 0, 2, 1 are reported one at a
            // time.
            Kit.Set(pad, "answer", new[] { 1, 0, 2, 0, 2, 1 });
            Kit.Set(pad, "答え合わせするカウント", 6);
            Kit.Set(pad, "結果送信方式", "一つずつ");
        });
        // 1 秒後からランプが 1, 0, 2 ... の順に光る
        Player.Wait(0.3f);
        // At 0.3 s lamp 1 has started and lamp 0 has not. By 1.4 s lamp 0 has too, following the
        // answer order.
        Assert.True(lamps[1].enabled && !lamps[0].enabled);
        Player.Wait(1.1f);
        Assert.True(lamps[0].enabled);
        foreach (int n in new[] { 1, 0 }) Player.Tap("Panel" + n);
        // After two correct presses board 1 is moving and board 2 is still stopped.
        Assert.True(boards[1].enabled && !boards[2].enabled);
        foreach (int n in new[] { 2, 0, 2, 1 }) Player.Tap("Panel" + n);
        Assert.Equal("共通「コナン正解」", Scenes.TextWindowText());
        Play.Talk();
        Assert.True(Unlocked);
        Play.Leave("Garvilia_3");
    }

    [Fact]
    public void J20_Garvilia_4()
    {
        SpriteRenderer weight = null;
        Play.Stage("Garvilia_4", () =>
        {
            Keys.Item("Omori", "k_st4_omori", 1);
            Solid<BoxCollider>("a_st3_btn_red");
            Kit.Set(Manager, "weightUnit", weight = Scenes.Point<SpriteRenderer>("WeightUnit"));
            weight.enabled = false;
        });
        // 押している間だけ扉が開けられる
        Engine.Pointer = Player.Find("a_st3_btn_red");
        Engine.MouseDown(Vector3.zero);
        Player.Wait(0.5f);
        Assert.True(Unlocked);
        Engine.MouseUp();
        Player.Wait(0.1f);
        // Releasing the button relocks the door within 0.1 s.
        Assert.False(Unlocked);
        // 重りを載せると押したまま
        Player.Tap("BG_Omori");
        Player.Tap("OwnItemBox1");
        Player.Tap("a_st3_btn_red");
        Player.Wait(0.5f);
        // With the weight used on the button, the weight unit shows and the door stays unlocked
        // without holding.
        Assert.True(weight.enabled && Unlocked);
        Play.Leave("Garvilia_4");
    }

    [Fact]
    public void J21_Garvilia_5()
    {
        Play.Stage("Garvilia_5", () =>
        {
            Keys.Item("Goggle", "k_st5_Goggle", 1);
            Keys.Item("ItemKey", "ItemKey", 2);
            // 水の中の青いボタンと床の穴はゴーグルを選んでいる時だけアップになる
            ZoomPoint button = Scenes.Point<ZoomPoint>("BG_BlueButton");
            ZoomPoint hole = Scenes.Point<ZoomPoint>("BG_FloorHole");
            Kit.Set(button, "アップ制限", "特定条件下のみ");
            Kit.Set(hole, "アップ制限", "特定条件下のみ");
            Kit.Set(Manager, "bgBlueButton", button.gameObject.AddComponent<SpriteRenderer>());
            Kit.Set(Manager, "floorHole", hole);
            Keys.Buttons<GarviliaUpButtonAction>(Scenes.Up("UpBlueButton").transform, "BlueButton", 1, b => b.PushButton, null, typeof(UI2DSprite));
            Keys.Buttons<Garvilia5UpHoleCover>(Scenes.Up("UpFloorHole").transform, "HoleCover", 1, b => b.SendAction);
        });
        // The goggle is picked up but not yet selected, so this button tap only gives the
        // no-goggle line.
        Player.Tap("BG_Goggle");
        Player.Tap("BG_BlueButton");
        Assert.Equal("Garvilia_5「ゴーグル無しで水の中のボタン、栓をタップ」", Scenes.TextWindowText());
        Play.Talk();
        // Selecting box 1, the goggle, before tapping again lets the button close-up open.
        Player.Tap("OwnItemBox1");
        Player.Tap("BG_BlueButton");
        Player.Tap("BlueButton0");
        // Pressing the button sets OpenAquarium to True on the manager's animator.
        Assert.Equal("OpenAquarium=True", Kit.Get<Animator>(Manager, "anime").State);
        // The key is picked up only after 6.5 s.
        Player.Wait(6.5f);
        Player.Tap("BG_ItemKey");
        Player.Tap("BG_FloorHole");
        Player.Tap("OwnItemBox2");
        Player.Tap("HoleCover0");
        // The key in box 2, used on the hole cover, sets the animator state checked here, and the
        // door unlocks within 4 s.
        Assert.Equal("部屋水減少", Kit.Get<Animator>(Manager, "anime").State);
        Player.Wait(4f);
        Assert.True(Unlocked);
        Play.Leave("Garvilia_5");
    }

    [Fact]
    public void J22_Garvilia_6()
    {
        TweenAlpha hint = null;
        Play.Stage("Garvilia_6", () =>
        {
            Solid<BoxCollider>("a_st6_switch");
            Kit.Set(Manager, "hintOnWall", hint = Keys.Fade("HintOnWall"));
            Keys.Number(4, 0, 7);
        });
        // 明かりを消すと壁のヒントが出る
        Player.Tap("a_st6_switch");
        Player.Wait(1f);
        Assert.Equal(1f, Keys.Alpha(hint));
        // Dialing only 4 is judged wrong. After the talk and a 1 s wait the retry taps Key2 with
        // 7, then OK, which unlocks.
        Keys.Dial(4);
        Assert.Equal("共通「コナン不正解」", Scenes.TextWindowText());
        Play.Talk();
        Player.Wait(1f);
        Keys.Tap("Key2", 7);
        Player.Tap("OK");
        Assert.True(Unlocked);
        Keys.Close();
        Play.Leave("Garvilia_6");
    }
    [Fact]
    public void J23_Haibara_1()
    {
        tk2dSprite fire = null;
        Play.Stage("Haibara_1", () =>
        {
            Haibara1 m = (Haibara1)Manager;
            fire = Solid<tk2dSprite>("h_st1_fire");
            // The fire's grow tween starts stopped, and its finish is chained to
            // ParticleEmissionOn below.
            TweenScale grow = fire.gameObject.AddComponent<TweenScale>();
            grow.enabled = false;
            TweenAlpha[] oils = { Keys.Fade("Oil0"), Keys.Fade("Oil1") };
            Kit.Set(m, "fire", fire);
            Kit.Set(m, "oils", oils);
            Kit.Set(m, "hintObjects", new[] { Solid<BoxCollider>("h_st1_can").gameObject, Solid<BoxCollider>("h_st1_firebox").gameObject });
            // 油が流れきると火が大きくなり、大きくなりきるとスプリンクラー（シーンのつなぎ）
            oils[0].SetOnFinished(m.ScaleUpFire);
            grow.SetOnFinished(m.ParticleEmissionOn);
        });
        Player.Tap("TutorialCloseBtn");
        Player.Tap("h_st1_can");
        Assert.Equal("Haibara_1「缶タップ」", Scenes.TextWindowText());
        Play.Talk();
        // 右に傾ける
        Player.Tilt(0.5f, 0, 0);
        // A 0.5 tilt to the right does not start Oil0's tween.
        Assert.False(Player.Find("Oil0").GetComponent<TweenAlpha>().enabled);
        Player.Tilt(0.7f, 0, 0);
        Player.Tilt(0, 0, 0);
        // A 0.7 tilt, back to level, then 2.5 s turns the shower emission on.
        Player.Wait(2.5f);
        Assert.True(Kit.Get<ParticleSystem>(Manager, "shower").emission.enabled);
        Player.Wait(4f);
        Assert.Equal(0f, fire.color.a);
        Assert.False(Keys.Pressable("h_st1_can"));
        // After 4 s more the fire's alpha is 0, the can no longer takes presses, and the door is
        // unlocked.
        Assert.True(Unlocked);
        Play.Leave("Haibara_1");
    }

    [Fact]
    public void J24_Haibara_2()
    {
        Play.Stage("Haibara_2", () =>
        {
            Kit.Set(Player.Find<PlayerAction>(), "加速度を取得するか", "取得しない");
            Keys.Item("Memo", "h_st2_memo_1", 1);
            Keys.Buttons<Haibara2Memo>(Scenes.ItemUp("Item_h_st2_memo_1").transform, "Memo", 1, b => b.ChangeitemState);
            Scenes.ItemUp("Item_h_st2_memo_2");
            // 棚の上のドライバーは振って落としてから取れる
            ItemZoomPoint driver = Solid<ItemZoomPoint>("BG_h_st2_driver_ss");
            driver.gameObject.AddComponent<Animation>();
            Kit.Set(driver, "アップ制限", "特定条件下のみ");
            // アイテム番号 2 matches the later check that the driver lands in box 2.
            Kit.Set(driver, "アイテム番号", 2);
            Scenes.Point<tk2dSprite>("Item2", driver).SetSprite("a_st2_driver");
            Kit.Set(Manager, "bgDriver", driver);
            // The manager needs 3 shakes, the same count as the loop below.
            Kit.Set(Manager, "振らせる回数", 3);
            Transform barrier = Kit.Obj("Barrier", Scenes.Current.Walls.GetChild(0)).transform;
            foreach (string part in new[] { "a_st2_plate_1", "a_st2_plate_2", "m_st2_spike_1a", "m_st2_spike_1b", "m_st2_spike_2a" }) Solid<SpriteRenderer>(part, barrier);
            Kit.Set(Manager, "barrier", barrier);
        });
        Player.Tap("BG_Memo");
        Player.Tap("OwnItemBox1");
        Player.Tap("OwnItemBox1");
        // Box 1 is tapped twice before Memo0 is tapped, and the memo in box 1 then becomes
        // h_st2_memo_2.
        Player.Tap("Memo0");
        Assert.Equal("h_st2_memo_2", Item(1));
        CloseItem();
        Player.Tap("BG_h_st2_driver_ss");
        Assert.Equal("Haibara_2「棚の上のドライバーアップ」", Scenes.TextWindowText());
        Play.Talk();
        // 3 回振る（真ん中に戻してから端まで）
        for (int i = 0; i < 3; i++)
        {
            Player.Tilt(0, 0, 0);
            // Each shake returns to level first, then alternates +0.9, -0.9, +0.9 on x for i = 0,
            // 1, 2.
            Player.Tilt(i % 2 == 0 ? 0.9f : -0.9f, 0, 0);
        }
        // The driver's Animation playing marks the drop. Only then does the next tap pick it up.
        Assert.True(Kit.Get<ItemZoomPoint>(Manager, "bgDriver").GetComponent<Animation>().isPlaying);
        Player.Tap("BG_h_st2_driver_ss");
        Assert.Equal("a_st2_driver", Item(2));
        Player.Tap("OwnItemBox2");
        Player.Tap("m_st2_spike_1a");
        Assert.True(Shown("a_st2_plate_1"));
        Player.Tap("m_st2_spike_1b");
        // Both must hold: plate 1 is hidden and plate 2 is still shown after spike 1b.
        Assert.False(Shown("a_st2_plate_1") || !Shown("a_st2_plate_2"));
        Player.Tap("m_st2_spike_2a");
        Assert.False(Shown("a_st2_plate_2"));
        Assert.True(Unlocked);
        Play.Leave("Haibara_2");
    }

    [Fact]
    public void J25_Haibara_3()
    {
        Play.Stage("Haibara_3", () =>
        {
            Kit.Set(Player.Find<PlayerAction>(), "加速度を取得するか", "取得しない");
            Keys.Item("TubeBlue", "h_st3_tube_blue", 1);
            Keys.Item("TubeRed", "h_st3_tube_red", 2);
            Keys.Buttons<Haibara3Examiner>(Scenes.ItemUp("Item_h_st3_tube_red").transform, "Examiner", 1, b => b.CombinationFromBlueToRed);
            Scenes.ItemUp("Item_h_st3_tube_mix_1");
            Scenes.ItemUp("Item_h_st3_tube_purple");
            // 本：紫の液をかけると記号が変わる
            Haibara3Book book = Keys.Pad<Haibara3Book>("Book");
            Scenes.Point<UIEventTrigger>("Page", book, t => book.AddWater).gameObject.AddComponent<BoxCollider2D>();
            Keys.Fade("Symbol0", book);
            Keys.Fade("Symbol1", book);
            Transform floor = Kit.Obj("Floor", Scenes.Current.Walls).transform;
            Movers("k_st3_floor_", 6, floor);
            Kit.Set(Manager, "floorParent", floor);
            var buttons = Enumerable.Range(0, 2).Select(i => Solid<tk2dSprite>("a_st3_btn_" + i)).ToList();
            buttons.ForEach(b => { b.gameObject.AddComponent<tk2dButton>(); b.GetComponent<Collider>().enabled = false; });
            Kit.Set(Manager, "button", buttons);
        });
        Player.Tap("BG_TubeBlue");
        Player.Tap("BG_TubeRed");
        // 赤のアップで青を選んで混ぜる
        Player.Tap("OwnItemBox2");
        Player.Tap("OwnItemBox2");
        Player.Tap("OwnItemBox1");
        // Box 2, the red tube, is tapped twice, then box 1, the blue tube, is selected before
        // Examiner0 mixes them.
        Player.Tap("Examiner0");
        Assert.Equal("h_st3_tube_mix_1", Item(2));
        // 傾けたままでは振ったことにならない
        Player.Tilt(0, 0.9f, 0);
        Player.Wait(1f);
        Assert.Equal("h_st3_tube_mix_1", Item(2));
        // 20 回振る
        for (int i = 0; i < 20; i++)
        {
            Player.Tilt(0, 0, 0);
            // Each of the twenty shakes returns to 0 first, then moves to (0.9, -1). After that
            // box 2 is purple and the mixed line shows.
            Player.Tilt(0.9f, -1f, 0);
        }
        Assert.Equal("Haibara_3「試験管混ぜあわせた後」", Scenes.TextWindowText());
        Assert.Equal("h_st3_tube_purple", Item(2));
        Play.Talk();
        CloseItem();
        Player.Tap("OwnItemBox2");
        Player.Tap("BG_Book");
        Player.Tap("Page");
        Player.Wait(2.5f);
        // With the purple liquid selected, tapping Page fades Symbol0 in fully within 2.5 s.
        Assert.Equal(1f, Keys.Alpha(Player.Find("Symbol0").GetComponent<TweenAlpha>()));
        Player.Tap("ZoomCloseBtn");
        // 床のボタン：右、左、右と踏み、右を長く押す
        foreach (int n in new[] { 1, 0, 1 }) Player.Tap("a_st3_btn_" + n);
        Player.Hold("a_st3_btn_1", 3.8f);
        Assert.Equal("共通「灰原正解」", Scenes.TextWindowText());
        Play.Talk();
        Player.Wait(1f);
        // y 100 is the Movers target, so the last floor board has finished moving.
        Assert.Equal(100f, Player.Find("k_st3_floor_5").transform.localPosition.y);
        Assert.True(Unlocked);
        Play.Leave("Haibara_3");
    }

    [Fact]
    public void J26_Haibara_4()
    {
        Play.Stage("Haibara_4", () =>
        {
            Haibara4UpBall ball = Keys.Pad<Haibara4UpBall>("Ball");
            // The ball close-up gets a tappable Ball trigger and a label. OnTapBall switches the
            // label between 裏 and 表.
            Scenes.Point<UIEventTrigger>("Ball", ball, t => ball.OnTapBall).gameObject.AddComponent<BoxCollider2D>();
            Kit.Set(ball, "ラベル", Kit.Add<UILabel>("BallLabel", ball));
            Keys.Number(0, 0, 4);
        });
        // ボールの裏と表
        Keys.Enter("Ball", "Ball");
        UILabel side = Player.Find("BallLabel").GetComponent<UILabel>();
        Assert.Equal("裏", side.text);
        Player.Tap("Ball");
        Assert.Equal("表", side.text);
        Keys.Close();
        // 0, 0, 4 is the code registered in setup.
        Keys.Dial(0, 0, 4);
        Assert.Equal("共通「灰原正解」", Scenes.TextWindowText());
        Assert.True(Unlocked);
        Keys.Close();
        Play.Leave("Haibara_4");
    }

    [Fact]
    public void J27_Haibara_5()
    {
        TweenAlpha[] ga = null, ma = null;
        TweenScale water = null;
        Play.Stage("Haibara_5", () =>
        {
            Keys.Item("WaterGun", "h_st5_gun", 1);
            // The gun's item close-up holds WaterInGun, which reaches alpha 1 once the gun is
            // filled.
            Kit.Set(Scenes.Point<Haibara5WaterGun>("WaterGun", Scenes.ItemUp("Item_h_st5_gun").transform), "waterInGun", Keys.Fade("WaterInGun"));
            foreach (string name in new[] { "k_st5_room_water", "h_st5_wall0", "h_st5_wall1" }) Solid<BoxCollider>(name);
            Kit.Set(Manager, "hintWords_ga", ga = new[] { Keys.Fade("Ga") });
            Kit.Set(Manager, "hintWords_ma", ma = new[] { Keys.Fade("Ma") });
            Kit.Set(Manager, "waterOnBoard", new[] { Keys.Fade("BoardWater0"), Keys.Fade("BoardWater1") });
            Kit.Set(Manager, "waterOnRoom", water = Scenes.Point<TweenScale>("RoomWater"));
            water.enabled = false;
            // Two-digit code 2, 5.
            Keys.Number(2, 5);
        });
        Player.Tap("BG_WaterGun");
        Player.Tap("OwnItemBox1");
        Player.Tap("h_st5_wall0");
        // Using the gun on wall 0 before it is filled gives this line.
        Assert.Equal("Haibara_5「雫マークに水鉄砲を水無で使う」", Scenes.TextWindowText());
        Play.Talk();
        // 水を汲んで左右の的を撃つと文字が出る
        Player.Tap("k_st5_room_water");
        Player.Wait(1f);
        // With the gun selected, tapping the room water fills it within 1 s.
        Assert.Equal(1f, Keys.Alpha(Player.Find("WaterInGun").GetComponent<TweenAlpha>()));
        CloseItem();
        Player.Tap("OwnItemBox1");
        foreach (string wall in new[] { "h_st5_wall0", "h_st5_wall1" })
        {
            Player.Tap(wall);
            // After each wall is shot, 2.5 s and the dialogue pass before the next shot.
            Player.Wait(2.5f);
            Play.Talk();
        }
        // Both alphas are expected in 0..1, so a product of 1 means both hint words are fully
        // shown.
        Assert.Equal(1f, Keys.Alpha(ga[0]) * Keys.Alpha(ma[0]));
        // After both shots the gun's sprite in box 1 is off.
        Assert.False(Player.Find("OwnItem1").GetComponent<UISprite>().enabled);
        Keys.Dial(2, 5);
        Assert.True(Unlocked);
        Keys.Close();
        // 扉を開けると部屋の水が引く
        Player.Tap("Door");
        Assert.True(water.enabled);
        Player.Wait(2f);
        Player.Tap("DoorsBack");
        Player.Wait(0.5f);
        Assert.Equal("Clear", PlayerPrefs.GetString("Haibara_5"));
        // It then checks the saved Clear value and that the engine logged no errors.
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J28_Haibara_6()
    {
        TweenAlpha paint = null, number = null;
        Play.Stage("Haibara_6", () =>
        {
            Keys.Item("Ink", "h_st6_ink", 1);
            Solid<BoxCollider>("h_st6_wall_1");
            Solid<BoxCollider>("a_st6_switch");
            Kit.Set(Manager, "pcOnTable", Solid<tk2dSprite>("PcOnTabel"));
            Kit.Set(Manager, "onWallPaint", paint = Keys.Fade("Paint"));
            Kit.Set(Manager, "onPCNumber", number = Keys.Fade("PcNumber"));
            Keys.Number(8, 1);
        });
        // インクで壁に塗り、暗くすると見える。パソコンを開くと数字
        Player.Tap("BG_Ink");
        Player.Tap("OwnItemBox1");
        Player.Tap("h_st6_wall_1");
        Player.Tap("a_st6_switch");
        Player.Tap("PcOnTabel");
        Player.Wait(1f);
        // As above, a product of 1 means the paint and the PC number are both at full alpha.
        Assert.Equal(1f, Keys.Alpha(paint) * Keys.Alpha(number));
        // Keys.Tk2d reads the tk2d sprite name on PcOnTabel, which is h_st6_pc_open once the PC is
        // opened.
        Assert.Equal("h_st6_pc_open", Keys.Tk2d("PcOnTabel"));
        Keys.Dial(8, 1);
        Assert.Equal("共通「灰原正解」", Scenes.TextWindowText());
        Assert.True(Unlocked);
        Keys.Close();
        Play.Leave("Haibara_6");
    }
}
