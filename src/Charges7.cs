/*
 * Runs a keypad-only stage whose only tap reaction, the HitnNumber hint, is handled in
 * SerifCharges7. A correct code plays the match line and lifts the door restriction, and a wrong
 * one runs the base miss handling before the wrong-answer line.
 */
using UnityEngine;

using EscapeGameData;

using System;

#pragma warning disable 0219, 0414

public class Charges7 : GameManager
{
    [Flags]
    private enum StageFlag { none = 0 }
    private StageFlag flag = 0;

    private SerifCharges7 SerifCharges7 { get; set; }

    protected override void Start()
    {
        // Set before base.Start so that calls through the singleton's GameManager reach this
        // stage.
        Singleton<EscapeGame>.Instance.GameManager = this;
        SerifCharges7 = GetComponent<SerifCharges7>();
        base.Start();
    }
    protected override void TouchAction(Transform _hit)
    {

    }
    public override void GetAnswerWithTenkey(bool _result)
    {
        if (_result)
            CaseMatch();
        else
            CaseUnMatch();
    }
    private void CaseMatch()
    {
		SerifCharges7.MatchSerif();
		DoorLockOff();
    }
    private void CaseUnMatch()
    {
		UnMatchAnswer();
		SerifCharges7.UnMatchSerif();
    }
    public void DoorLockOff()
    {
        door.RestrictionOff();
    }

}
