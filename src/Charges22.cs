/*
 * Runs a keypad stage. A correct answer shows the right-answer line, turns off the keypad zoom
 * point's collider and lifts the door restriction. A wrong answer shows the wrong-answer line and
 * calls UnMatchAnswer.
 */
using UnityEngine;
using System;
using EscapeGameData;

public class Charges22 : GameManager {
    [Flags]
    enum StageFlag {
        none = 0,

    }

    StageFlag flag;
    [SerializeField]
    ZoomPoint bgTenkey;

    SerifCharges22 SerifCharges22 { get; set; }

    // Use this for initialization
    protected override void Start() {

        Singleton<EscapeGame>.Instance.GameManager = this;

        this.SerifCharges22 = GetComponent<SerifCharges22>();
        base.Start();
    }

    public override void GetAnswerWithTenkey(bool _result) {
        if (_result)
            CaseMatch();
        else
            CaseUnMatch();

    }

    void CaseMatch() {
        this.SerifCharges22.MatchSerif();
        // Turning the collider off means the solved keypad's zoom point no longer receives taps.
        bgTenkey.ColliderOff();
        DoorLockOff();
    }

    void CaseUnMatch() {
        this.SerifCharges22.UnMatchSerif();
        UnMatchAnswer();

    }

    public void DoorLockOff() {
        door.RestrictionOff();
    }
}
