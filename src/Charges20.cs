/*
 * Runs a keypad-only stage: a correct answer shows the right-answer line and lifts the door
 * restriction, while a wrong one shows the wrong-answer line and runs the base UnMatchAnswer
 * handling.
 */
using UnityEngine;
using System;
using EscapeGameData;

public class Charges20 : GameManager {
    [Flags]
    enum StageFlag {
        none = 0,

    }

    StageFlag flag;

    SerifCharges20 SerifCharges20 { get; set; }

    // Use this for initialization
    protected override void Start() {

        // Registers itself as the current game manager so that components going through the
        // singleton reach this stage.
        Singleton<EscapeGame>.Instance.GameManager = this;

        this.SerifCharges20 = GetComponent<SerifCharges20>();
        base.Start();
    }

    public override void GetAnswerWithTenkey(bool _result) {
        if (_result)
            CaseMatch();
        else
            CaseUnMatch();

    }

    void CaseMatch() {
        this.SerifCharges20.MatchSerif();
        DoorLockOff();

    }

    void CaseUnMatch() {
        this.SerifCharges20.UnMatchSerif();
        UnMatchAnswer();

    }

    public void DoorLockOff() {
        door.RestrictionOff();
    }
}
