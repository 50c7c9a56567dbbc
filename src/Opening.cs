/*
 * Drives the opening scene. Start sets this object as the game's GameManager, sets the top UI's
 * alpha to 0 and collects the background sprites. GoToBaseMent, reached from the opening dialogue,
 * turns filters on and chains callbacks on the shared fade tween: fade out, show the second
 * background, fade in, then advance the text and turn filters off. Each callback unhooks itself
 * before the next step.
 */
using UnityEngine;
using EscapeGameData;
using System.Collections.Generic;

public class Opening : GameManager
{
    private OpeningSerif serif;

    private TweenAlpha fade;

    private List<SpriteRenderer> backGroundImages = new List<SpriteRenderer>();

    protected override void Start()
    {
        // 本体の起動処理
        Singleton<EscapeGame>.Instance.GameManager = this;
        serif = GetComponent<OpeningSerif>();
        base.Start();
        UiManager.TopUI.GetComponent<UIWidget>().alpha = 0;
        UiManager.BottomUI.pixelOffset.y = 0;
        fade = Singleton<EscapeGame>.Instance.UIManager.Fade;

        backGroundImages = transform.GetOptionalChildren<SpriteRenderer>("op_bg_", true);

    }

    protected override void StartBGM()
    {
        AudioController.PlayMusic("opening");
    }

    // 会話演出で使用するメソッドたち
    public void GoToBaseMent()
    {
        UiManager.AllFilterOn();
        fade.SetOnFinished(new EventDelegate.Callback(ShowBaseMentImage));
        fade.PlayReverse();
    }

    private void ShowBaseMentImage()
    {
        // Index 1 is read here, so the op_bg_ lookup must yield at least two sprites.
        backGroundImages[1].Show();
        fade.RemoveOnFinished(new EventDelegate(ShowBaseMentImage));

        fade.SetOnFinished(new EventDelegate.Callback(AdbanceOpeningText));
        fade.PlayForward();
    }

    private void AdbanceOpeningText()
    {
        serif.AdbanceText();
        UiManager.AllFilterOff();
        fade.RemoveOnFinished(new EventDelegate(AdbanceOpeningText));
    }
}
