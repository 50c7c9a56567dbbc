/*
 * Runs the paid-room stages Charges_1 to Charges_15 as xUnit tests. Each test passes Play.Stage a
 * setup lambda that builds the scene objects and sets their fields by name through Kit.Set. It
 * then replays taps through Player and asserts on owned items, active flags, sprite names and
 * dialogue text. The helpers share one naming scheme: Keypad builds buttons Tenkey0.. and
 * TenkeyOk, and Enter taps those same names, so the digits given to Keypad and to Enter must
 * match. Click adds a collider and a UIEventTrigger so that taps reach handler methods. Every test
 * ends with Leave.
 */
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>有料の部屋のステージ 1〜15。アップ画面の中身や場面の物はシーンが持っていた物として extra で足す</summary>
public class ChargesATests
{
    /// <summary>
    /// Returns the transform of the close-up made by Scenes.Up, so callers can parent that
    /// close-up's contents under it.
    /// </summary>
    static Transform Up(string name) { return Scenes.Up(name).transform; }

    /// <summary>タップで直接もらえるアイテム（名前は画像の名前）</summary>
    static T Item<T>(string name, string item, Component parent = null) where T : Component
    {
        // The optional parent lets an item live inside a close-up, as the knob key in Charges_6
        // and the umbrella handle in Charges_10 do.
        T point = Scenes.Point<T>(name, parent);
        // Only the 2D variant gets a click binding here; the point is both the button and the
        // handler, so tapping it runs its own OnPressObject.
        if (point is ItemZoomPoint2D press) Click(press, press, p => p.OnPressObject);
        Kit.Set(point, "入手経路", "画像");
        // The sprite name is what OwnItem later reads back from the inventory box, so a test can
        // assert on it, for example "st31_tooth".
        Kit.Set(point, "アイテム画像", new Sprite { name = item });
        return point;
    }

    /// <summary>
    /// テンキー（既定は NumberTenkey、OK ボタンで答え合わせ）：壁の BG_Tenkey で開くアップ UpTenkey に、
    /// 桁ごとの上ボタン Tenkey0.. と表示、OK ボタン TenkeyOk。下ボタンは無い（リストは同じ数の空き）
    /// </summary>
    static ZoomPoint Keypad(params int[] answer) { return Keypad<NumberTenkey>("answer", answer); }

    /// <summary>
    /// answerField is the name of the field that holds the answer: NumberTenkey uses "answer" and
    /// Charges12Tenkey uses "答え". The wall ZoomPoint is returned so that stages can store it as
    /// their bgTenkey.
    /// </summary>
    static ZoomPoint Keypad<T>(string answerField, int[] answer) where T : Tenkey
    {
        ZoomPoint zoom = Scenes.Point<ZoomPoint>("BG_Tenkey");
        Transform up = Up("UpTenkey");
        T key = Kit.Add<T>("Tenkey", up);
        // The answer's length sets the digit count: Keypad(2, 7) makes up buttons Tenkey0 and
        // Tenkey1 and two displays.
        var btn = new TenkeyBtn[answer.Length];
        var display = new UISprite[answer.Length];
        for (int i = 0; i < answer.Length; i++)
        {
            // SendBtnName is bound to the tap, and the name "Tenkey" + i is what Enter taps for
            // digit i.
            btn[i] = Scenes.Point<TenkeyBtn>("Tenkey" + i, up, p => p.SendBtnName);
            // Kit.Set finds the field by this exact name, so the string must keep the spelling the
            // field has in TenkeyBtn.
            Kit.Set(btn[i], "pearent", key);
            display[i] = Kit.Add<UISprite>("TenkeyDisplay" + i, up);
        }
        TenkeyOkBtn ok = Scenes.Point<TenkeyOkBtn>("TenkeyOk", up, p => p.CallAnswerChecker);
        Kit.Set(ok, "pearent", key);
        Kit.Set(key, "答え合わせのタイプ", "OKボタンを押して答え合わせ");
        Kit.Set(key, "ボタンの名前", "Tenkey");
        // With a cap of 9, each digit runs over 0 to 9. Enter reaches digit d by tapping the up
        // button d times, so a 0 in the answer needs no taps.
        Kit.Set(key, "カウント上限値", 9);
        Kit.Set(key, answerField, answer);
        Kit.Set(key, "upCountBtn", btn);
        // Same length as the up buttons, but every slot stays null.
        Kit.Set(key, "downCountBtn", new TenkeyBtn[answer.Length]);
        Kit.Set(key, "tenkeyDisplay", display);
        // okBtn takes a UI2DSprite, so one is added to the OK button's own object.
        Kit.Set(key, "okBtn", ok.gameObject.AddComponent<UI2DSprite>());
        return zoom;
    }

