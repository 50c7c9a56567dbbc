/*
 * Supplies this stage's lines. Conversation 0 is loaded in Start and played after 0.2 seconds
 * unless the setting disables it. Short close-up lines cover the folder image, the two phone
 * strings and the tablet, alongside the common lines for right or wrong answers.
 */
using System;
using UnityEngine;

public class SerifCharges20 : SerifSetting {


    Charges20 Manager { get; set; }
    protected override void Start() {
        base.Start();
        Manager = GetComponent<Charges20>();
        LoadStageConversationSerif(0);
        this.Invoke("SetStartSerif", 0.2f);


    }

    void SetStartSerif() {

        if (this.最初の会話を表示するか == IsEnableConversation.しない) return;


        // Entry 1 gets an empty action, so the conversation reaches it without side effects.
        eventDictionary.AddTable(new int[] { 1 }, new Action[] {
    () => {}
        });
        SetConversaion(StageConversation, SerifCounter);

    }



    /// <summary>
    /// Compares exact object names, so any other name shows no line.
    /// </summary>
    public override void CallTapPointSerif(string _objectName) {
        if(_objectName == "UpFolderImage") PCSerif();
        else if(_objectName == "UpString") SmartPhoneSerif();
        else if(_objectName == "UpGaraPhoneString") SelfPhoneSerif();
        else if(_objectName == "UpTablet") TabletSerif();
    }

    void PCSerif() {
        this.Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("パソコンアップ");
    }

    void SmartPhoneSerif() {
        this.Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("スマホアップ");
    }

    void SelfPhoneSerif() {
        this.Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("ガラケーアップ");
    }

    void TabletSerif() {
        this.Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("タブレット");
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
