/*
 * Stage manager that unlocks the door on a correct ten-key answer and mirrors a placed clear ball
 * onto the background. ClearBall sends a "BallName" name, which shows the matching bgBall entry,
 * subscribes a cleanup to UpScreen.onUpClose and plays a balloon line. Closing the up view hides
 * every background ball and removes that subscription.
 */
using UnityEngine;
using EscapeGameData;
using System;
using System.Collections.Generic;

public class Mituhiko4 : GameManager {
    [System.Flags]
    enum StageFlag {
        none = 0,

    }

    StageFlag flag;


    SerifMituhiko4 SerifMituhiko4 { get; set; }

    [SerializeField]
    List<SpriteRenderer> bgBall = new List<SpriteRenderer>();

    enum Alphabet {
        A,
        B,
        C,
    }
    Alphabet alphabet;
    static Action<SpriteRenderer> ui;


    protected override void Start() {

        EscapeGame.Instance.GameManager = this;

        SerifMituhiko4 = GetComponent<SerifMituhiko4>();
        base.Start();
    }


    /// <summary>
    /// Empty override that does not call base, so 2D taps do nothing in this stage.
    /// </summary>
    public override void TouchAction2D(Transform _hit) {

    }



    //ClearBallからきたボールの名前
    public override void ReceiveName(string _tag, string _name) {
        if (_tag == "BallName") {
            SetBgClearBall(_name);
        }
    }
    //背景のボールを表示
    void SetBgClearBall(string _name) {

        // "A", "B" and "C" map to indexes 0, 1 and 2. Any other name leaves num at 0, so bgBall
        // needs at least three entries.
        int num = 0;
        if (_name == "A") {
            num = (int)Alphabet.A;
        } else if (_name == "B") {
            num = (int)Alphabet.B;
        } else if (_name == "C") {
            num = (int)Alphabet.C;
        }

        bgBall[num].SetActive(true);
        UpScreen.onUpClose += RemoveBgClearBall;
        SerifMituhiko4.SetRedBalloonSerif(); ;
    }



    //UPを閉じた時の処理
    void RemoveBgClearBall() {
        bgBall.ForEach(t => {
            t.SetActive(false);
        });
        UpScreen.onUpClose -= RemoveBgClearBall;
    }





    //テンキーの正解のアクション
    public override void GetAnswerWithTenkey(bool _result) {
        if (_result) {
            CaseMatch();
        } else {
            CaseUnMatch();
        }
    }

    void CaseMatch() {
        SerifMituhiko4.MatchSerif();
        DoorLockOff();
    }

    void CaseUnMatch() {
        SerifMituhiko4.UnMatchSerif();
        UnMatchAnswer();
    }

    public void DoorLockOff() {
        door.RestrictionOff();
    }
}