    /// <summary>テンキーを開いて数を入れ、OK を押し、台詞を閉じてアップを閉じる</summary>
    static void Enter(params int[] digits)
    {
        Player.Tap("BG_Tenkey");
        // Enter(2, 7) taps Tenkey0 twice and Tenkey1 seven times before pressing OK.
        for (int i = 0; i < digits.Length; i++)
            for (int n = 0; n < digits[i]; n++) Player.Tap("Tenkey" + i);
        Player.Tap("TenkeyOk");
        // A wrong entry shows no correct-answer text, so the assertion inside Matched fails the
        // test at this point.
        Matched();
        Close();
    }

    /// <summary>アップを閉じ、閉じるボタンの短い入力止めが解けるまで待つ</summary>
    static void Close(string button = "ZoomCloseBtn") { Player.Tap(button); Player.Wait(0.3f); }

    /// <summary>正解の台詞が出ている：読んで閉じる</summary>
    static void Matched() { Assert.Equal("共通「コナン正解」", Scenes.TextWindowText()); Play.Talk(); }

    /// <summary>鍵の開いたドアから出る：保存された結果を確かめる</summary>
    static void Leave(string stage)
    {
        // Asserts that the stage's door reports IsRestriction before Play.Leave checks the saved
        // result for the named stage.
        Assert.True(Scenes.Current.Door.IsRestriction);
        Play.Leave(stage);
    }

    /// <summary>close-up のボタン：押すと handler のメソッドが呼ばれる（シーンの EventDelegate）</summary>
    static T Click<T>(Component button, T handler, System.Func<T, EventDelegate.Callback> method)
    {
        // A collider is added only if none exists, so the same object can go through Click more
        // than once; Charges_10 binds two handlers to the umbrella handle.
        if (button.GetComponent<BoxCollider2D>() == null) button.gameObject.AddComponent<BoxCollider2D>();
        // An existing trigger is reused, so repeated Click calls on one object append to the same
        // onClick list.
        UIEventTrigger trigger = button.GetComponent<UIEventTrigger>() ?? button.gameObject.AddComponent<UIEventTrigger>();
        // method(handler) picks the callback on that handler, for example k => k.SetTooth gives
        // the SetTooth method of the Charge1UpKid1 instance.
        trigger.onClick.Add(new EventDelegate(method(handler)));
        // The handler is returned so that callers can chain Kit.Set onto the result.
        return handler;
    }

    /// <summary>
    /// Inventory boxes are named OwnItem1, OwnItem2 and so on. A box whose UISprite is disabled
    /// counts as empty and gives null; otherwise the sprite name is returned.
    /// </summary>
    static string OwnItem(int box) { GameObject item = Player.Find("OwnItem" + box); return item.GetComponent<UISprite>().enabled ? item.GetComponent<UISprite>().spriteName : null; }

    /// <summary>
    /// Taps the object with the given name count times in a row.
    /// </summary>
    static void Keys(int count, string name) { for (int i = 0; i < count; i++) Player.Tap(name); }

    [Fact]
    public void J47_Charges_1()
    {
        Play.Stage("Charges_1", () =>
        {
            // The tooth on the wall is picked up straight away and lands in box 1.
            Item<ItemZoomPoint>("BG_Tooth", "st31_tooth");
            Scenes.Point<TapSerifPoint>("kidPicture");
            // キッドの絵のアップは二つ（歯の穴を押すと、選んだ歯がはまる）
            foreach (string kid in new[] { "Kid1", "Kid2" })
            {
                Scenes.Point<ZoomPoint>("BG_" + kid);
                Transform up = Up("Up" + kid);
                UI2DSprite slot = Scenes.Point<UI2DSprite>(kid + "Tooth", up);
                // The two close-up scripts hold their slot under different field names, setTooth
                // for Kid1 and tooth for Kid2, so each one is set separately.
                if (kid == "Kid1") Kit.Set(Click(slot, Kit.Add<Charge1UpKid1>("UpKid1", up), k => k.SetTooth), "setTooth", slot);
                else Kit.Set(Click(slot, Kit.Add<Charge1UpKid2>("UpKid2", up), k => k.SetTooth), "tooth", slot);
            }
            // The keypad answer for this stage is 2 then 7.
            Keypad(2, 7);
        });
        // The stage opens with a tutorial, which must be closed before other taps.
        Player.Tap("TutorialCloseBtn");
        Player.Tap("BG_Tooth");
        Assert.Equal("st31_tooth", OwnItem(1));
        // 歯をはめる前の絵は何も言わない
        Player.Tap("kidPicture");
        Assert.Null(Scenes.TextWindowText());
        // Selecting box 1 and then tapping the Kid2 slot uses the tooth there, which leaves box 1
        // empty.
        Player.Tap("OwnItemBox1");
        Player.Tap("BG_Kid2");
        Player.Tap("Kid2Tooth");
        Player.Tap("ZoomCloseBtn");
        Assert.Null(OwnItem(1));
        // The wait lets the input block after closing wear off before the picture is tapped again.
        Player.Wait(0.3f);
        Player.Tap("kidPicture");
        // Once the tooth is in place, the same picture that was silent before now opens a
        // dialogue.
        Assert.Equal("Charges_1「歯をはめたキッドアップ」", Scenes.TextWindowText());
        Play.Talk();
        Enter(2, 7);
        Leave("Charges_1");
    }

