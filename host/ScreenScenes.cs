// The screens outside the stages: Opening, StageSelect (room windows, the charged room and its
// charging window), Ending1, Ending2, Result and the Ending gallery, built from the classes the
// code names for them with the lists the code indexes.
using EscapeGameData;
using StandIn;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>会話の場面：ゲームの共通の部品と、マネージャーと台詞のクラスの付いた物</summary>
    static Transform BuildTalkScene<TManager, TSerif>() where TManager : GameManager where TSerif : SerifSetting
    {
        GameKit kit = BuildGameKit(false);
        GameObject go = Kit.Obj(typeof(TManager).Name, kit.World);
        kit.Manager = go.AddComponent<TManager>();
        go.AddComponent<TSerif>();
        return go.transform;
    }

    /// <summary>フェードのトゥイーン（順再生で明るく、逆再生で暗くなる）</summary>
    static TweenAlpha FadeIn(UISprite sprite)
    {
        TweenAlpha fade = sprite.gameObject.AddComponent<TweenAlpha>();
        fade.from = 1f;
        fade.to = 0f;
        fade.duration = 0.5f;
        fade.enabled = false;
        return fade;
    }

    static void BuildOpening()
    {
        Transform opening = BuildTalkScene<Opening, OpeningSerif>();
        // 背景：最初は部屋、10 行目で地下室の絵に替わる
        Kit.Add<SpriteRenderer>("op_bg_01", opening);
        Kit.Add<SpriteRenderer>("op_bg_02", opening).enabled = false;
    }

    static void BuildEnding1()
    {
        BuildTalkScene<Ending01, Ending01Serif>();
        // ドアは開けられる状態で置かれていた（Ending01 が Start で開ける）
        Kit.Set(Current.Door, "stageState", 1);
    }

    static void BuildEnding2() { BuildTalkScene<Ending02, Ending02Serif>(); }

    static void BuildResult()
    {
        Transform root = Kit.Obj("UI Root").transform;
        Result result = Kit.Add<Result>("Result", root);
        // フェードは明けるまで入力を遮る（明けると Result がコライダーを切る）
        Kit.Set(result, "fade", FadeIn(Cover<UISprite>("Fade", root, -10f)));
        Button("SelectBtn", root, result.OnSelectBtn);
    }

    static void BuildEndingGallery()
    {
        Transform root = Kit.Obj("UI Root").transform;
        Ending ending = Kit.Add<Ending>("Ending", root);
        Kit.Set(ending, "fadeSprite", Kit.Add<UI2DSprite>("FadeSprite", root, -10f));
        UIPanel result = Kit.Add<UIPanel>("Result", root);
        Kit.Set(ending, "result", result);
        UI2DSprite font = Kit.Add<UI2DSprite>("Font", result);
        font.gameObject.AddComponent<Animation>();
        Kit.Set(ending, "font", font);
        Button("TitleBtn", result, ending.OnPressTitleBtn);
        Button("ReviewBtn", result, ending.OnReview);
        Button("ReportBtn", result, ending.OnReport);
    }

    static void BuildStageSelect()
    {
        EscapeGame game = Kit.Add<EscapeGame>("EscapeGame");
        Kit.Add<Purchaser>("Purchaser");
        Transform root = Kit.Obj("UI Root").transform;
        Kit.Add<Camera>("UICamera", root).gameObject.AddComponent<UICamera>();
        SelectManager select = Kit.Add<SelectManager>("SelectManager", root);
        void Set(string field, object value) => Kit.Set(select, field, value);
        void Add<T>(string list, T item) => Kit.Get<System.Collections.Generic.List<T>>(select, list).Add(item);
        UI2DSprite SelectButton(string name, Component parent, EventDelegate.Callback onClick) =>
            Button(name, parent, onClick).gameObject.AddComponent<UI2DSprite>();

        // 部屋のページ（スクロールビューの最初の子が中央寄せ、その子が Page0..4）と部屋のボタン
        UIScrollView scroll = Kit.Add<UIScrollView>("ScrollView", root);
        UICenterOnChild center = Kit.Add<UICenterOnChild>("Pages", scroll);
        Set("scrollview", scroll);
        // Rooms の最後（Charges）はメインルーム
        for (int k = 0; k < Rooms.Length - 1; k++)
            Add("selectStageBtn", SelectButton("Show" + Rooms[k] + "RoomWindow", Kit.Obj("Page" + k, center).transform, select.CallSelectWindow));
        UI2DSprite mainRoom = SelectButton("ShowMainRoomWindow", root, select.OnPushMainRoom);
        Add("selectStageBtn", mainRoom);
        Set("selectStageLockMark", Kit.Add<UI2DSprite>("MainRoomLockMark", mainRoom, -0.1f));
        Button("LeftScrollBtn", root, select.LeftScroll);
        Button("RightScrollBtn", root, select.RightScroll);
        UILabel pager = Kit.Add<UILabel>("PagerLabel", root);
        pager.text = "●◯◯◯◯";
        Set("pagerLabel", pager);
        Button("HomeBtn", root, select.GoToHome);

        // 部屋のウィンドウ：キャラの部屋の 6 ステージ、メインルームの 30 ステージ
        GameObject window = Kit.Obj("SelectWindow", root, -2f, false);
        Set("selectWindow", window);
        Set("selectWindowLabel", Kit.Add<UILabel>("SelectWindowLabel", window.transform));
        Button("SelectWindowCloseBtn", window.transform, select.HideSelectWindow);
        Transform free = Kit.Obj("CharacterStageSelectBtns", window.transform).transform;
        Set("characterStageSelectBtnsParent", free.gameObject);
        for (int n = 1; n <= 6; n++)
        {
            UI2DSprite btn = SelectButton("SelectBtn_" + n, free, select.GoToStage);
            Add("commomBtn", btn);
            UILabel label = Kit.Add<UILabel>("SelectBtn_" + n + "Label", btn);
            label.text = n.ToString();
            Add("commonBtnLabel", label);
            Add("commoClearMark", Kit.Add<UI2DSprite>("ClearMark" + n, btn, -0.1f));
        }
        Transform main = Kit.Obj("MainSelectBtns", window.transform, 0f, false).transform;
        Set("mainSelectBtnsParent", main.gameObject);
        Set("mainRoomPabelsParent", main);
        for (int n = 1; n <= Constans.MaxStageNum; n++)
        {
            UI2DSprite btn = SelectButton("MainSelectBtn_" + n, main, select.GoToStage);
            Add("mainSelectBtn", btn);
            Add("mainRoomLabel", Kit.Add<UILabel>("MainSelectBtn_" + n + "Label", btn));
            Add("mainClearMark", Kit.Add<UI2DSprite>("MainClearMark" + n, btn, -0.1f));
            Add("mainLockMark", Kit.Add<UI2DSprite>("MainLockMark" + n, btn, -0.2f));
        }

        // 課金のウィンドウ：価格、購入と復元（EscapeGame へ）、閉じる
        UIPanel charging = Kit.Add<UIPanel>("ChargingWindow", root, -3f, false);
        Set("chargingWindow", charging);
        Set("priceLabel", Kit.Add<UILabel>("PriceLabel", charging));
        Button("BuyBtn", charging, game.OnCharging);
        Button("RestoreBtn", charging, game.RestoreProc);
        Button("ChargingCloseBtn", charging, select.HideChargingWindow);

        // フェード（始めに明るくなり、ステージへ行くときに暗くなる）
        Set("fade", FadeIn(Kit.Add<UISprite>("Fade", root, -10f)));
    }
}
