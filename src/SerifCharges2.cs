/*
 * Provides the lines for the melody stage: the opening conversation, the conversation after the
 * piano sound that hands out the memo, the memo close-up line and the common lines for right or
 * wrong answers.
 */
using System;
using UnityEngine;

public class SerifCharges2 : SerifSetting {


    Charges2 Manager { get; set; }
    protected override void Start() {
        base.Start();
        Manager = GetComponent<Charges2>();
        this.Invoke("SetStartSerif", 0.2f);


    }

    void SetStartSerif() {

        if (最初の会話を表示するか == IsEnableConversation.しない) return;
        LoadStageConversationSerif("ステージ開始イベント");
        SetConversaion(StageConversation, SerifCounter);

    }

    public override void CallTapPointSerif(string _objectName) {
        if (_objectName == "ItemMemo") MemoSerif();

    }

    public void SoundMemoEvent() {
        LoadStageConversationSerif("ピアノの音が流れた後");
        // new int[1] holds the single value 0, so GetSoundMemo is bound to event key 0 of this
        // conversation.
        eventDictionary.AddTable(new int[1], new Action[] { Manager.GetSoundMemo });
        SetConversaion(StageConversation, SerifCounter);

    }


    void MemoSerif() {
        this.Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("ピアノの音をメモ");
    }


    public override void MatchSerif() {
        base.MatchSerif();
        LoadSetCommonShortSerif("コナン正解");

    }

    public override void UnMatchSerif() {
        base.UnMatchSerif();
        LoadSetCommonShortSerif("コナン不正解");
    }
}