    [Fact]
    public void J48_Charges_2()
    {
        Play.Stage("Charges_2", () =>
        {
            // The manager is cast to Charges2 so that the fields below are set on that stage type.
            Charges2 stage = (Charges2)Scenes.Current.Manager;
            TapSerifPoint piano = Scenes.Point<TapSerifPoint>("st32_btn_off");
            // The mark starts with the off sprite; the assertion after the tap checks that
            // pushPianoMark has replaced it.
            piano.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "st32_btn_off" };
            Kit.Set(stage, "pianoSerif", piano);
            Kit.Set(stage, "pushPianoMark", new Sprite { name = "st32_btn_on" });
            Kit.Set(stage, "itemMemo", Item<ItemZoomPoint>("BG_Memo", "st32_memo"));
            // The memo's item close-up has to exist because getting the memo opens it.
            Scenes.ItemUp("Item_st32_memo");
            Keypad(5, 3, 3);
        });
        // ピアノのマークで音が鳴り、1 秒後の会話でメモをもらう（メモのアップが開く）
        Player.Tap("st32_btn_off");
        Assert.Equal("st32_btn_on", Player.Find("st32_btn_off").GetComponent<SpriteRenderer>().sprite.name);
        // A wait of 1.2 s passes the one-second delay before the conversation.
        Player.Wait(1.2f);
        Assert.Equal("Charges_2「ピアノの音が流れた後」1/2", Scenes.TextWindowText());
        Play.Talk();
        Assert.Equal("st32_memo", OwnItem(1));
        // Item close-ups have their own close button, ItemZoomCloseBtn.
        Close("ItemZoomCloseBtn");
        Enter(5, 3, 3);
        Leave("Charges_2");
    }

    [Fact]
    public void J49_Charges_3()
    {
        Play.Stage("Charges_3", () =>
        {
            Charges3 stage = (Charges3)Scenes.Current.Manager;
            Item<ItemZoomPoint>("BG_Needle", "st33_needle");
            // The balloons hang under the first wall, and balloonParent points the stage at them.
            Transform balloons = Kit.Obj("Balloons", Scenes.Current.Walls.GetChild(0)).transform;
            foreach (string color in new[] { "Red", "Green", "Blue", "Yellow" })
            {
                GameObject balloon = Kit.Obj("Particle_" + color, balloons);
                balloon.AddComponent<ParticleSystem>();
                balloon.AddComponent<TweenPosition>().enabled = false;
                balloon.AddComponent<Charges3Balloon>();
                // Each tappable balloon_<color> sprite needs a 3D BoxCollider, since the tests tap
                // it by name.
                Kit.Add<SpriteRenderer>("balloon_" + color, balloon.transform).gameObject.AddComponent<BoxCollider>();
            }
            Kit.Set(stage, "balloonParent", balloons);
            // The tap order at the end of the test must match this pattern exactly: Blue, Red,
            // Yellow, Green.
            Kit.Set(stage, "正解のパターン", new[] { "Blue", "Red", "Yellow", "Green" });
            // 落ちる鍵：落ち終わると拾える（トゥイーンの onFinished）
            ItemZoomPoint key = Item<ItemZoomPoint>("BG_Key", "ItemKey");
            // Both restrictions start on, so the key can't be zoomed or taken until the fall tween
            // ends.
            Kit.Set(key, "アップ制限", "制限中");
            Kit.Set(key, "アイテムゲット制限", "入手制限中");
            TweenPosition fall = key.gameObject.AddComponent<TweenPosition>();
            fall.enabled = false;
            // Finishing the fall calls GetKeyRestrictionOff, which is what makes the key pickable
            // after the wait.
            fall.SetOnFinished(stage.GetKeyRestrictionOff);
            // The key stays inactive until the balloons are solved.
            key.gameObject.SetActive(false);
            Kit.Set(stage, "keyTween", fall);
        });
        Player.Tap("BG_Needle");
        Player.Tap("OwnItemBox1");
        foreach (string color in new[] { "Blue", "Red", "Yellow", "Green" }) Player.Tap("balloon_" + color);
        // A popped balloon is deactivated, and the needle is used up, so box 1 is empty again.
        Assert.False(Player.Find("balloon_Red").activeSelf);
        Assert.Null(OwnItem(1));
        // The 1.2 s wait gives the key time to fall before it is tapped.
        Player.Wait(1.2f);
        Player.Tap("BG_Key");
        Assert.Equal("ItemKey", OwnItem(1));
        Player.Tap("OwnItemBox1");
        // Using the key on the Door replaces the keypad in this stage.
        Player.Tap("Door");
        Leave("Charges_3");
    }

    [Fact]
    public void J50_Charges_4()
    {
        // This stage has only a keypad, answer 3 1 4.
        Play.Stage("Charges_4", () => Keypad(3, 1, 4));
        // 鍵のかかったドアは開かない
        Player.Tap("Door");
        // Before the answer is entered, tapping the Door leaves IsOpenDoor false.
        Assert.False(Scenes.Current.Door.IsOpenDoor);
        Enter(3, 1, 4);
        Leave("Charges_4");
    }

    [Fact]
    public void J51_Charges_5()
    {
        Play.Stage("Charges_5", () =>
        {
            Scenes.Point<BoxCollider>("h_st6_table");
            BoxCollider open = Scenes.Point<BoxCollider>("st35_table_open");
            // The open table starts hidden, and the manager shows or hides it through openTable.
            open.gameObject.SetActive(false);
            Kit.Set(Scenes.Current.Manager, "openTable", open.gameObject);
            Keypad(0, 6);
        });
        Player.Tap("h_st6_table");
        // A tap on the closed table shows the open one, and a tap on the open one hides it again.
        Assert.True(Player.Find("st35_table_open").activeSelf);
        Player.Tap("st35_table_open");
        Assert.False(Player.Find("st35_table_open").activeSelf);
        Enter(0, 6);
        Leave("Charges_5");
    }

    [Fact]
    public void J52_Charges_6()
    {
        Play.Stage("Charges_6", () =>
        {
            // ドアのぶのアップ：のぶを押すと外れて、中の鍵（st36_key_1）が取れる
            Scenes.Point<ZoomPoint>("BG_m_st6_knob");
            Transform knobUp = Up("Upm_st6_knob");
            Charges6Knob knob = Kit.Add<Charges6Knob>("Knob", knobUp);
            // The whole knob is the button; ChangeKnobSprite runs on tap.
            UI2DSprite whole = Scenes.Point<UI2DSprite>("st36_knob", knobUp);
            Click(whole, knob, k => k.ChangeKnobSprite);
            ItemZoomPoint2D key = Item<ItemZoomPoint2D>("BG_st36_key_1", "st36_key_1", knobUp);
            // The key inside the knob stays hidden until releaseKnob shows it.
            key.gameObject.SetActive(false);
            Kit.Set(knob, "knob", whole);
            Kit.Set(knob, "releaseKnob", new[] { key.gameObject.AddComponent<UI2DSprite>() });
            // 格子のアップ：鍵でとげを四つ外すと板が外れる
            Scenes.Point<ZoomPoint>("BG_Grate");
            Transform grateUp = Up("UpGrate");
            Charges6Grate grate = Kit.Add<Charges6Grate>("Grate", grateUp);
            UI2DSprite board = Kit.Add<UI2DSprite>("GrateBoard", grateUp);
            // The four spikes are children of the board, and each tap calls RemoveSpike on the
            // same Charges6Grate.
            for (int i = 0; i < 4; i++) Click(Kit.Add<UI2DSprite>("spike" + i, board), grate, g => g.RemoveSpike);
            Kit.Set(grate, "board", board);
            // The wall Board is hidden together with the close-up board once all spikes are
            // removed.
            Kit.Set(Scenes.Current.Manager, "board", Scenes.Point<SpriteRenderer>("Board"));
            Keypad(8, 1);
        });
        Player.Tap("BG_m_st6_knob");
        // The first time the knob close-up is opened, a two-page dialogue appears.
        Assert.Equal("Charges_6「ドアのぶが取れた時」1/2", Scenes.TextWindowText());
        Play.Talk();
        Player.Tap("st36_knob");
        Player.Tap("BG_st36_key_1");
        Assert.Equal("st36_key_1", OwnItem(1));
        Close();
        // ドライバーを見つけた後は、のぶの会話は出ない
        Player.Tap("BG_m_st6_knob");
        Assert.Null(Scenes.TextWindowText());
        Close();
        Player.Tap("OwnItemBox1");
        Player.Tap("BG_Grate");
        // After four spikes the close-up board and the wall Board are both inactive, and the key
        // in box 1 is used up.
        for (int i = 0; i < 4; i++) Player.Tap("spike" + i);
        Assert.False(Player.Find("GrateBoard").activeSelf);
        Assert.False(Player.Find("Board").activeSelf);
        Assert.Null(OwnItem(1));
        Close();
        Enter(8, 1);
        Leave("Charges_6");
    }

    [Fact]
    public void J53_Charges_7()
    {
        // This stage has only a keypad, answer 1 9 2.
        Play.Stage("Charges_7", () => Keypad(1, 9, 2));
        Enter(1, 9, 2);
        Leave("Charges_7");
    }

    [Fact]
    public void J54_Charges_8()
    {
        // A pin's rotation tween starts disabled, so it only runs when the stage turns it on.
        TweenRotation Pin(string name, Component parent = null)
        {
            TweenRotation pin = Scenes.Point<TweenRotation>(name, parent);
            pin.enabled = false;
            return pin;
        }
        Play.Stage("Charges_8", () =>
        {
            GameManager stage = Scenes.Current.Manager;
            Item<ItemZoomPoint>("BG_GearBlue", "st38_gear_blue");
            Item<ItemZoomPoint>("BG_GearRed", "st38_gear_red");
            Scenes.Point<BoxCollider>("SetBlueGear");
            Scenes.Point<BoxCollider>("SetRedGear");
            foreach (string color in new[] { "Blue", "Red" })
            {
                // "Blue" becomes BG_st38_gear_blue with item st38_gear_blue; the placed gears
                // start hidden until they are set.
                ItemZoomPoint placed = Item<ItemZoomPoint>("BG_st38_gear_" + color.ToLower(), "st38_gear_" + color.ToLower());
                placed.gameObject.SetActive(false);
                // These end up as the fields wallBlueGear and wallRedGear on the manager.
                Kit.Set(stage, "wall" + color + "Gear", placed);
            }
            Kit.Set(stage, "bgShortPin", Pin("BgShortPin"));
            Kit.Set(stage, "bgLongPin", Pin("BgLongPin"));
            Transform up = Up("Upst38_clock");
            Charges8Clock clock = Kit.Add<Charges8Clock>("Clock", up);
            Kit.Set(clock, "shortPin", Pin("ShortPin", up));
            Kit.Set(clock, "longPin", Pin("LongPin", up));
            // The keypad's wall point is stored as bgTenkey; after a correct entry its BoxCollider
            // is found disabled.
            Kit.Set(stage, "bgTenkey", Keypad(4, 2, 0));
        });
        Player.Tap("BG_GearBlue");
        Player.Tap("BG_GearRed");
        Player.Tap("OwnItemBox1");
        Player.Tap("SetBlueGear");
        // Setting the blue gear opens the clock close-up, which UpScreen reports as the current
        // close-up.
        Assert.Equal("Upst38_clock", Object.FindObjectOfType<UpScreen>().NowUpObjectName);
        Player.Wait(1.2f);
        // With only one gear set, the short hand ends at 270°. The comparison is made to one
        // decimal place.
        Assert.Equal(270f, Player.Find("ShortPin").transform.localRotation.eulerAngles.z, 1);
        Close();
        Player.Tap("OwnItemBox2");
        Player.Tap("SetRedGear");
        Player.Wait(1.2f);
        // 歯車が二つで時計は 4 時 20 分（針は二本とも −30°）
        foreach (string pin in new[] { "ShortPin", "LongPin", "BgShortPin", "BgLongPin" })
            Assert.Equal(330f, Player.Find(pin).transform.localRotation.eulerAngles.z, 1);
        Close();
        Enter(4, 2, 0);
        Assert.False(Player.Find("BG_Tenkey").GetComponent<BoxCollider>().enabled);
        Leave("Charges_8");
    }

    [Fact]
    public void J55_Charges_9()
    {
        Play.Stage("Charges_9", () =>
        {
            ZoomPoint zoom = Keypad(6, 6, 6);
            // The SpriteRenderer lets the stage swap the keypad sprite for blackTenkeySprite after
            // it is solved.
            zoom.gameObject.AddComponent<SpriteRenderer>();
            Kit.Set(Scenes.Current.Manager, "bgTenkey", zoom);
            Kit.Set(Scenes.Current.Manager, "blackTenkeySprite", new Sprite { name = "st39_tenkey_black" });
        });
        Enter(6, 6, 6);
        Assert.Equal("st39_tenkey_black", Player.Find("BG_Tenkey").GetComponent<SpriteRenderer>().sprite.name);
        Leave("Charges_9");
    }

    [Fact]
    public void J56_Charges_10()
    {
        Play.Stage("Charges_10", () =>
        {
            GameManager stage = Scenes.Current.Manager;
            // 傘のアップ：柄を 3 回振ると、柄の鍵（st40_key）が取れる
            Scenes.Point<ZoomPoint>("BG_Umbrella");
            Transform umbrellaUp = Up("UpUmbrella");
            Charges10Unbrella umbrella = Kit.Add<Charges10Unbrella>("Umbrella", umbrellaUp);
            umbrella.gameObject.AddComponent<Animation>();
            // The key item is a child of the umbrella, and it is restricted so that a tap alone
            // doesn't hand it over.
            ItemZoomPoint2D handle = Item<ItemZoomPoint2D>("BG_st40_key", "st40_key", umbrella);
            Kit.Set(handle, "アイテムゲット制限", "入手制限中");
            // Both handlers are on the same tap: SendGetHandleEvent is added first and OnTapHandle
            // after it.
            Click(handle, umbrella, u => u.SendGetHandleEvent);
            Click(handle, umbrella, u => u.OnTapHandle);
            Kit.Set(stage, "bgUmbrellaHandle", Scenes.Point<SpriteRenderer>("BgUmbrellaHandle"));
            // 時計のアップ：三本の針を合わせると鍵穴が出る
            Kit.Set(stage, "bgTenkey", Scenes.Point<ZoomPoint>("BG_Clock"));
            Transform clockUp = Up("UpClock");
            Charges10ClockTenkey clock = Kit.Add<Charges10ClockTenkey>("Clock", clockUp);
            var btn = new ClockTenkeyBtn[3];
            for (int i = 0; i < 3; i++)
            {
                btn[i] = Scenes.Point<ClockTenkeyBtn>("ClockBtn" + i, clockUp, b => b.SendBtnNo);
                Kit.Set(btn[i], "parent", clock);
                // Each button gets the string ClockBtn, the prefix of its object name, as its
                // 除去する文字列.
                Kit.Set(btn[i], "除去する文字列", "ClockBtn");
            }
            Kit.Set(clock, "btn", btn);
            // The answer 3, 1, 2 matches the tap counts below: ClockBtn0 three times, ClockBtn1
            // once and ClockBtn2 twice.
            Kit.Set(clock, "answer", new[] { 3, 1, 2 });
            UI2DSprite keyHole = Scenes.Point<UI2DSprite>("KeyHole", clockUp);
            Click(keyHole, clock, c => c.UseKey);
            // The keyhole stays hidden until the hands match; UseKey runs when it is tapped.
            keyHole.gameObject.SetActive(false);
            Kit.Set(clock, "keyHole", keyHole);
        });
        Player.Tap("BG_Umbrella");
        // After four taps on the handle the key is in box 1 and the wall handle is hidden.
        Keys(4, "BG_st40_key");
        Assert.Equal("st40_key", OwnItem(1));
        Assert.False(Player.Find("BgUmbrellaHandle").activeSelf);
        Close();
        Player.Tap("BG_Clock");
        Keys(3, "ClockBtn0");
        Keys(1, "ClockBtn1");
        Keys(2, "ClockBtn2");
        Player.Wait(1f);
        Assert.False(Player.Find("shortPin").activeSelf);
        Player.Tap("OwnItemBox1");
        Player.Tap("KeyHole");
        Matched();
        Close();
        Leave("Charges_10");
    }

    [Fact]
    public void J57_Charges_11()
    {
        Play.Stage("Charges_11", () =>
        {
            // 3×3 のライツアウト：答えは左上と右下を押した形
            Scenes.Point<ZoomPoint>("BG_Panel");
            Transform up = Up("UpPanel");
            Charges11LightsOut lights = Kit.Add<Charges11LightsOut>("LightsOut", up);
            // Cells are numbered row by row, 0 1 2 / 3 4 5 / 6 7 8, which the edge lists below
            // also follow.
            var grid = new UISprite[9];
            for (int i = 0; i < 9; i++)
            {
                grid[i] = Scenes.Point<UISprite>("Panel" + i, up);
                LightsOutBtn cell = Click(grid[i], grid[i].gameObject.AddComponent<LightsOutBtn>(), b => b.SendBtnNo);
                Kit.Set(cell, "parent", lights);
                Kit.Set(cell, "除去する文字列", "Panel");
            }
            // blockSize is read as a boxed object, x is set on that box and the box is written
            // back. This makes the change stick even if blockSize is a value type.
            object size = Kit.Get<object>(lights, "blockSize");
            size.GetType().GetField("x").SetValue(size, 3);
            Kit.Set(lights, "blockSize", size);
            Kit.Set(lights, "grid", grid);
            Kit.Set(lights, "topedgeNo", new[] { 0, 1, 2 });
            Kit.Set(lights, "bottomedgeNo", new[] { 6, 7, 8 });
            Kit.Set(lights, "leftedgeNo", new[] { 0, 3, 6 });
            Kit.Set(lights, "rightedgeNo", new[] { 2, 5, 8 });
            // With each press flipping a cell and its neighbours, pressing 0 flips 0, 1 and 3, and
            // pressing 8 flips 5, 7 and 8. That gives true at 0, 1, 3, 5, 7 and 8.
            Kit.Set(lights, "answerFlag", new[] { true, true, false, true, false, true, false, true, true });
            Kit.Set(lights, "光るパネル名", "st41_panel_on");
            Kit.Set(lights, "元のパネル名", "st41_panel_off");
        });
        Player.Tap("BG_Panel");
        Player.Tap("Panel0");
        // After only one press the pattern doesn't match, so no dialogue shows yet.
        Assert.Null(Scenes.TextWindowText());
        Player.Tap("Panel8");
        // Panel5 is one of the cells that pressing Panel8 lights.
        Assert.Equal("st41_panel_on", Player.Find("Panel5").GetComponent<UISprite>().spriteName);
        Matched();
        Close();
        Leave("Charges_11");
    }

    [Fact]
    public void J58_Charges_12()
    {
        Play.Stage("Charges_12", () =>
        {
            // ブラックライト：アイテムのアップでスイッチを入れる
            Item<ItemZoomPoint>("BG_Light", "st42_light_off");
            // The switch lives in the light item's own close-up, opened when the item is picked
            // up.
            Transform lightUp = Scenes.ItemUp("Item_st42_light_off").transform;
            Charges12Light light = Kit.Add<Charges12Light>("BlackLight", lightUp);
            Kit.Set(light, "blackLight", Kit.Add<UISprite>("LightSprite", lightUp));
            Click(Scenes.Point<UI2DSprite>("LightSwitch", lightUp), light, l => l.OnPushLightSwtich);
            // メモ：ライトを当てると隠れた線が見える
            Scenes.Point<ZoomPoint>("BG_Memo");
            Transform memoUp = Up("UpMemo");
            Charges12Memo memo = Kit.Add<Charges12Memo>("Memo", memoUp);
            UI2DSprite paper = Scenes.Point<UI2DSprite>("MemoPaper", memoUp);
            Click(paper, memo, m => m.OnTouchMemo);
            Kit.Set(memo, "memo", paper);
            // Index 0 is the plain memo and index 1 is the memo with the line that the light
            // reveals.
            Kit.Set(memo, "memoSprite", new[] { new Sprite { name = "st42_memo" }, new Sprite { name = "st42_memo_line" } });
            // The keypad is Charges12Tenkey, whose answer field is named 答え.
            Keypad<Charges12Tenkey>("答え", new[] { 2, 1 });
        });
        Player.Tap("BG_Light");
        Player.Tap("LightSwitch");
        Assert.Equal("st42_light_on", Player.Find("LightSprite").GetComponent<UISprite>().spriteName);
        Close("ItemZoomCloseBtn");
        // With the light selected in box 1, a touch on the memo switches it to its lined sprite.
        Player.Tap("OwnItemBox1");
        Player.Tap("BG_Memo");
        Player.Tap("MemoPaper");
        Assert.Equal("st42_memo_line", Player.Find("MemoPaper").GetComponent<UI2DSprite>().sprite2D.name);
        Close();
        Enter(2, 1);
        // On this keypad the display shows its own digit sprites: digit 2 reads st42_tenkey_2.
        Assert.Equal("st42_tenkey_2", Player.Find("TenkeyDisplay0").GetComponent<UISprite>().spriteName);
        Leave("Charges_12");
    }

    [Fact]
    public void J59_Charges_13()
    {
        // A four-digit keypad; the 0 in the answer needs no taps.
        Play.Stage("Charges_13", () => Keypad(7, 0, 3, 1));
        Enter(7, 0, 3, 1);
        Leave("Charges_13");
    }

    [Fact]
    public void J60_Charges_14()
    {
        Play.Stage("Charges_14", () =>
        {
            GameManager stage = Scenes.Current.Manager;
            // 破ったメモ二枚：アップで他方を選んでメモを押すと一枚に合わさる
            foreach (int n in new[] { 1, 2 })
            {
                Item<ItemZoomPoint>("BG_Memo" + n, "st44_memo_" + n);
                Transform itemUp = Scenes.ItemUp("Item_st44_memo_" + n).transform;
                // Each memo close-up has a tappable memo that calls SendAction.
                Scenes.Point<TapSerifPoint2D>("ItemMemo" + n, itemUp, p => p.SendAction);
                if (n == 1)
                {
                    // Only memo 1's close-up gets the Charges14Memo with its two half tweens,
                    // which start disabled.
                    Charges14Memo halves = Kit.Add<Charges14Memo>("Memos", itemUp);
                    var tween = new TweenPosition[2];
                    for (int i = 0; i < 2; i++) (tween[i] = Kit.Add<TweenPosition>("Half" + i, itemUp)).enabled = false;
                    Kit.Set(halves, "memos", tween);
                }
            }
            // ライトのアップ：メモを置き、ライトを点けると下のメモが透ける
            Scenes.Point<ZoomPoint>("BG_Light");
            Transform lightUp = Up("UpLight");
            Charges14UpLight light = Kit.Add<Charges14UpLight>("Light", lightUp);
            UI2DSprite baseLight = Scenes.Point<UI2DSprite>("BaseLight", lightUp);
            Kit.Set(Click(baseLight, light, l => l.TapLightAction), "baseLight", baseLight);
            var onLight = new GameObject[3];
            string[] names = { "Memo1", "Memo2", "Memo1_2" };
            // Memo1, Memo2 and Memo1_2 lie on the light as hidden points, and onLightMemo shows
            // the one that fits.
            for (int i = 0; i < 3; i++) (onLight[i] = Kit.Add<ItemZoomPoint2D>(names[i], light).gameObject).SetActive(false);
            Kit.Set(light, "onLightMemo", onLight);
            Kit.Set(light, "underMemo", Kit.Add<UI2DSprite>("UnderMemo", lightUp));
            Kit.Set(stage, "bgBaseLight", Scenes.Point<SpriteRenderer>("BgBaseLight"));
            Kit.Set(stage, "lightSprite", new[] { new Sprite { name = "st44_light_off" }, new Sprite { name = "st44_light_on" } });
            Keypad(3, 3, 9);
        });
        Player.Tap("BG_Memo1");
        Close("ItemZoomCloseBtn");
        Player.Tap("BG_Memo2");
        // With memo 1 selected, tapping memo 2 joins the halves. After the 2 s wait box 2 is empty
        // and no dialogue shows.
        Player.Tap("OwnItemBox1");
        Player.Tap("ItemMemo2");
        Player.Wait(2f);
        Assert.Null(OwnItem(2));
        Assert.Null(Scenes.TextWindowText());
        Player.Tap("OwnItemBox1");
        Player.Tap("BG_Light");
        // The first tap with the joined memo selected places it as Memo1_2 and empties box 1.
        Player.Tap("BaseLight");
        Assert.True(Player.Find("Memo1_2").activeSelf);
        Assert.Null(OwnItem(1));
        // The second tap turns the light on: the wall shows st44_light_on and the under memo turns
        // half see-through, alpha 0.5.
        Player.Tap("BaseLight");
        Assert.Equal("st44_light_on", Player.Find("BgBaseLight").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0.5f, Player.Find("UnderMemo").GetComponent<UI2DSprite>().color.a);
        Close();
        Enter(3, 3, 9);
        Leave("Charges_14");
    }

    [Fact]
    public void J61_Charges_15()
    {
        Play.Stage("Charges_15", () =>
        {
            // The manager gets both the keypad and the door hint point.
            Kit.Set(Scenes.Current.Manager, "bgTenkey", Keypad(2, 4, 8));
            Kit.Set(Scenes.Current.Manager, "onDoorHint", Scenes.Point<ZoomPoint>("BG_DoorHint"));
        });
        Enter(2, 4, 8);
        // After a correct entry the colliders of both the door hint and the keypad are disabled.
        Assert.False(Player.Find("BG_DoorHint").GetComponent<BoxCollider>().enabled);
        Assert.False(Player.Find("BG_Tenkey").GetComponent<BoxCollider>().enabled);
        Leave("Charges_15");
    }
}
