/*
 * Drives the stage's dialogue. On start it loads conversation set 0, and 0.2 seconds later it
 * registers an empty action under flag 1 in eventDictionary. It then plays the opening
 * conversation unless 最初の会話を表示するか is しない. Tapping a hint picture shows that picture's zoomed-in
 * line. Keypad results relayed by Charges18 play the common correct or incorrect line after the
 * base reaction.
 */
using UnityEngine;
using EscapeGameData;
using System;

public class SerifCharges18 : SerifSetting
{
    private static System.Action rp;

    private Charges18 Manager { get; set; }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        Manager = GetComponent<Charges18>();

        LoadStageConversationSerif(0);

        // Invoke finds the method by its name string, so renaming SetStartSerif without updating
        // this text stops the opening conversation.
        Invoke("SetStartSerif", 0.2f);
    }

    private void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない)
            return;

        // Flag 1 is paired with an empty action, so reaching it runs nothing stage-specific.
        int[] _openConversationFlag = new int[1] { 1 };
        System.Action[] _stageMatchActions = new System.Action[] { () =>
            {

            }
        };
        MyExtention.AddTable(eventDictionary
                             , _openConversationFlag
                             , _stageMatchActions);
        SetConversaion(StageConversation, () => { SerifCounter(); });
    }


    #region 非会話演出一覧

    public override void CallTapPointSerif(string _objectName)
    {
        // Object names not listed here fall through and show no line.
        switch (_objectName)
        {
            case "HintPic1":
                Picture1Serif();
                break;
            case "HintPic2":
                Picture2Serif();
                break;
            case "HintPic3":
                Picture3Serif();
                break;
            case "HintPic4":
                Picture4Serif();
                break;
        }
    }

    private void Picture1Serif()
    {
        Serif.EnableUpSerif("");
        LoadSetStageShortSerif("絵１アップ");
    }

    private void Picture2Serif()
    {
        Serif.EnableUpSerif("");
        LoadSetStageShortSerif("絵２アップ");
    }

    private void Picture3Serif()
    {
        Serif.EnableUpSerif("");
        LoadSetStageShortSerif("絵３アップ");
    }
    private void Picture4Serif()
    {
        Serif.EnableUpSerif("");
        LoadSetStageShortSerif("絵４アップ");
    }


    #endregion

    #region ステージ共通演出

    public override void MatchSerif()
    {
        base.MatchSerif();
        LoadSetCommonShortSerif("コナン正解");
    }

    public override void UnMatchSerif()
    {
        base.UnMatchSerif();
        LoadSetCommonShortSerif("コナン不正解");
    }

    #endregion
}
