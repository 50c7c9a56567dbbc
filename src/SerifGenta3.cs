/*
 * Stage-three dialogue. It plays the delayed opening conversation unless that is disabled, and
 * provides the 穴に挟まった conversation that Genta3 starts when the hole appears. It also has the
 * escape line for getting out of the hole and a memo line for when "Memo" is tapped. These
 * conversations are set without an event table.
 */
using EscapeGameData;
using UnityEngine;

public class SerifGenta3 : SerifSetting
{
    private Genta3 Manager
    {
        get; set;
    }

    /// <summary>
    /// MonoBehaviour.Start
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Manager = GetComponent<Genta3>();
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
        // Uses the StageConversation just loaded, from the current SerifCounter.
        SetConversaion(StageConversation, SerifCounter);
    }

    /// <summary>
    /// 触った時の台詞が入る処理
    /// </summary>
    public override void CallTapPointSerif(string _objectName)
    {
        if (_objectName == "Memo")
        {
            MemoSerif();
        }
    }

    /// <summary>
    /// 最初のイベント功かの会話を表示する処理。
    /// 椅子に乗ったら穴にまって動けなくなる演出の後に呼ばれる。
    /// </summary>
    public void EventConversation()
    {
        LoadStageConversationSerif("穴に挟まった");
        SetConversaion(StageConversation, SerifCounter);
    }

    /// <summary>
    /// メモを拡大した後に呼ばれる。
    /// </summary>
    private void MemoSerif()
    {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("メモ台詞");
    }

    /// <summary>
    /// 穴から脱出した時に呼ばれる。
    /// </summary>
    public void EscapeHoleSerif()
    {
        // Genta3.EscapeHole calls this after accelerometer input is switched off and before the
        // up-screens close.
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("穴からの脱出時の台詞");
    }
}
