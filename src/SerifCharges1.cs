/*
 * Supplies the dialogue for the tooth stage. 0.2 s after Start it plays the stage-start
 * conversation unless the start conversation is switched off. The first close of a text window
 * after that shows the beginner tutorial once. Tapped objects are routed by name to short lines,
 * and the kid picture line reads Charges1's isSetTooth flag from the same object.
 */
using UnityEngine;
using EscapeGameData;

public class SerifCharges1 : SerifSetting
{
    #region MainSerif

    private Charges1 Manager { get; set; }

    protected override void Start()
    {
        // Base setup runs before the manager lookup and the delayed start.
        base.Start();

        // 使用するマネージャーのセット
        Manager = this.GetComponent<Charges1>();

        // Invoke finds SetStartSerif by name, so renaming that method stops the opening
        // conversation.
        Invoke("SetStartSerif", 0.2f);

        // Subscribed before any window can close, so the first close shows the tutorial.
        Serif.onCloseTextWindow += ShowTutorialWindow;
    }

    // 会話ウィンドウを閉じた際にチュートリアルを表示する
    void ShowTutorialWindow()
    {
        Singleton<EscapeGame>.Instance.Tutorial.LectureToBeginner();

        // The handler removes itself, so the tutorial appears only on the first close.
        Serif.onCloseTextWindow -= ShowTutorialWindow;
    }

    void SetStartSerif()
    {
        // When the start conversation is disabled, nothing is loaded or started.
        if (最初の会話を表示するか == IsEnableConversation.しない) return;

        // 会話データのセット
        LoadStageConversationSerif("ステージ開始イベント");

        SetConversaion(StageConversation, SerifCounter);
    }
    #endregion

    #region  EnableUpOjbect

    private void ToothSerif()
    {
        // This tap line follows the same on/off setting as the start conversation.
        if (最初の会話を表示するか == IsEnableConversation.しない) return;

        // 会話データのセット
        LoadStageConversationSerif("欠片アップ");

        SetConversaion(StageConversation, SerifCounter);
    }

    private void KidPictureSerif()
    {
        // Until the tooth has been set, tapping the picture shows nothing.
        if (!Manager.flag.HasFlag(Charges1.StageFlag.isSetTooth)) return;

        // 歯をはめたキッドの絵を会話ウィンドウを広げて表示する
        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("歯をはめたキッドアップ");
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
        base.UnMatchSerif();

        // 会話データのセット
        LoadSetCommonShortSerif("コナン不正解");
    }
    #endregion

    /// <summary>
    /// Names not listed fall to default and show nothing.
    /// </summary>
    public override void CallTapPointSerif(string _objectName)
    {
        switch (_objectName)
        {
            case "ItemTooth":
                ToothSerif();
                break;
            case "kidPicture":
                KidPictureSerif();
                break;
            default:
                break;
        }
    }
}
