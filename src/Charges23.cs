/*
 * Runs a keypad stage. A right answer plays the right-answer line, disables the keypad zoom
 * point's collider and lifts the door restriction. A wrong answer plays the wrong-answer line and
 * hands over to UnMatchAnswer.
 */
using UnityEngine;
using System;
using EscapeGameData;

public class Charges23 : GameManager {
    [Flags]
    enum StageFlag {
        none = 0,

    }

    StageFlag flag;
    [SerializeField]
    ZoomPoint bgTenkey;

    SerifCharges23 SerifCharges23 { get; set; }

    // Use this for initialization
    protected override void Start() {

        Singleton<EscapeGame>.Instance.GameManager = this;

        this.SerifCharges23 = GetComponent<SerifCharges23>();
        base.Start();
    }

    public override void GetAnswerWithTenkey(bool _result) {
        if (_result)
            CaseMatch();
        else
            CaseUnMatch();

    }

    void CaseMatch() {
        this.SerifCharges23.MatchSerif();
        // With its collider off, the solved keypad's zoom point no longer receives taps.
        bgTenkey.ColliderOff();
        DoorLockOff();
    }

    void CaseUnMatch() {
        this.SerifCharges23.UnMatchSerif();
        UnMatchAnswer();

    }

    public void DoorLockOff() {
        door.RestrictionOff();
    }
}
