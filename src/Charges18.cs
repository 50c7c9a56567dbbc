/*
 * Registers itself as the game's manager, then turns the keypad result into a spoken reaction. A
 * correct answer plays the match line and lifts the door restriction. A wrong one plays the
 * mismatch line and calls UnMatchAnswer.
 */
using UnityEngine;

public class Charges18 : GameManager
{
    [System.Flags]
    private enum StageFlag
    {
        none = 0x00,
    }

    private StageFlag flag;

    private SerifCharges18 SerifCharges18 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
        // SerifCharges18 must sit on the same GameObject; otherwise this is null and both answer
        // paths throw a NullReferenceException.
        SerifCharges18 = GetComponent<SerifCharges18>();
        base.Start();
    }

    protected override void TouchAction(Transform _hit)
    {

    }

    public override void GetAnswerWithTenkey(bool _result)
    {
        if (_result)
        {
            CaseMatch();
        }
        else
        {
            CaseUnMatch();
        }
    }

    private void CaseMatch()
    {
        SerifCharges18.MatchSerif();
        DoorLockOff();
    }

    private void CaseUnMatch()
    {
        SerifCharges18.UnMatchSerif();
        UnMatchAnswer();
    }

    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
