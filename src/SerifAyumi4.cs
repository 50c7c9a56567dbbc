/*
 * Drives the stage four dialogue. Start shows the opening conversation 0.2 s later.
 * CallTapPointSerif gives short lines when the hint mark or the key item is tapped.
 */
using UnityEngine;
using EscapeGameData;

/// <summary>
/// ステージ４　歩美セリフ
/// </summary>
public class SerifAyumi4 : SerifSetting
{
    #region MainSerif

    private Ayumi4 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        // 使用するマネージャーのセット
        Manager = this.GetComponent<Ayumi4>();

        // Invoked by name after 0.2 s, so SetStartSerif must keep its name.
        Invoke("SetStartSerif", 0.2f);
    }

    void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない) return;

        // 会話データのセット
        LoadStageConversationSerif("ステージ開始イベント");

        // One event key, 1, is paired with an action that does nothing.
        int[] keys = { 1 };
        System.Action[] actions = { () => { return; } };

        eventDictionary.AddTable(keys, actions);

        SetConversaion(StageConversation, SerifCounter);
    }
    #endregion

    #region  EnableUpOjbect

    private void HintMarkSerif()
    {
        // ヒント絵を会話ウィンドウを広げて表示する
        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("ヒント絵");
    }

    private void KeySerif()
    {
        // 鍵を会話ウィンドウを広げて表示する
        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("鍵");
    }

    private void PresentBoxSerif()
    {
        // プレゼントボックスを会話ウィンドウを広げて表示する
        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("プレゼントボックスアップ");
    }
    #endregion

    public override void CallTapPointSerif(string _objectName)
    {
        switch (_objectName)
        {
            // Exact name matches only; any other name falls to default and plays nothing.
            case "HintMark":
                HintMarkSerif();
                break;
            case "ItemKey":
                KeySerif();
                break;
            default:
                break;
        }
    }
}
