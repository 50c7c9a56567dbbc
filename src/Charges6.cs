/*
 * Runs the stage with the knob and the spiked board. A tap on the knob starts the knob-breaking
 * conversation until the screwdriver has been found. Helper components report back through
 * ReceiveEventResult: spikeRemove hides the board sprite, and ドライバー発見 sets isGetDriver. The keypad
 * then unlocks the door as in the other stages.
 */
using UnityEngine;

using EscapeGameData;

using System;

#pragma warning disable 0219, 0414

public class Charges6 : GameManager
{
    [Flags]
    private enum StageFlag { none = 0, isGetDriver = 1 }
    private StageFlag flag = 0;
    [SerializeField]
    SpriteRenderer board;

    private SerifCharges6 SerifCharges6 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGame>.Instance.GameManager = this;
        SerifCharges6 = GetComponent<SerifCharges6>();
        base.Start();
    }
    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "BG_m_st6_knob")
            CallBreakKnobEvent();

    }

    private void CallBreakKnobEvent()
    {
        // Once isGetDriver is set, a knob tap does nothing, so the break conversation cannot
        // replay.
        if (flag.HasFlag(StageFlag.isGetDriver))
            return;
        SerifCharges6.BreakKnobEvent();
    }

    public override void ReceiveEventResult(string _tag, bool _result)
    {
        if (_tag == "spikeRemove" && _result == true)
            RemoveBgBoard();
        else if (_tag == "ドライバー発見")
            if (_result)
                flag |= StageFlag.isGetDriver;
    }

    private void RemoveBgBoard()
    {
        board.SetActive(false);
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
		SerifCharges6.MatchSerif();
		DoorLockOff();
    }
    private void CaseUnMatch()
    {
		UnMatchAnswer();
		SerifCharges6.UnMatchSerif();

    }
    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
