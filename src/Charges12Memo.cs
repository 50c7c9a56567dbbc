/*
 * Reveals a hidden line on the memo when it is touched with the light item selected and the light
 * switched on. Any other touch falls back to the memo's tap dialogue. Closing the up screen always
 * restores the plain memo sprite.
 */
using System.Collections.Generic;
using EscapeGameData;
using UnityEngine;

public class Charges12Memo : MonoBehaviour
{
    [SerializeField]
    UI2DSprite memo;

    Charges12Light blackLight;

    public bool isShowHiddenLine { get; private set; }

    [SerializeField]
    List<Sprite> memoSprite = new List<Sprite>();

    UpScreen upScreen;
    ItemManager itemManager;
    TapSerifPoint2D tapSerifPoint;

    void Start()
    {
        upScreen = Singleton<EscapeGame>.Instance.UpScreen;
        itemManager = Singleton<EscapeGame>.Instance.ItemManager;
        blackLight = Singleton<EscapeGame>.Instance.UpScreen.ItemUpParent.GetComponentInChildren<Charges12Light>();
        tapSerifPoint = Singleton<EscapeGame>.Instance.UpScreen.UpParent.GetComponentInChildren<TapSerifPoint2D>();

        // Subscribed so that every close of the up screen resets the memo.
        upScreen.onUpClose += HideHiddenLine;
    }

    public void OnTouchMemo()
    {
        // The light item's key is checked; anything else plays the tap dialogue instead.
        if (itemManager.UseItemCheck("st42_light_off")) ShowHiddenLine();
        else TapSerifAction();
    }

    void ShowHiddenLine()
    {
        // With the light off, the touch does nothing, not even the dialogue.
        if (!blackLight.isLightOn) return;

        if (!isShowHiddenLine)
        {
            isShowHiddenLine = true;

            // Set only once until HideHiddenLine clears the flag.
            memo.sprite2D = memoSprite[1];
        }

    }

    void HideHiddenLine()
    {
        isShowHiddenLine = false;

        memo.sprite2D = memoSprite[0];
    }

    void TapSerifAction()
    {
        tapSerifPoint.SendAction();
    }
}
