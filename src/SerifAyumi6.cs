/*
 * Drives the stage six dialogue. Start shows the opening conversation 0.2 s later. Ayumi6 calls
 * the success and failure lines from its ten-key result.
 */
using UnityEngine;
using EscapeGameData;

/// <summary>
/// ステージ６　歩美セリフ
/// </summary>
public class SerifAyumi6 : SerifSetting
{
    #region MainSerif

    private Ayumi6 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        // 使用するマネージャーのセット
        Manager = this.GetComponent<Ayumi6>();

        // Invoked by name after 0.2 s, so the method name must not change.
        Invoke("SetStartSerif", 0.2f);
    }

    void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない) return;

        // 会話データのセット
        LoadStageConversationSerif("ステージ開始イベント");

        int[] keys = { 1 };
        System.Action[] actions = { () => { return; } };

        eventDictionary.AddTable(keys, actions);

        SetConversaion(StageConversation, SerifCounter);
    }
    #endregion

    #region Match or Unmatch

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

    /// <summary>
    /// Stage six has no tap lines, so every object name is ignored.
    /// </summary>
    public override void CallTapPointSerif(string _objectName)
    {
    }
}
