/*
 * Checks the parts every stage shares, using Garvilia_1 with objects added through Play.Start's
 * extra callback. These cover the opening talk and its input block, the one-time tutorial, walls
 * and close-ups. Items and their states, the menu, the door with the clear joint, and where a
 * sixth stage leads are checked too. Scenes.Point, Scenes.Up and Scenes.ItemUp build tappable
 * points and close-up screens, and Kit.Set fills their fields by name. A restart through Player.Do
 * keeps the save, while Play.Stage starts a new one, which matters for the tutorial flag and the
 * clear records.
 */
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>どのステージでも使う仕組み（Garvilia_1 で）</summary>
public class StageTests
{
    [Fact]
    public void J09_Stage_start()
    {
        Play.Start("Garvilia_1");
        Player.Wait(0.3f);
        // 最初の会話は出ているが、フェードインが終わるまで入力は遮られる
        Assert.Equal("Garvilia_1「ステージ開始イベント」1/2", Scenes.TextWindowText());
        Player.Tap("UIActionBtn");
        Player.Wait(1.5f);
        // The tap made at 0.3 seconds was ignored: after 1.5 more seconds the window still shows
        // the first line.
        Assert.Equal("Garvilia_1「ステージ開始イベント」1/2", Object.FindObjectOfType<Serif>().WordsText.text);
        Play.Talk();
        // ステージ 1 はチュートリアルを一度だけ出す
        Assert.True(Player.Find("Tutorial").activeSelf);
        // isShowTutorial is stored as "true". The restart below keeps the save, so the tutorial
        // must stay hidden there.
        Assert.Equal("true", PlayerPrefs.GetString("isShowTutorial"));
        Player.Tap("TutorialNextBtn");
        // After Next, Back shows and Next hides, so the tutorial has two pages here.
        Assert.True(Player.Find("TutorialBackBtn").activeSelf);
        Assert.False(Player.Find("TutorialNextBtn").activeSelf);
        Player.Tap("TutorialCloseBtn");
        Assert.False(Player.Find("Tutorial").activeSelf);
        Player.Do("scene Garvilia_1");
        Player.Wait(1f);
        Play.Talk();
        Assert.False(Player.Find("Tutorial").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J10_Dialogue()
    {
        // The extinguisher point's action is SendAction, so tapping it starts that object's talk.
        Play.Start("Garvilia_1", () => Scenes.Point<TapSerifPoint2D>("FireExtinguisher", null, p => p.SendAction));
        Player.Wait(1f);
        Serif serif = Object.FindObjectOfType<Serif>();
        // 文字送り：途中まで出ている。タップで全部、次のタップで次の行
        Assert.NotEqual(serif.CharaSerif, serif.WordsText.text);
        Assert.StartsWith(serif.WordsText.text, serif.CharaSerif);
        Player.Tap("UIActionBtn");
        Assert.Equal("Garvilia_1「ステージ開始イベント」1/2", serif.WordsText.text);
        Player.Tap("UIActionBtn");
        Assert.Equal("Garvilia_1「ステージ開始イベント」2/2", serif.CharaSerif);
        // On the last line the button reads 閉じる, and one more tap closes the window, so
        // TextWindowText returns null.
        Assert.Equal("閉じる", Player.Find("UIActionBtnLabel").GetComponent<UILabel>().text);
        Player.Tap("UIActionBtn");
        Assert.Null(Scenes.TextWindowText());
        Player.Tap("TutorialCloseBtn");
        // 話す場所をタップすると、その物の会話が出る
        Player.Tap("FireExtinguisher");
        Assert.Equal("Garvilia_1「消化器アップ」1/2", Scenes.TextWindowText());
        Assert.Empty(Engine.Errors);
    }

    static Vector3 Pos(string name) => Player.Find(name).transform.localPosition;

    [Fact]
    public void J11_Walls()
    {
        Play.Stage("Garvilia_1");
        Player.Tap("TutorialCloseBtn");
        Player.Tap("RightArrow");
        Assert.Equal(Vector3.zero, Pos("Wall1"));
        Player.Tap("LeftArrow");
        Player.Tap("LeftArrow");
        Assert.Equal(Vector3.zero, Pos("Wall7"));
        // やり直すと正面の壁から
        Player.Do("scene Garvilia_1");
        Player.Wait(0.7f);
        Play.Talk();
        Player.Tap("RightArrow");
        Assert.Equal(Vector3.zero, Pos("Wall1"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J12_Close_ups()
    {
        Play.Stage("Garvilia_1", () =>
        {
            Scenes.Point<ZoomPoint2D>("BG_Tenkey", null, p => p.OnPressObject);
            // アップ制限 set to 2 blocks BG_Shelf's close-up, which is why tapping it below leaves
            // UpShelf absent.
            Kit.Set(Scenes.Point<ZoomPoint2D>("BG_Shelf", null, p => p.OnPressObject), "アップ制限", 2);
            Scenes.Point<ZoomPoint>("BG_Desk");
            Scenes.Up("UpTenkey");
            Scenes.Up("UpShelf");
            Scenes.Up("UpDesk");
        });
        Player.Tap("TutorialCloseBtn");
        Player.Tap("BG_Shelf");
        Assert.Null(GameObject.Find("UpShelf"));
        Player.Tap("BG_Tenkey");
        Assert.NotNull(GameObject.Find("UpTenkey"));
        Assert.Equal("閉じる", Player.Find("UIActionBtnLabel").GetComponent<UILabel>().text);
        // The tenkey close-up closes with the action button and the desk one with ZoomCloseBtn.
        // Both remove the close-up object.
        Player.Tap("UIActionBtn");
        Assert.Null(GameObject.Find("UpTenkey"));
        Player.Tap("BG_Desk");
        Assert.NotNull(GameObject.Find("UpDesk"));
        Player.Tap("ZoomCloseBtn");
        Assert.Null(GameObject.Find("UpDesk"));
        // 閉じるボタンの後、少しすると UI はまた押せる
        Player.Wait(0.3f);
        Player.Tap("RightArrow");
        Assert.Equal(Vector3.zero, Pos("Wall1"));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Garvilia_1 の消火器と炎（消火器の制限は解いておく）</summary>
    static void FireScene()
    {
        ItemZoomPoint extinguisher = Scenes.Point<ItemZoomPoint>("BG_FireExtinguisher");
        // アイテム番号 1 ties this point to the sprite Item1, whose sprite name FireExtinguisher_pin is
        // what the item box then shows.
        Kit.Set(extinguisher, "アイテム番号", 1);
        Scenes.Point<tk2dSprite>("Item1").SetSprite("FireExtinguisher_pin");
        tk2dSprite fire = Scenes.Point<tk2dSprite>("BG_FireAnime");
        // The BoxCollider makes the fire sprite tappable, so a selected item can be used on it.
        fire.gameObject.AddComponent<BoxCollider>();
        // The manager's fields are filled by name so that the stage logic finds the extinguisher
        // and the fire it acts on.
        Kit.Set(Scenes.Current.Manager, "fireExtingsuisher", extinguisher);
        Kit.Set(Scenes.Current.Manager, "fire", fire);
        // 拾った消火器はピンが付いている：アップ画面でピンを抜くと使える消火器になる
        ChangeItemStatePoint pin = Scenes.Point<ChangeItemStatePoint>("Pin", Scenes.ItemUp("Item_FireExtinguisher_pin").transform, p => p.ChangeItemState);
        Kit.Set(pin, "古いアイテムの名", "FireExtinguisher_pin");
        Kit.Set(pin, "新しいアイテムの名", "FireExtinguisher");
        Kit.Set(pin, "新しいアップ画面の名", "FireExtinguisher");
        Scenes.ItemUp("Item_FireExtinguisher");
    }

    [Fact]
    public void J13_Items()
    {
        Play.Stage("Garvilia_1", FireScene);
        Player.Tap("TutorialCloseBtn");
        // 特定条件下のみの入手は、条件が true になるまで何も渡さない
        ItemZoomPoint extinguisher = Player.Find("BG_FireExtinguisher").GetComponent<ItemZoomPoint>();
        // アイテムゲット制限 2 makes the pickup wait on isTrueDelegate. The first tap leaves the object in
        // place, and once the delegate returns true the next tap picks it up.
        Kit.Set(extinguisher, "アイテムゲット制限", 2);
        Player.Tap("BG_FireExtinguisher");
        Assert.True(Player.Find("BG_FireExtinguisher").activeSelf);
        extinguisher.isTrueDelegate = () => true;
        // 拾う：アイテム欄の 1 番に入り、場面の物は消える
        Player.Tap("BG_FireExtinguisher");
        Assert.Equal("FireExtinguisher_pin", Player.Find("OwnItem1").GetComponent<UISprite>().spriteName);
        Assert.False(Player.Find("BG_FireExtinguisher").activeSelf);
        // 選ぶ、もう一度で見る、状態を変える、閉じる
        Player.Tap("OwnItemBox1");
        Assert.Equal("UI_itembox_on", Player.Find("OwnItemBox1").GetComponent<UISprite>().spriteName);
        Player.Tap("OwnItemBox1");
        Player.Tap("Pin");
        Assert.Equal("FireExtinguisher", Player.Find("OwnItem1").GetComponent<UISprite>().spriteName);
        Assert.NotNull(GameObject.Find("Item_FireExtinguisher"));
        Player.Tap("UIActionBtn");
        Assert.Null(GameObject.Find("Item_FireExtinguisher"));
        // 使う：選んだ消火器で炎を消すとドアが開けられる
        Player.Tap("OwnItemBox1");
        Player.Tap("BG_FireAnime");
        Player.Wait(1f);
        // Once the fire is put out, the used extinguisher's box sprite is turned off.
        Assert.False(Player.Find("OwnItem1").GetComponent<UISprite>().enabled);
        Assert.True(Scenes.Current.Door.IsRestriction);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J14_Menu()
    {
        Play.Stage("Garvilia_1");
        Player.Tap("TutorialCloseBtn");
        Player.Tap("MenuBtn");
        Assert.True(Player.Find("Menu").activeSelf);
        // Opening the menu also enables the Blur image effect.
        Assert.True(Object.FindObjectOfType<UnityStandardAssets.ImageEffects.Blur>().enabled);
        Player.Tap("ReportBtn");
        Player.Tap("ReviewBtn");
        Assert.StartsWith("mailto:", Engine.OpenedUrls[0]);
        // Report opens a mailto link first and Review opens one more URL, so there are two in
        // total.
        Assert.Equal(2, Engine.OpenedUrls.Count);
        Player.Tap("CloseMenuBtn");
        Assert.False(Player.Find("Menu").activeSelf);
        Player.Wait(0.3f);
        // Each exit button leaves the scene, so every case starts the stage again.
        foreach (var (button, scene) in new[] { ("RetryBtn", "Garvilia_1"), ("GoSelectBtn", "StageSelect"), ("HomeBtn", "Title") })
        {
            Play.Stage("Garvilia_1");
            Player.Tap("TutorialCloseBtn");
            Player.Tap("MenuBtn");
            Player.Tap(button);
            Player.Wait(1f);
            Assert.Equal(scene, Engine.ActiveScene);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J15_Door_and_clear()
    {
        Play.Stage("Garvilia_1", FireScene);
        Player.Tap("TutorialCloseBtn");
        // 鍵のかかったドアは開かない、奥はドアの陰
        Player.Tap("Door");
        Player.Tap("DoorsBack");
        Assert.False(Scenes.Current.Door.IsOpenDoor);
        // The stage's clear key stays empty until the player passes through the door.
        Assert.Equal("", PlayerPrefs.GetString("Garvilia_1"));
        Player.Tap("BG_FireExtinguisher");
        Player.Tap("OwnItemBox1");
        Player.Tap("OwnItemBox1");
        Player.Tap("Pin");
        Player.Tap("UIActionBtn");
        Player.Tap("OwnItemBox1");
        Player.Tap("BG_FireAnime");
        Player.Wait(1f);
        Player.Tap("Door");
        Player.Wait(2f);
        Assert.True(Scenes.Current.Door.IsOpenDoor);
        Player.Tap("DoorsBack");
        Player.Wait(0.5f);
        Assert.Equal("Clear", PlayerPrefs.GetString("Garvilia_1"));
        // The joint label names the room and the two-digit stage number.
        Assert.Equal("コナンの部屋 01クリア", Player.Find("JointLabel").GetComponent<UILabel>().text);
        Player.Tap("NextBtn");
        Player.Wait(1f);
        Assert.Equal("Garvilia_2", Engine.ActiveScene);
        Assert.Empty(Engine.Errors);
        // 広告のマネージャーが無くてもクリアのジョイントが出る
        Play.Stage("Garvilia_2", () => Player.Find("AdManager").SetActive(false));
        Scenes.Current.Door.RestrictionOff();
        Play.ThroughDoor();
        Assert.True(Player.Find("NextBtn").activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>ドアの鍵はステージが開ける（ここでは直接）：開けて奥へ進み、ジョイントの「次へ」</summary>
    static string ClearAndNext(string stage, bool newSave = true)
    {
        // With newSave false the stage reloads through the console, keeping the PlayerPrefs that
        // the caller wrote.
        if (newSave) Play.Stage(stage);
        else
        {
            Player.Do("scene " + stage);
            Player.Wait(0.7f);
            Play.Talk();
        }
        Scenes.Current.Door.RestrictionOff();
        Play.ThroughDoor();
        Player.Tap("NextBtn");
        Player.Wait(1f);
        return Engine.ActiveScene;
    }

    [Fact]
    public void Stage6_clear_goes_to_select_then_Ending1_once_all_free_stages_are_clear()
    {
        // With the other stages not cleared, clearing Haibara_6 leads to StageSelect. After the
        // other 29 free stages are marked clear, the same save sends Haibara_6 to Ending1.
        Assert.Equal("StageSelect", ClearAndNext("Haibara_6"));
        foreach (string who in new[] { "Garvilia", "Haibara", "Genta", "Mituhiko", "Ayumi" })
            for (int n = 1; n <= 6; n++)
                if (who + n != "Haibara6") PlayerPrefs.SetString(who + "_" + n, "Clear");
        Assert.Equal("Ending1", ClearAndNext("Haibara_6", false));
    }

    [Fact]
    public void Inventory_full_boxes_holes_and_a_close_up_of_an_item_not_owned()
    {
        Play.Stage("Garvilia_1", () =>
        {
            for (int n = 1; n <= 6; n++)
            {
                Kit.Set(Scenes.Point<ItemZoomPoint>("BG_I" + n), "アイテム番号", n);
                // Item numbers 1 to 6 get sprites A to F: 'A' + n - 1 maps n=1 to A and n=6 to F.
                Scenes.Point<tk2dSprite>("Item" + n).SetSprite("" + (char)('A' + n - 1));
            }
            // BG_Box gets itemGetType 1, and its close-up is opened below without the item being
            // owned.
            Kit.Set(Scenes.Point<ItemZoomPoint>("BG_Box"), "itemGetType", 1);
            Scenes.ItemUp("Item_Box");
        });
        Player.Tap("TutorialCloseBtn");
        ItemManager items = Object.FindObjectOfType<ItemManager>();
        // Five pickups go into four boxes: A to D fill them and E stays in the scene.
        for (int n = 1; n <= 5; n++) Player.Tap("BG_I" + n);
        // 箱が 4 つとも埋まっていれば、5 つ目は場面に残る
        Assert.Equal(new[] { "A", "B", "C", "D" }, items.ItemName);
        Assert.True(Player.Find("Item5").GetComponent<Renderer>().enabled);
        // 真ん中の 2 つを使った後に拾うと、空いた箱に入り、場面の物は消える
        items.UseItemViewDisable("B");
        items.UseItemViewDisable("C");
        Player.Tap("BG_I5");
        Player.Tap("BG_I6");
        Assert.Equal(new[] { "A", "E", "F", "D" }, items.ItemName);
        Assert.False(Player.Find("BG_I6").activeSelf);
        // 持っていない物のアップを閉じても、選んだアイテムはそのまま
        Player.Tap("OwnItemBox1");
        Player.Tap("BG_Box");
        Player.Tap("UIActionBtn");
        Assert.Equal("UI_itembox_on", Player.Find("OwnItemBox1").GetComponent<UISprite>().spriteName);
        // UseItemCheck confirms that A is still the item in use after the box close-up closes.
        Assert.True(items.UseItemCheck("A"));
    }
}
