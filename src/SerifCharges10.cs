/*
 * Supplies the dialogue for the umbrella and clock stage. 0.2 s after Start it plays the
 * stage-start conversation unless that is switched off. Taps on the clock, the key, the open
 * umbrella and the handle parent each open a widened window and load their own short line. Match
 * and mismatch add a common line after the base behaviour.
 */
using UnityEngine;
using EscapeGameData;

public class SerifCharges10 : SerifSetting
{
    #region MainSerif

    private Charges10 Manager { get; set; }

    protected override void Start()
    {
        // Base setup runs before the manager lookup and the delayed start.
        base.Start();

        // 使用するマネージャーのセット
        Manager = this.GetComponent<Charges10>();

        // Invoke finds SetStartSerif by name, so renaming that method stops the opening
        // conversation.
        Invoke("SetStartSerif", 0.2f);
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

    /// <summary>
    /// Unlike SerifCharges1's tap lines, these four lines ignore the start conversation setting.
    /// </summary>
    private void UmbrellaKeySerif()
    {
        // 傘の柄の鍵を会話ウィンドウを広げて表示する
        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("傘の柄の鍵アップ");
    }
    private void OpenUmbrellaSerif()
    {
        // 傘開くを会話ウィンドウを広げて表示する
        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("傘開くアップ");
    }
    private void ClockSerif()
    {
        // 時計を会話ウィンドウを広げて表示する
        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("時計アップ");
    }
    private void InstabilityHandleSerif()
    {
        // 傘の柄を会話ウィンドウを広げて表示する
        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("傘の柄アップ");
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
        // Base behaviour runs before the stage's own line is loaded.
        base.UnMatchSerif();

        // 会話データのセット
        LoadSetCommonShortSerif("コナン不正解");
    }
    #endregion

    public override void CallTapPointSerif(string _objectName)
    {
        // These names must match the tapped objects' names exactly; other names show nothing.
        switch (_objectName)
        {
            case "ClockBase":
                ClockSerif();
                break;
            case "ItemKey":
                UmbrellaKeySerif();
                break;
            case "UpUmbrella":
                OpenUmbrellaSerif();
                break;
            // The handle's line is keyed to KeyParent, not to the handle object itself.
            case "KeyParent":
                InstabilityHandleSerif();
                break;
            default:
                break;
        }
    }
}
