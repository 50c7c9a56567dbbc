/*
 * Supplies the dialogue for the light and ribbon stage. Start loads the stage conversation by
 * index 0 and, 0.2 s later, registers a no-op action for key 1 and starts it unless the start
 * conversation is off. Tapping the book loads and plays its own conversation. Match and mismatch
 * add a common line after the base behaviour.
 */
using UnityEngine;
using EscapeGameData;

public class SerifCharges12 : SerifSetting
{
    #region MainSerif

    private Charges12 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        // 使用するマネージャーのセット
        Manager = this.GetComponent<Charges12>();

        // Loaded before the delay and before the on/off check, so the data is present even when
        // the start conversation is disabled.
        LoadStageConversationSerif(0);

        // Invoke finds SetStartSerif by name, so renaming that method stops the opening
        // conversation.
        Invoke("SetStartSerif", 0.2f);
    }

    void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない) return;

        // Key 1 is paired with an action that returns at once.
        int[] keys = { 1 };
        System.Action[] actions = { () => { return; } };

        eventDictionary.AddTable(keys, actions);

        SetConversaion(StageConversation, SerifCounter);
    }
    #endregion

    #region  EnableUpOjbect

    /// <summary>
    /// Replaces the loaded stage conversation with the book's conversation and plays it, whatever
    /// the start conversation setting.
    /// </summary>
    void DiaryEvent()
    {
        LoadStageConversationSerif("本アップ");

        SetConversaion(StageConversation, SerifCounter);
    }

    /// <summary>
    /// TieSerif is not reached from CallTapPointSerif below.
    /// </summary>
    private void TieSerif()
    {
        // 蝶ネクタイを会話ウィンドウを広げて表示する
        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("蝶ネクタイアップ");
    }
    #endregion

    #region Match or Unmatch

    public override void MatchSerif()
    {
        // Base behaviour runs before the stage's own line is loaded.
        base.MatchSerif();

        // 会話データのセット
        LoadSetCommonShortSerif("コナン正解");
    }

    public override void UnMatchSerif()
    {
        // Base behaviour runs before the stage's own line is loaded.
        base.UnMatchSerif();

        // 会話データのセット
        LoadSetCommonShortSerif("コナン不正解");
    }
    #endregion

    public override void CallTapPointSerif(string _objectName)
    {
        // Only Book is routed; other names show nothing.
        switch (_objectName)
        {
            case "Book":
                DiaryEvent();
                break;

            default:
                break;
        }
    }
}
