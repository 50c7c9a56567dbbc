/*
 * Runs the opening dialogue. 0.2 s after Start, it loads the オープニング conversation, registers
 * GoToBaseMent for counter 10 and hooks the shared text-window close event. On a close, the fade
 * plays in reverse, and when the fade finishes the handler is unhooked and StageSelect loads.
 */
using UnityEngine;
using EscapeGameData;
using System;
using UnityEngine.SceneManagement;

public class OpeningSerif : SerifSetting
{
    /// <summary>
    /// マネージャー取得
    /// </summary>
    Opening Manager
    {
        get;
        set;
    }

    private TweenAlpha fade = null;

    /// <summary>
    /// 初期化処理
    /// </summary>
    protected override void Start()
    {
        base.Start();
        // オブジェクトをスクリプトから取得
        Manager = GetComponent<Opening>();

        // Invoke finds SetStartSerif by its name string, so renaming that method is not caught at
        // compile time.
        Invoke("SetStartSerif", 0.2f);
        fade = Singleton<EscapeGame>.Instance.UIManager.Fade;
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
        LoadStageConversationSerif("オープニング");

        // カウンターに対応したイベントの登録
        eventDictionary.AddTable(
            new int[]{10}
            ,new Action[]{() => GoToBaseMent()}
            );

        // カウンターデータリセット
        SetConversaion(
            StageConversation
            , SerifCounter
            , null
        );

        Singleton<EscapeGame>.Instance.Serif.onCloseTextWindow += FadeEffect;     
    }

    // セリフ演出用メソッドたち
    private void GoToBaseMent()
    {
        Manager.GoToBaseMent();
    }

    private void FadeEffect()
    {
        fade.SetOnFinished(GoToSelect);
        fade.PlayReverse();
    }

    private void GoToSelect()
    {
        // Unhooking before the scene load keeps FadeEffect from firing again on a later window
        // close.
        Singleton<EscapeGame>.Instance.Serif.onCloseTextWindow -= FadeEffect;
        SceneManager.LoadScene("StageSelect");
    }
}
