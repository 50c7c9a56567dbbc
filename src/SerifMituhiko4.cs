/*
 * Dialogue for this stage. 0.2 s after Start, it loads the stage-start conversation unless
 * 最初の会話を表示するか is しない. Tapping ItemBall shows the red balloon line, and SetRedBalloonSerif is a
 * public entry point. Correct and wrong answers run the base behaviour, then load the shared 光彦正解
 * or 光彦不正解 line.
 */
using UnityEngine;

public class SerifMituhiko4 : SerifSetting
{
    /// <summary>
    /// マネージャー取得
    /// </summary>
    Mituhiko4 Manager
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
        Manager = GetComponent<Mituhiko4>();

        Invoke("SetStartSerif", 0.2f);
    }

    /// <summary>
    /// 最初のセリフを取得する
    /// </summary>
    private void SetStartSerif()
    {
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
        // Only ItemBall is handled; any other name shows nothing.
        if (_objectName == "ItemBall")
        {
            RedBalloonSerif();
        }
    }

    /// <summary>
    /// 赤い風船アップ時のセリフを登録する
    /// </summary>
    public void RedBalloonSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("赤い風船アップ");
    }

    /// <summary>
    /// ボタンアップに風船を重ねる時のセリフを登録する
    /// </summary>
    public void SetRedBalloonSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("ボタンアップに風船を重ねる（全部共通）");
    }

    /// <summary>
    /// Overrides the answer hook: base.MatchSerif runs, then the common-data 光彦正解 line is loaded
    /// rather than a stage line.
    /// </summary>
    public override void MatchSerif()
    {
        /// 枠表示
        base.MatchSerif();

        // セリフデータ読み込み    
        LoadSetCommonShortSerif("光彦正解");
    }

    /// <summary>
    /// Mirror of MatchSerif for a wrong answer.
    /// </summary>
    public override void UnMatchSerif()
    {
        base.UnMatchSerif();

        LoadSetCommonShortSerif("光彦不正解");
    }
}
