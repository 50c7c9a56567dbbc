/*
 * Dialogue controller for the first Garvilia stage. 0.2 s after Start, it plays the stage-start
 * conversation unless the first-conversation setting is しない. It shows the beginner tutorial the
 * first time a text window closes. It also plays conversations for the fire extinguisher and
 * ten-key close-ups, and short lines for fire taps and ten-key results.
 */
using UnityEngine;
using System;
using EscapeGameData;

public class SerifGarvilia1 : SerifSetting {

    Garvilia1 Manager { get; set; }

    protected override void Start() {

        base.Start();
        Manager = GetComponent<Garvilia1>();

        // Invoke looks the method up by name, so renaming SetStartSerif breaks the delayed call
        // without any compile error.
        Invoke("SetStartSerif", 0.2f);
        //テキストウィンドウを閉じたらチュートリアルを表示
        Serif.onCloseTextWindow += ShowTutorialWindow;

    }

    //初心者向けの説明を表示
    void ShowTutorialWindow() {
        EscapeGame.Instance.Tutorial.LectureToBeginner();
        // Unsubscribing inside the handler makes the tutorial appear only once.
        Serif.onCloseTextWindow -= ShowTutorialWindow;
    }


    void SetStartSerif() {

        if (最初の会話を表示するか == SerifBase.IsEnableConversation.しない) {
            return;
        }

        //ファイルから会話セリフをロードして登録（ステージ開始）
        LoadStageConversationSerif("ステージ開始イベント");
        //会話セリフの終了時に呼ぶイベント
        int[] counterKeys = { };

        Action[] counterValues = { };
        eventDictionary.AddTable(counterKeys, counterValues);
        SetConversaion(StageConversation, SerifCounter);

    }

    //固有アイテム、SE以外の特定物の会話
    public override void CallTapPointSerif(string _objectName) {
        base.CallTapPointSerif(_objectName);

        if (_objectName == "FireExtinguisher") {
            FireExtinguisherEvent();
        }
    }

    //火をタップした時
    public void FireSerif() {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("火タップ");
    }

    //消火器のアップ
    void FireExtinguisherEvent() {

        LoadStageConversationSerif("消化器アップ");
        int[] counterKeys = { };

        Action[] counterValues = { };
        eventDictionary.AddTable(counterKeys, counterValues);
        SetConversaion(StageConversation, SerifCounter);

    }

    //テンキーをタップした時
    public override void TapTenkeySerif() {

        LoadStageConversationSerif("キーアップ");
        int[] counterKeys = { };

        Action[] counterValues = { };
        eventDictionary.AddTable(counterKeys, counterValues);
        SetConversaion(StageConversation, SerifCounter);

    }

    public override void MatchSerif() {
        base.MatchSerif();
        LoadSetStageShortSerif("キーオープン");
    }

    public override void UnMatchSerif() {
        base.UnMatchSerif();
        LoadSetCommonShortSerif("コナン不正解");
    }

}
