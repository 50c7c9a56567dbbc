/*
 * Dialogue for this stage. 0.2 s after Start, it loads the stage-start conversation unless
 * 最初の会話を表示するか is しない. The first text-window close after Start opens the beginner tutorial. Taps,
 * item use and answers load short lines by key, each after EnableUpSerif.
 */
using UnityEngine;
using EscapeGameData;

public class SerifMituhiko1 : SerifSetting
{
    Mituhiko1 Manager
    {
        get;
        set;
    }

    protected override void Start()
    {
        
        base.Start();
        // オブジェクトをスクリプトから取得

        Manager = GetComponent<Mituhiko1>();

        Invoke("SetStartSerif", 0.2f);

        // Subscribed in Start, before the delayed SetStartSerif runs, so the tutorial follows
        // whichever window closes first.
        Serif.onCloseTextWindow += ShowTutorialWindow;
    }

    private void ShowTutorialWindow()
    {
        Singleton<EscapeGame>.Instance.Tutorial.LectureToBeginner();
        // The handler removes itself, so one subscription shows the tutorial once.
        Serif.onCloseTextWindow -= ShowTutorialWindow;
    }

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

    public override void CallTapPointSerif(string _objectName)
    {

        // Only the closed blue umbrella has a tap line here; other names do nothing.
        if (_objectName == "umbrella_blue_close")
        {
            UmbrellaSerif();
        }
    }


    public void SoHot()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("たらいをそのまま火に使用する");
    }

    public void CombinationSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("たらいと傘を合成");
    }

    public void UmbrellaSerif()
    {
        // 上のセリフを表示できるように
        Serif.EnableUpSerif(string.Empty);

        // セリフデータ読み込み
        LoadSetStageShortSerif("傘アップ");
    }

    public override void MatchSerif()
    {
        // 枠表示
        base.MatchSerif();

        // セリフデータ読み込み    
        LoadSetCommonShortSerif("光彦正解");
    }

    public override void UnMatchSerif()
    {
        base.UnMatchSerif();

        LoadSetCommonShortSerif("光彦不正解");
    }
}
