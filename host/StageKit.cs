// The common in-game kit that every stage scene held (and, in part, the opening and endings):
// EscapeGame, the UI panels UIManager indexes, the buttons bound to their methods, the text
// window, the inventory, the close-up layers, the cameras, the room with its walls, the door.
// Depth: a smaller z is nearer the player; the shields (covers) lie in front of what they block.
using System;
using System.Linq;
using EscapeGameData;
using StandIn;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
    /// <summary>シーンを作り終える前に足すもの（テストがアップ画面の中身などを足す）</summary>
    public static Action Extra;

    /// <summary>テキストウィンドウの文字の物</summary>
    static UILabel s_WordsText;

    static readonly string[] Rooms = { "Garvilia", "Haibara", "Genta", "Mituhiko", "Ayumi", "Charges" };

    /// <summary>ステージのシーン名か（Who_n）</summary>
    public static bool IsStage(string name)
    {
        string[] part = name.Split('_');
        return part.Length == 2 && Rooms.Contains(part[0]) && int.TryParse(part[1], out int n) && n >= 1 && n <= (part[0] == "Charges" ? Constans.MaxStageNum : 6);
    }

    /// <summary>ゲームの中の部品（UI の親、3D の世界）</summary>
    public class GameKit
    {
        public Transform UI, World, HUD, UpParent, ItemUpParent, Walls;
        public UIManager UIManager;
        public Door Door;
        public GameManager Manager;
    }

    /// <summary>今のシーンの部品</summary>
    public static GameKit Current;

    /// <summary>アップ画面（UpScreen が名前で開く）を足す</summary>
    public static GameObject Up(string name) { return Kit.Obj(name, Current.UpParent); }

    /// <summary>アイテムのアップ画面（Item_名前）を足す</summary>
    public static GameObject ItemUp(string name) { return Kit.Obj(name, Current.ItemUpParent); }

    /// <summary>
    /// 場面の物を足す（既定は正面の壁）。onClick があれば、押したときに呼ぶメソッドを NGUI のトリガーにつなぐ（無ければ付ける）
    /// </summary>
    public static T Point<T>(string name, Component parent = null, Func<T, EventDelegate.Callback> onClick = null) where T : Component
    {
        T point = Kit.Add<T>(name, parent ?? Current.Walls.GetChild(0));
        if (onClick != null) (point.GetComponent<UIEventTrigger>() ?? point.gameObject.AddComponent<UIEventTrigger>()).onClick.Add(new EventDelegate(onClick(point)));
        return point;
    }

    static void BuildStage(string name)
    {
        string[] part = name.Split('_');
        string cls = part[0] + part[1];
        GameKit kit = BuildGameKit(true);
        // ステージのマネージャーと台詞のクラスは同じ物に付いている
        GameObject manager = Kit.Obj(cls, kit.World);
        kit.Manager = (GameManager)manager.AddComponent(FindType(cls));
        manager.AddComponent(FindType("Serif" + cls));
    }

    /// <summary>UI とゲームの共通の部品を作る</summary>
    public static GameKit BuildGameKit(bool inStage)
    {
        var kit = Current = new GameKit();
        EscapeGame game = Kit.Add<EscapeGame>("EscapeGame");
        Kit.Add<Purchaser>("Purchaser");
        kit.UI = Kit.Obj("UI Root").transform;
        kit.World = Kit.Obj("World").transform;

        // カメラ
        Camera main = Kit.Add<Camera>("tk2dCamera", kit.World);
        main.gameObject.tag = "MainCamera";
        main.gameObject.AddComponent<tk2dCamera>();
        main.gameObject.AddComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
        Camera bg = Kit.Add<Camera>("BgCamera", kit.World);
        bg.gameObject.AddComponent<tk2dCamera>();
        Camera ui = Kit.Add<Camera>("UICamera", kit.UI);
        ui.gameObject.AddComponent<UICamera>();
        ui.gameObject.AddComponent<Animation>();
        PlayerAction action = Kit.Add<PlayerAction>("PlayerAction", kit.World);
        Kit.Set(action, "tk2dCamera", main.GetComponent<tk2dCamera>());
        Kit.Set(action, "bgCamera", bg.GetComponent<tk2dCamera>());
        Kit.Set(action, "uiCamera", ui.GetComponent<UICamera>());

        // 部屋（子が壁、8 面）とドア
        Transform room = Kit.Add<Room>("Room", kit.World).transform;
        room.gameObject.AddComponent<Animation>();
        kit.Walls = room;
        for (int i = 0; i < Constans.RoomNum; i++) Kit.Obj("Wall" + i, room).transform.localPosition = new Vector3(i == 0 ? 0 : 2000 * i, 0, 0);
        Transform wall = room.GetChild(0);
        GameObject doorsBack = Kit.Obj("DoorsBack", wall);
        doorsBack.AddComponent<BoxCollider>();
        kit.Door = Kit.Add<Door>("Door", wall, -0.1f);
        kit.Door.gameObject.AddComponent<BoxCollider>();
        TweenPosition doorTween = kit.Door.gameObject.AddComponent<TweenPosition>();
        doorTween.from = kit.Door.transform.localPosition;
        doorTween.to = doorTween.from + new Vector3(300, 0, 0);
        doorTween.enabled = false;
        doorTween.SetOnFinished(kit.Door.FillterOff);
        Kit.Set(kit.Door, "doorLamp", Kit.Add<tk2dSprite>("DoorLamp", wall));
        Engine.PlaceBehind(doorsBack, kit.Door.gameObject);

        // 画面のフィルター（3D の物を遮る盾）
        tk2dSprite defence = Kit.Add<tk2dSprite>("DefenceCollier", kit.World, -0.5f);
        Engine.ScreenCovers.Add(defence.gameObject.AddComponent<BoxCollider>());

        // UI
        UIManager uiManager = kit.UIManager = Kit.Add<UIManager>("UIManager", kit.UI);
        BtnManager btn = Kit.Add<BtnManager>("BtnManager", kit.UI);
        Serif serif = Kit.Add<Serif>("Serif", kit.UI);
        ItemManager items = Kit.Add<ItemManager>("ItemManager", kit.UI);
        EscapeGameSave save = Kit.Add<EscapeGameSave>("EscapeGameSave", kit.UI);
        Kit.Add<Effect>("Effect", kit.UI);

        // 道具バー：矢印、メニュー、アイテム欄
        kit.HUD = Kit.Obj("ToolBar", kit.UI, -2f, false).transform;
        Button("LeftArrow", kit.HUD, btn.OnPressLeftArrow);
        Button("RightArrow", kit.HUD, btn.OnPressRightArrow);
        UI2DSprite menuBtn = Button("MenuBtn", kit.HUD, btn.OnOpenMenu).gameObject.AddComponent<UI2DSprite>();
        for (int i = 1; i <= Constans.MaxItemNum; i++)
        {
            UIEventTrigger box = Button("OwnItemBox" + i, kit.HUD, items.OnPushItemBox);
            box.gameObject.AddComponent<UISprite>().spriteName = "UI_itembox_off";
            Kit.Add<UISprite>("OwnItem" + i, box, -0.1f).enabled = false;
        }
        UIAnchor top = Kit.Add<UIAnchor>("TopUI", kit.UI);
        top.gameObject.AddComponent<UIWidget>();
        UIAnchor bottom = Kit.Add<UIAnchor>("BottomUI", kit.UI);

        // テキストウィンドウと決定ボタン
        GameObject wordsCollider = Cover<UISprite>("WordsCollider", kit.UI, -3f).gameObject;
        wordsCollider.GetComponent<BoxCollider>().enabled = false;
        UI2DSprite upScreenFilter = Cover<UI2DSprite>("UpScreenFilter", kit.UI, -3f);
        upScreenFilter.GetComponent<BoxCollider>().enabled = false;
        GameObject words = Kit.Add<UISprite>("Words", kit.UI, -3.5f).gameObject;
        s_WordsText = Kit.Add<UILabel>("WordsText", words.transform);
        Button("WordsCloseBtn", words.transform, btn.OnPressWordsClose);
        Kit.Set(serif, "words", words);
        Kit.Set(serif, "wordsText", s_WordsText);
        Kit.Set(serif, "textDispMode", GameTextData.TextDispMode.文字送り表示);
        Kit.Set(serif, "intervalCharacterDisp", 0.05f);
        foreach (string side in new[] { "Left", "Right" })
        {
            Character chara = Kit.Add<Character>("Character" + side, kit.UI, -3.2f);
            Kit.Add<UISprite>("Person", chara);
            Kit.Get<System.Collections.Generic.List<Character>>(serif, "character").Add(chara);
            NamePlate plate = Kit.Add<NamePlate>("NamePlate" + side, kit.UI, -3.6f);
            plate.gameObject.AddComponent<UISprite>();
            Kit.Add<UILabel>("Name", plate);
            Kit.Get<System.Collections.Generic.List<NamePlate>>(serif, "namePlate").Add(plate);
        }
        UIEventTrigger actionBtn = Button("UIActionBtn", kit.UI, btn.OnPressUIActionBtn, -4f);
        Kit.Set(btn, "uiActionBtn", actionBtn.gameObject.AddComponent<UI2DSprite>());
        Kit.Set(btn, "uiActionBtnLabel", Kit.Add<UILabel>("UIActionBtnLabel", actionBtn));
        Kit.Set(btn, "btnMenu", menuBtn);
        Kit.Set(btn, "bottomUi", bottom);

        // アップ画面（下地、アップの親、アイテムアップの親）
        UpScreen up = Kit.Add<UpScreen>("UpScreen", kit.UI);
        GameObject upBase = Cover<UI2DSprite>("UpBase", kit.UI, -1f).gameObject;
        Button("ZoomCloseBtn", upBase.transform, btn.OnPressZoomCloseBtn, -1f);
        Button("ItemZoomCloseBtn", upBase.transform, btn.OnPressItemZoomCloseBtn, -1f);
        kit.UpParent = Kit.Obj("UpParent", kit.UI, -1.5f).transform;
        kit.ItemUpParent = Kit.Obj("ItemUpParent", kit.UI, -1.5f).transform;
        Kit.Set(up, "upBase", upBase);
        Kit.Set(up, "upObjectParent", kit.UpParent.gameObject);
        Kit.Set(up, "itemUpParent", kit.ItemUpParent.gameObject);

        // メニュー、クリアのジョイント、ヒント、チュートリアル（UIManager が Awake で一度アクティブにする）
        GameObject menu = Kit.Obj("Menu", kit.UI, -6f, false);
        Button("CloseMenuBtn", menu.transform, btn.OnCloseMenu);
        Button("RetryBtn", menu.transform, uiManager.Retry_Secene);
        Button("GoSelectBtn", menu.transform, uiManager.GoToSelect);
        Button("HomeBtn", menu.transform, uiManager.GoToHome);
        Button("HintBtn", menu.transform, uiManager.ShowHint);
        Button("ReportBtn", menu.transform, game.OnReport);
        Button("ReviewBtn", menu.transform, game.OnReview);
        GameObject menuCollider = Cover<UISprite>("MenuCollider", kit.UI, -5f).gameObject;
        menuCollider.GetComponent<BoxCollider>().enabled = false;

        GameObject joint = Kit.Obj("Joint", kit.UI, -7f, false);
        UILabel jointLabel = Kit.Add<UILabel>("JointLabel", joint.transform);
        Button("NextBtn", joint.transform, uiManager.Next_Secene);
        Button("JointRetryBtn", joint.transform, uiManager.Retry_Secene);
        Button("JointSelectBtn", joint.transform, uiManager.GoToSelect);
        Button("JointHomeBtn", joint.transform, uiManager.GoToHome);
        Kit.Set(save, "jointObj", joint);

        GameObject hint = Kit.Obj("Hint", kit.UI, -6f, false);
        AdWebViewMenu hintView = Kit.Add<AdWebViewMenu>("HintView", hint.transform);
        Kit.Set(hintView, "uicamera", ui.GetComponent<UICamera>());
        Button("HintCloseBtn", hint.transform, uiManager.HideHint);

        GameObject tutorial = Kit.Obj("Tutorial", kit.UI, -8f, false);
        Tutorial tutor = tutorial.AddComponent<Tutorial>();
        Kit.Add<UISprite>("pase1", tutorial.transform).gameObject.AddComponent<TweenAlpha>().enabled = false;
        Kit.Add<UISprite>("pase2", tutorial.transform).gameObject.AddComponent<TweenAlpha>().enabled = false;
        UIAnchor tutorBtns = Kit.Add<UIAnchor>("TutorialBtns", tutorial.transform);
        Button("TutorialBackBtn", tutorBtns, tutor.ReturnPage).gameObject.AddComponent<UI2DSprite>();
        Button("TutorialCloseBtn", tutorBtns, tutor.HideTutorial).gameObject.AddComponent<UI2DSprite>();
        Button("TutorialNextBtn", tutorBtns, tutor.NextPage).gameObject.AddComponent<UI2DSprite>();
        Kit.Set(tutor, "btnParent", tutorBtns);

        // フェード（シーンの始めに明るくなり、終わりに暗くなる）と入力の盾
        UISprite fadeSprite = Cover<UISprite>("Fade", kit.UI, -9f);
        fadeSprite.GetComponent<BoxCollider>().enabled = false;
        TweenAlpha fade = FadeIn(fadeSprite);
        UISprite uiDefence = Cover<UISprite>("UIDefenceCollider", kit.UI, -10f);

        Kit.Set(uiManager, "inActivs", new[] { kit.HUD.gameObject, joint, menu, menuCollider, wordsCollider, Kit.Obj("FadeAnime", kit.UI, 0f, false), Kit.Obj("DefenceCollider", kit.UI, 0f, false), hint, tutorial });
        uiManager.defenceCollier = defence;
        uiManager.uIDefenceCollider = uiDefence;
        Kit.Set(uiManager, "upScreenFilter", upScreenFilter);
        Kit.Set(uiManager, "topUI", top);
        Kit.Set(uiManager, "bottomUI", bottom);
        Kit.Get<System.Collections.Generic.List<UILabel>>(uiManager, "jointLabels").Add(jointLabel);
        Kit.Set(uiManager, "hintView", hintView);
        Kit.Set(uiManager, "fade", fade);
        Kit.Set(uiManager, "rectangleAd", Kit.Add<UIPanel>("RectangleAd", kit.UI, 0f, false));

        // 選択肢のウィンドウ
        ChooseWindow choose = Kit.Add<ChooseWindow>("ChooseWindow", kit.UI, -6f);
        for (int i = 0; i < 3; i++)
        {
            UIEventTrigger answer = Button("ChooseAnswer" + i, choose, choose.SendChooseInfo);
            Kit.Get<System.Collections.Generic.List<UISprite>>(choose, "btn").Add(answer.gameObject.AddComponent<UISprite>());
            Kit.Get<System.Collections.Generic.List<UILabel>>(choose, "label").Add(Kit.Add<UILabel>("Label", answer));
        }

        // 広告（カメラを子に持つ）
        AdManager ads = Kit.Add<AdManager>("AdManager", kit.UI);
        Kit.Add<Camera>("AdCamera", ads).gameObject.AddComponent<tk2dCamera>();
        Kit.Set(ads, "setting", AdSettings());
        return kit;
    }

    /// <summary>テキストウィンドウに出ている文字（無ければ null）</summary>
    public static string TextWindowText()
    {
        if (s_WordsText == null || !s_WordsText.gameObject.activeInHierarchy) return null;
        return Object.FindObjectOfType<Serif>().CharaSerif;
    }
}
