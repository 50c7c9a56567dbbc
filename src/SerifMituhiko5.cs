/*
 * Dialogue for this stage. 0.2 s after Start, it loads the stage-start conversation unless
 * 最初の会話を表示するか is しない. Taps on ItemGoggle and Examiner show lines. The liquid line depends on the
 * isMixLiquid flag held by the Mituhiko5 component fetched in Start, so LiquidSerif needs Start to
 * have run first.
 */
using UnityEngine;

public class SerifMituhiko5 : SerifSetting
{
    /// <summary>
    /// マネージャー取得
    /// </summary>
    Mituhiko5 Manager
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
        Manager = GetComponent<Mituhiko5>();

        Invoke("SetStartSerif", 0.2f);
    }

    /// <summary>
    /// 最初のセリフを取得する
    /// </summary>
    private void SetStartSerif()
    {
        // Returning early skips both the conversation load and the counter reset.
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
        // Names are compared exactly; any other object shows no line.
        if (_objectName == "ItemGoggle")
        {
            GoggleSerif();
        }
        else if (_objectName == "Examiner")
        {
            // The tapped object named Examiner routes to the liquid line.
            LiquidSerif();
        }
    }

    /// <summary>
    /// 液体アップ時のセリフを登録する
    /// </summary>
    public void LiquidSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // 液体が混ざった後
        if (Manager.flag.HasFlag(Mituhiko5.StageFlag.isMixLiquid))
        {
            // セリフデータ読み込み
            LoadSetStageShortSerif("混ざり合った液体をアップ");
        }
        else
        {
            // Used while Mituhiko5.StageFlag.isMixLiquid is not set on Manager.flag; once it is
            // set, the mixed-liquid line above replaces this one.
            LoadSetStageShortSerif("混ざってない液体アップ");
        }
    }

    /// <summary>
    /// ドアが開かない時のセリフを登録する
    /// </summary>
    public void CantOpenDoorSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("緑のランプ点灯後、水を抜かずにドアを開ける");
    }

    /// <summary>
    /// ゴーグルアップの時のセリフ登録
    /// </summary>
    private void GoggleSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("ゴーグルアップ");
    }

    /// <summary>
    /// ゴーグルを外して栓をタップした時のセリフ
    /// </summary>
    public void CantSeeHoleCover()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("ゴーグル無しで水中の栓タップ");
    }
}
