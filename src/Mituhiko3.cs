/*
 * Stage manager for a tilt puzzle. It turns accelerometer input on at start and swaps the ladder
 * for its lowered sprite once z reaches 0.8. After that, it slides the lowered sprite right while
 * x is at least 0.2. Reaching x >= 5.44 turns the accelerometer off and unlocks the door.
 */
using UnityEngine;
using EscapeGameData;

public class Mituhiko3 : GameManager {
    [System.Flags]
    enum StageFlag {
        none = 0,
        isDown = 1,
    }
    StageFlag flag;

    SerifMituhiko3 SerifMituhiko3 { get; set; }

    [SerializeField]
    SpriteRenderer ladder;//下がる前の梯子
    [SerializeField]
    TweenPosition ladder2;//下がったスレッドのスプライト
    Vector3 ladderPos;//スレッドの位置



    protected override void Start() {
        EscapeGame.Instance.GameManager = this;
        SerifMituhiko3 = GetComponent<SerifMituhiko3>();
        base.Start();
        // The start position is cached after base.Start and then changed in place, so each slide
        // adds to the last one.
        ladderPos = ladder2.transform.localPosition;
        PlayerAction.AccelOn();

    }






    protected override void TouchAction(Transform _hit) {
        if (_hit.name == "Door") {
            DangerSerif();
        }

    }


    protected override void UseAccelInfo(Vector3 _accel) {
        //z軸
        if (_accel.z >= 0.8f) {
            ChangeLadder();

        }
        //x軸
        else if (_accel.x >= 0.2f) {
            SlideLadder(_accel);
        }
    }

    void ChangeLadder() {
        ladder.SetActive(false);
        ladder2.SetActive(true);

        flag |= StageFlag.isDown;


    }
    void SlideLadder(Vector3 _accel) {
        if (!flag.HasFlag(StageFlag.isDown))
            return;
        // Each step is 5% of the tilt: an x reading of 0.5 moves the ladder 0.025 per reading.
        ladderPos.x += _accel.x * 0.05f;
        ladder2.transform.localPosition = ladderPos;
        JudgePosition();
    }



    void JudgePosition() {
        if (ladderPos.x >= 5.44f) {
            PlayerAction.AccelOFF();
            DoorLockOff();
        }
    }




    void DangerSerif() {

        if (door.IsRestriction)
            return;
        if (!flag.HasFlag(StageFlag.isDown)) {
            return;
        }
        SerifMituhiko3.DangerSerif();

    }
    public void DoorLockOff() {
        door.RestrictionOff();
    }


}
