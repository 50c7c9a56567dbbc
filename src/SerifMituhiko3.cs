/*
 * Dialogue for this stage. 0.2 s after Start, it loads the stage-start conversation unless
 * 最初の会話を表示するか is しない. Tapped objects get no line, and DangerSerif is the only stage-specific short
 * line.
 */
using UnityEngine;

public class SerifMituhiko3 : SerifSetting
{
    /// <summary>
    /// マネージャー取得
    /// </summary>
    Mituhiko3 Manager
    {
        get;
        set;
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    protected override void Start()
    {
        base.Start();
        // オブジェクトをスクリプトから取得
        Manager = GetComponent<Mituhiko3>();

        // Delayed by name through Invoke; renaming SetStartSerif is not caught at compile time.
        Invoke("SetStartSerif", 0.2f);
    }

    /// <summary>
    /// 最初のセリフを取得する
    /// </summary>
    private void SetStartSerif()
    {
        // With しない the method returns before loading, so no conversation counter is set.
        if (最初の会話を表示するか == SerifBase.IsEnableConversation.しない)
        {
            return;
        }
        // セリフデータ読み込み
        LoadStageConversationSerif("ステージ開始イベント");

        // カウンターデータリセット
        SetConversaion(
            StageConversation
            , SerifCounter
            , null
        );      
    }

    /// <summary>
    /// タップイベント時の発言を登録する
    /// </summary>
    /// <param name="_objectName"></param>
    public override void CallTapPointSerif(string _objectName)
    {
    }

    /// <summary>
    /// 間違ったのでケンカになる時のセリフ登録
    /// </summary>
    public void DangerSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("はしごが一番右側にない時に渡ろうとする");
    }
}
