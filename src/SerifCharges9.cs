/*
 * Supplies dialog lines for the keypad stage. It loads the stage conversation at start, shows the
 * opening conversation after a delay unless disabled, gives a line for tapping the memo item, and
 * uses shared lines for right and wrong keypad answers.
 */
using UnityEngine;
using System;

public class SerifCharges9 : SerifSetting {

    //********************************************************
    // NOTE プロパティ
    //********************************************************

    private Charges9 Manager { get; set; }

    protected override void Start() {
        base.Start();
        Manager = GetComponent<Charges9>();
        LoadStageConversationSerif(0);
        // The string must match SetStartSerif exactly, and the call runs 0.2 seconds later.
        Invoke("SetStartSerif", 0.2f);
    }

    private void SetStartSerif() {
        // Skips the opening conversation when the setting is しない.
        if(最初の会話を表示するか == SerifBase.IsEnableConversation.しない) {
            return;
        }
        eventDictionary.AddTable(new int[] { 1 }, new Action[] { () => {; } });
        SetConversaion(StageConversation, SerifCounter);
    }

    /// <summary>
    /// タッチイベント全般
    /// </summary>
    /// <param name="_objectName">タッチされたゲームオブジェクトの名前</param>
    public override void CallTapPointSerif(string _objectName) {
        // Only the memo item has a line, and other names are ignored.
        if(_objectName == "ItemMemo") {
            MemoSerif();
        }
    }

    private void MemoSerif() {
        Serif.EnableUpSerif(String.Empty);
        LoadSetStageShortSerif("メモアップ");
    }

    public override void MatchSerif() {
        base.MatchSerif();
        LoadSetCommonShortSerif("コナン正解");
    }

    /// <summary>
    /// Base handling runs first, then the shared wrong-answer line.
    /// </summary>
    public override void UnMatchSerif() {
        base.UnMatchSerif();
        LoadSetCommonShortSerif("コナン不正解");
    }


}
