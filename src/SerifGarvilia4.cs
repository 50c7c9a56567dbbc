/*
 * Dialogue controller for the fourth Garvilia stage. It plays the stage-start conversation 0.2 s
 * after Start unless the first-conversation setting is しない, and a short close-up line when the
 * tapped object is named "Omori".
 */
using UnityEngine;
using System;
using EscapeGameData;

public class SerifGarvilia4 : SerifSetting {

    Garvilia4 Manager { get; set; }

    protected override void Start() {

        base.Start();
        Manager = GetComponent<Garvilia4>();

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
        if (_objectName == "Omori") {
            ShoseSerif();
        }
    }

    //錘のアップ
    public void ShoseSerif() {
        // The up-view dialogue is enabled with an empty string before the short line loads.
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("錘アップ");
    }

}
