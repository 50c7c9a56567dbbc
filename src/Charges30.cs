/*
 * Runs a keypad-only stage. The keypad result arrives at GetAnswerWithTenkey: a match plays the
 * correct line, turns off the keypad zoom point's collider and lifts the door restriction, while a
 * miss plays the wrong line and then the base miss handling.
 */
using UnityEngine;

using EscapeGameData;

using System;

#pragma warning disable 0219, 0414

public class Charges30 : GameManager
{
    [Flags]
    private enum StageFlag { none = 0, isSlide = 1 }
    private StageFlag flag = 0;
    [SerializeField]
    ZoomPoint bgTenkey;

    private SerifCharges30 SerifCharges30 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGame>.Instance.GameManager = this;
        SerifCharges30 = GetComponent<SerifCharges30>();
        base.Start();
    }
    public override void GetAnswerWithTenkey(bool _result)
    {
        if (_result)
            CaseMatch();
        else
            CaseUnMatch();
    }
	private void BGTenkeyInvail()
	{
		// Keeps the solved keypad from being zoomed into again.
		bgTenkey.ColliderOff();
		DoorLockOff();
	}
    private void CaseMatch()
    {
		SerifCharges30.MatchSerif();
		BGTenkeyInvail();
    }
    private void CaseUnMatch()
    {
		SerifCharges30.UnMatchSerif();
		UnMatchAnswer();
    }
    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
