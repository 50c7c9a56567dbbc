/*
 * When ChangeKnobSprite is called, swaps the whole knob sprite for its release pieces and reports
 * ドライバー発見 to the stage manager. That report stops further knob taps from replaying the break
 * conversation.
 */
using System.Collections.Generic;

using UnityEngine;

using EscapeGameData;


public class Charges6Knob : MonoBehaviour
{
    [SerializeField]
    UI2DSprite knob;
    [SerializeField]
    List<UI2DSprite> releaseKnob = new List<UI2DSprite>();

    public void ChangeKnobSprite()
    {
        knob.SetActive(false);
        releaseKnob.ForEach(t =>
        {
            t.SetActive(true);
        });
        SendGetDriverAction();
    }

    void SendGetDriverAction()
    {
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("ドライバー発見", true);
    }

}
