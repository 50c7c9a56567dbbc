/*
 * Dialogue for this stage. 0.2 s after Start, it loads the stage-start conversation unless
 * 最初の会話を表示するか is しない. Tapping ItemKnob shows the knob line, and SetDoorKnobSerif gives the line
 * for fitting the knob. The answer overrides run the base behaviour before loading the shared 光彦正解
 * or 光彦不正解 line.
 */
using UnityEngine;

public class SerifMituhiko6 : SerifSetting
{
    /// <summary>
    /// マネージャー取得
    /// </summary>
    Mituhiko6 Manager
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
        Manager = GetComponent<Mituhiko6>();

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
        // ドアのぶ
        if (_objectName == "ItemKnob")
        {
            // Only ItemKnob is handled, and DoorKnobSerif is private, so this tap is its one entry
            // point.
            DoorKnobSerif();
        }
    }

    /// <summary>
    /// ドアのぶアップ時のセリフを登録する
    /// </summary>
    private void DoorKnobSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("ドアのぶアップ");
    }

    /// <summary>
    /// ドアのぶを照明背景背後で使用した時のセリフ
    /// </summary>
    public void SetDoorKnobSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("ドアのぶをドアに取り付ける");
    }

    /// <summary>
    /// Calls the base first, so its work comes before the common 光彦正解 line.
    /// </summary>
    public override void MatchSerif()
    {
        // 枠表示
        base.MatchSerif();

        // セリフデータ読み込み    
        LoadSetCommonShortSerif("光彦正解");
    }

    /// <summary>
    /// Same order for a wrong answer, with 光彦不正解.
    /// </summary>
    public override void UnMatchSerif()
    {
        // 枠表示
        base.UnMatchSerif();

        // セリフデータ読み込み
        LoadSetCommonShortSerif("光彦不正解");

    }
}
