/*
 * Dialogue controller for the sixth Garvilia stage. It plays the stage-start conversation 0.2 s
 * after Start unless disabled. After the base handling, it plays the common correct or incorrect
 * line for Garvilia6's ten-key result; tap points get no dialogue here.
 */
using UnityEngine;
using System;
using EscapeGameData;

public class SerifGarvilia6 : SerifSetting {

    Garvilia6 Manager { get; set; }

    protected override void Start() {
        
        base.Start();
        Manager = GetComponent<Garvilia6>();

        // Delayed by 0.2 s through Invoke, which finds SetStartSerif by name.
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

    }

    public override void MatchSerif() {
        base.MatchSerif();
        //ファイルから会話セリフをロードして登録
        LoadSetCommonShortSerif("コナン正解");
    }

    public override void UnMatchSerif() {
        base.UnMatchSerif();
        //ファイルから会話セリフをロードして登録
        LoadSetCommonShortSerif("コナン不正解");
    }

}
