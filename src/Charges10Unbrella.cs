/*
 * Makes the umbrella handle obtainable after three taps and reports when it is taken. Each tap
 * made while the child ItemZoomPoint2D still has its get restriction counts up and plays the shake
 * animation. The third such tap lifts every restriction. SendGetHandleEvent sends GetHandle to the
 * stage manager only after that.
 */
using EscapeGameData;
using UnityEngine;

public class Charges10Unbrella : MonoBehaviour
{
    ItemZoomPoint2D itemZoomPoint;
    Animation shakeAnime;

    int shakeCount;

    void Awake()
    {
        itemZoomPoint = GetComponentInChildren<ItemZoomPoint2D>();
        shakeAnime = GetComponentInChildren<Animation>();
    }

    public void OnTapHandle()
    {
        // 既に柄をとっていたのならリターンする
        if (!itemZoomPoint.IsGetRestriction)
        {
            return;
        }

        shakeCount++;

        PlayAnime();

        // Example: the first and second taps only shake; the third shakes and lifts the
        // restriction.
        if (shakeCount >= 3)
        {
            RestrictionOff();
        }
    }

    // 柄をとったことを通知する
    public void SendGetHandleEvent()
    {
        // まだ柄をとれない状態ならリターンする
        if (itemZoomPoint.IsGetRestriction)
        {
            return;
        }

        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("GetHandle", true);
    }

    void RestrictionOff()
    {
        itemZoomPoint.AllRestrictionOff();
    }

    void PlayAnime()
    {
        shakeAnime.Play();
    }
}
