/*
 * Supplies this stage's lines: opening conversation 0, played after 0.2 seconds unless disabled,
 * with an empty action bound to entry 1, plus the common lines for right or wrong answers. No
 * tapped object shows a line.
 */
using System;
using UnityEngine;

public class SerifCharges22 : SerifSetting {


    Charges22 Manager { get; set; }
    protected override void Start() {
        base.Start();
        Manager = GetComponent<Charges22>();
        LoadStageConversationSerif(0);
        this.Invoke("SetStartSerif", 0.2f);


    }

    void SetStartSerif() {

        if (this.最初の会話を表示するか == IsEnableConversation.しない) return;
        eventDictionary.AddTable(new int[] { 1 }, new Action[] {
    () => {}
        });
        SetConversaion(StageConversation, SerifCounter);

    }



    public override void CallTapPointSerif(string _objectName) {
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
