/*
 * Runs a keypad-only stage with no tap handling of its own. A correct code plays the match line
 * and lifts the door restriction, and a wrong one runs the base miss handling before the
 * wrong-answer line.
 */
using UnityEngine;

using EscapeGameData;

using System;

#pragma warning disable 0219, 0414

public class Charges4 : GameManager
{
    [Flags]
    private enum StageFlag { none = 0 }
    private StageFlag flag = 0;

    private SerifCharges4 SerifCharges4 { get; set; }

    protected override void Start()
    {
        // Set before base.Start so that components calling the singleton's GameManager reach this
        // stage.
        Singleton<EscapeGame>.Instance.GameManager = this;
        SerifCharges4 = GetComponent<SerifCharges4>();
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
		SerifCharges4.MatchSerif();
		DoorLockOff();
    }
    private void CaseUnMatch()
    {
		UnMatchAnswer();
		SerifCharges4.UnMatchSerif();
    }
    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
