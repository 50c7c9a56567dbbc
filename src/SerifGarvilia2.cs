/*
 * Dialogue controller for the second Garvilia stage. It plays the stage-start conversation 0.2 s
 * after Start unless disabled. It has short lines for the wooden-plate close-up and for tapping
 * the door before all plates are fitted, plus an extra line after the base match handling.
 */
using UnityEngine;
using System;
using EscapeGameData;

public class SerifGarvilia2 : SerifSetting {

    Garvilia2 Manager { get; set; }

    protected override void Start() {

        base.Start();
        Manager = GetComponent<Garvilia2>();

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

        Action[] counterValues = { };
        eventDictionary.AddTable(counterKeys, counterValues);
        SetConversaion(StageConversation, SerifCounter);

    }

    //固有アイテム、SE以外の特定物の会話
    public override void CallTapPointSerif(string _objectName) {
        // base.CallTapPointSerif is not called here, unlike in SerifGarvilia1.
        if (_objectName == "ItemPlate_O") {
            PlateSerif();
        }
    }

    //木板のアップ
    void PlateSerif() {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("木板アップ");
    }

    //木板がはまっていないドアをタップした時
    public void WoodDoorSerif() {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("木板が全部はまっていないドアタップ");
    }

    public override void MatchSerif() {
        base.MatchSerif();
        LoadSetStageShortSerif("ドアOPEN合わせる");
    }

}
