/*
 * Supplies the character's lines for this stage: the opening conversation after a short delay,
 * close-up lines for the tapped pictures and the tape, and the common lines for right or wrong
 * answers.
 */
using System;
using UnityEngine;

public class SerifCharges19 : SerifSetting {


    Charges19 Manager { get; set; }
    protected override void Start() {
        base.Start();
        Manager = GetComponent<Charges19>();
        LoadStageConversationSerif(0);
        // Invoke finds the method by its name string, so renaming SetStartSerif would silently
        // stop the opening conversation.
        this.Invoke("SetStartSerif", 0.2f);


    }

    void SetStartSerif() {

        // Skips the conversation when the stage setting disables it; otherwise it binds an empty
        // action to entry 1 before playing.
        if (this.最初の会話を表示するか == IsEnableConversation.しない) return;

        eventDictionary.AddTable(new int[] { 1 }, new Action[] {
    () => {}
    });
        SetConversaion(StageConversation, SerifCounter);

    }



    public override void CallTapPointSerif(string _objectName) {
        if (_objectName == "Picture1") RabitPictureSerif();
        else if (_objectName == "ItemPicture2") ArrowPictureSerif();
        else if (_objectName == "ItemTape") TapeSerif();

    }



    void RabitPictureSerif() {
        this.Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("絵うさぎアップ");
    }
    void ArrowPictureSerif() {
        this.Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("絵矢印アップ");
    }
    void TapeSerif() {
        this.Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("ガムテアップ");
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
