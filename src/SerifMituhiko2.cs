/*
 * Dialogue for this stage. Start fetches the Mituhiko2 component and schedules SetStartSerif by
 * name 0.2 s later; that method loads the stage-start conversation unless 最初の会話を表示するか is しない.
 * CallTapPointSerif maps tapped object names to short lines. The plate and bolt lines are public
 * and are not reached from CallTapPointSerif. Every short line first calls EnableUpSerif with an
 * empty string, then loads its line by key.
 */
using UnityEngine;

public class SerifMituhiko2 : SerifSetting
{
    /// <summary>
    /// マネージャー取得
    /// </summary>
    Mituhiko2 Manager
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
        Manager = GetComponent<Mituhiko2>();

        // Invoke resolves SetStartSerif by name, so a rename is not caught at compile time.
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
        // バール
        if (_objectName == "ItemBar")
        {
            // Names are compared exactly and case-sensitively; an unmatched name falls through and
            // shows no line.
            BarSerif();
        }
        // 椅子
        else if (_objectName == "ItemChair")
        {
            ChairSerif();
        }
        // レンチ
        else if (_objectName == "ItemWrence")
        {
            // The key ItemWrence must match the tapped object's name character for character.
            TapWrenceSerif();
        }
    }

    // タップイベント時の発言登録部分

    /// <summary>
    /// バールをタップした時の発言登録
    /// </summary>
    private void BarSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("バールアップ");
    }

    /// <summary>
    /// 椅子をタップした時の発言登録
    /// </summary>
    private void ChairSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("椅子アップ");
    }

    /// <summary>
    /// 板をタップした時の発言登録
    /// </summary>
    public void TapPlateSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("板をタップ");
    }

    /// <summary>
    /// レンチをタップした時の発言登録
    /// </summary>
    private void TapWrenceSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("レンチアップ");
    }

    /// <summary>
    /// ボルトを外したキャスターをアップにした時のセリフを登録する
    /// </summary>
    public void BoltSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("ボルトの外れたキャスターアップ");
    }
}
