/*
 * Supplies this stage's lines: conversation 0, loaded in Start and played after 0.2 seconds unless
 * the setting disables it, close-up lines for the key and the bow, and the common lines for right
 * or wrong answers.
 */
using System;
using UnityEngine;

public class SerifCharges21 : SerifSetting {


    Charges21 Manager { get; set; }
    protected override void Start() {
        base.Start();
        Manager = GetComponent<Charges21>();
        LoadStageConversationSerif(0);
        this.Invoke("SetStartSerif", 0.2f);


    }

    void SetStartSerif() {

        if (this.最初の会話を表示するか == IsEnableConversation.しない) return;
        // Binds an empty action to entry 1 so that this entry plays without side effects.
        eventDictionary.AddTable(new int[] { 1 }, new Action[] {
    () => {}
        });
        SetConversaion(StageConversation, SerifCounter);

    }



    public override void CallTapPointSerif(string _objectName) {
        if(_objectName == "ItemKey") KeySerif();
        else if(_objectName == "Yumi") YumiSerif();
    }

    void KeySerif() {
        this.Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("鍵アップ");
    }

    void YumiSerif() {
        this.Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("弓アップ");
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
