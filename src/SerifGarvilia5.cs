/*
 * Dialogue controller for the fifth Garvilia stage. It has the delayed stage-start conversation
 * and close-up lines for the key and goggle tap points. It also exposes short lines for tapping
 * the water button or plug without goggles, pressing the button, and tapping the plug before its
 * lock is opened.
 */
using UnityEngine;
using System;
using EscapeGameData;

public class SerifGarvilia5 : SerifSetting {

    Garvilia5 Manager { get; set; }

    protected override void Start() {

        base.Start();
        Manager = GetComponent<Garvilia5>();

        Invoke("SetStartSerif", 0.2f);

    }


    void SetStartSerif() {

        if (最初の会話を表示するか == SerifBase.IsEnableConversation.しない) {
            return;
        }

        //ファイルから会話セリフをロードして登録（ステージ開始）
        LoadStageConversationSerif("ステージ開始イベント");
        //会話セリフの終了時に呼ぶイベント
        int[] counterKeys = { };

        // No end-of-conversation events are registered.
        Action[] counterValues = { };
        eventDictionary.AddTable(counterKeys, counterValues);
        SetConversaion(StageConversation, SerifCounter);

    }

    //固有アイテム、SE以外の特定物の会話
    public override void CallTapPointSerif(string _objectName) {
        // Only "ItemKey" and "ItemGoggle" get lines here. Other names fall through silently, and
        // the base version is not called.
        if (_objectName == "ItemKey") {
            KeySerif();
        } else if (_objectName == "ItemGoggle") {
            GoggleSerif();
        }
    }

    //ゴーグル無しで栓をタップした時
    public void TapHoleCoverSerif() {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("ゴーグル無しで水の中のボタン、栓をタップ");
    }

    //ゴーグルのアップ
    public void GoggleSerif() {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("ゴーグルアップ");
    }

    //ボタンを押した時
    public void PushBtnSerif() {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("ボタンを押す");
    }

    //栓の鍵を開けていない時にタップ
    public void TapHoleKeySerif() {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("ゴーグル付けて栓の鍵を開けていない時タップ");
    }

    //鍵のアップ
    public void KeySerif() {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("鍵アップ");
    }

}
