/*
 * Drives the stage three dialogue. Start shows the opening conversation 0.2 s later.
 * CallTapPointSerif gives short lines for the symbol and the binoculars. Ayumi3 calls MatchSerif
 * and UnMatchSerif after checking the answer.
 */
using UnityEngine;
using EscapeGameData;
using System;

/// <summary>
/// ステージ３　歩美セリフ
/// </summary>
public class SerifAyumi3 : SerifSetting
{
    #region MainSerif

    private Ayumi3 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        // 使用するマネージャーのセット
        Manager = this.GetComponent<Ayumi3>();

        // Invoked by name, so the method name must stay as it is.
        Invoke("SetStartSerif", 0.2f);
    }

    void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない) return;

        // 会話データのセット
        LoadStageConversationSerif("ステージ開始イベント");

        // The single key 1 is paired with an action that does nothing.
        int[] keys = { 1 };
        System.Action[] actions = { () => { return; } };

        eventDictionary.AddTable(keys, actions);

        // The conversation starts only once the event table is filled.
        SetConversaion(StageConversation, SerifCounter);
    }
    #endregion

    #region  EnableUpOjbect

    private void HintArrowSerif()
    {
        // ヒント矢印を会話ウィンドウを広げて表示する
        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("ヒント矢印");
    }

    private void BinocularsSerif()
    {
        // 双眼鏡を会話ウィンドウを広げて表示する
        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("双眼鏡");
    }
    #endregion

    #region Match or Unmatch

    /// <summary>
    /// The base handling runs first, then the common success line is loaded.
    /// </summary>
    public override void MatchSerif()
    {
        base.MatchSerif();

        // 会話データのセット
        LoadSetCommonShortSerif("歩美正解");
    }

    public override void UnMatchSerif()
    {
        base.UnMatchSerif();

        // 会話データのセット
        LoadSetCommonShortSerif("歩美不正解");
    }
    #endregion

    public override void CallTapPointSerif(string _objectName)
    {
        switch (_objectName)
        {
            // Object names are matched exactly; any other name plays no line.
            case "St3Symbol":
                HintArrowSerif();
                break;
            case "ItemBinoculars":
                BinocularsSerif();
                break;
            default:
                break;
        }
    }
}
