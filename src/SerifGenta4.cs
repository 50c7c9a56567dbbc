/*
 * Stage-four dialogue. It plays the delayed opening conversation unless 最初の会話を表示するか is しない, and
 * when "ItemKey" is tapped it plays the key line after the inherited match line.
 */
using EscapeGameData;
using UnityEngine;

public class SerifGenta4 : SerifSetting
{
    private Genta4 Manager
    {
        get; set;
    }

    /// <summary>
    /// MonoBehaviour.Start
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Manager = GetComponent<Genta4>();
        // Called by name after 0.2 s; renaming SetStartSerif breaks this without a compile error.
        Invoke("SetStartSerif", 0.2f);
    }

    /// <summary>
    /// 最初の会話を表示する処理。
    /// スクリプト生成の時に実行される。
    /// </summary>
    private void SetStartSerif()
    {
        if (最初の会話を表示するか == SerifBase.IsEnableConversation.しない)
        {
            return;
        }

        LoadStageConversationSerif("ステージ開始イベント");
        SetConversaion(StageConversation, SerifCounter);
    }

    /// <summary>
    /// 触った時の台詞が入る処理
    /// </summary>
    public override void CallTapPointSerif(string _objectName)
    {
        if (_objectName == "ItemKey")
        {
            KeySerif();
        }
    }

    /// <summary>
    /// 鍵を拡大した時に呼ばれる。
    /// </summary>
    public void KeySerif()
    {
        // The inherited match line runs first, then the stage line 鍵アップ loads.
        MatchSerif();
        LoadSetStageShortSerif("鍵アップ");
    }
}
