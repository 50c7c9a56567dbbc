/*
 * Runs a stage that is solved by two goals: taping the floor button and holding the smoke base for
 * two seconds. Each update while the mouse button is down, a 3D raycast picks either the button,
 * which opens the door while held, or the smoke base, which adds to a hold timer. Releasing resets
 * the timer, then closes and restricts the door. Taping through TouchAction and covering the smoke
 * each set a flag, and FlagChecker finishes the stage once both are set. An upward swipe on the
 * second picture plays its tween once.
 */
using UnityEngine;
using System;
using EscapeGameData;

public class Charges19 : GameManager {
    /// <summary>
    /// Bit flags let the two goals be met in either order and still be tested together.
    /// </summary>
    [Flags]
    enum StageFlag {
        none = 0,
        isSetTape = 1 << 0,
        isCoverSmoke = 1 << 1,

    }
    StageFlag flag;

    TweenPosition picture2Tween;

    SwipeDetector swipeDetector;
    [SerializeField]
    private SpriteRenderer clearStageSwitch;
    [SerializeField]
    private tk2dSprite floorBtn;
    private tk2dButton floorBtnChanger;
    [SerializeField]
    private SpriteRenderer tapeOnBtn;
    [SerializeField]
    private ParticleSystem smoke;

    float pushTimeCount;

    SerifCharges19 SerifCharges19 { get; set; }


    /// <summary>
    /// True while no push is in progress, so OnRelease closes and restricts the door only once per
    /// push rather than on every idle update.
    /// </summary>
    bool stopperFlag = true;
    protected override void Start() {

        Singleton<EscapeGame>.Instance.GameManager = this;

        this.SerifCharges19 = GetComponent<SerifCharges19>();
        swipeDetector = GetComponent<SwipeDetector>();
        floorBtnChanger = floorBtn.GetComponent<tk2dButton>();
        base.Start();

        picture2Tween = UpScreen.UpParent.transform.GetOptionalChildren<TweenPosition>("ItemPicture2", true)[0];

        // This polling hook drives the hold logic, and FlagChecker removes it once the stage is
        // solved.
        this.PlayerAction.updateDelegate += PushHoverUpdate;
        SetSwipeEvent();
    }
    void SetSwipeEvent() {
        swipeDetector.onTopSwipe += PlayTweenOfPicture2;
    }
    /// <summary>
    /// Acts only while that close-up is shown, then unsubscribes and disables the detector so the
    /// tween plays just once.
    /// </summary>
    void PlayTweenOfPicture2() {
        if (UpScreen.NowUpObjectName != "Upst49_pic_2") return;

        picture2Tween.PlayForward();
        swipeDetector.onTopSwipe -= PlayTweenOfPicture2;
        swipeDetector.enabled = false;
    }


    void PushHoverUpdate() {
        if (Input.GetMouseButton(0)) {
            Get3DTounchInfo();

        } else {
            OnRelease();
        }
    }

    public override void GetAnswerWithTenkey(bool _result) {
        if (_result)
            CaseMatch();
        else
            CaseUnMatch();
    }
    void CaseMatch() {
    }
    void CaseUnMatch() {
        this.SerifCharges19.UnMatchSerif();
        UnMatchAnswer();
    }

    void Get3DTounchInfo() {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); //Rayオブジェクトを作っています
        RaycastHit hit = new RaycastHit(); //ヒットした情報を出力する変数です

        bool is3DHit = Physics.Raycast(ray, out hit); //3D通常Uiを参照しています

        if (is3DHit) {

            var hitObj = hit.transform;
            if (hitObj.name == "st49_btn") {
                OnPush();
            } else if (hitObj.name == "st49_smoke_base") {
                SmokeCoverCount();
            }

        }
    }

    /// <summary>
    /// Ignored while the door is restricted or an item box is chosen; otherwise it marks a push as
    /// in progress and opens the door.
    /// </summary>
    void OnPush() {
        if (this.door.IsRestriction) return;
        if (ItemManager.IsChooseAnyItemBox()) return;

        stopperFlag = false;
        DoorLockOff();
        this.door.Open();
    }
    void OnRelease() {
        ResetPushCountTime();
        if (stopperFlag) return;
        stopperFlag = true;

        this.door.Close();
        this.door.RestrictionOn();

    }
    /// <summary>
    /// Adds the frame time on each update while held, so at 60 updates a second about 120 updates
    /// reach 2 seconds; it stops counting once the smoke is covered.
    /// </summary>
    void SmokeCoverCount() {
        if (flag.HasFlag(StageFlag.isCoverSmoke)) return;
        pushTimeCount += Time.deltaTime;
        if (pushTimeCount >= 2) SmokeCover();

    }
    /// <summary>
    /// Keeps the count once the smoke is covered, and the zero check skips a redundant write.
    /// </summary>
    void ResetPushCountTime() {
        if (flag.HasFlag(StageFlag.isCoverSmoke)) return;
        if (pushTimeCount == 0) return;
        pushTimeCount = 0;
    }
    void SmokeCover() {
        flag |= StageFlag.isCoverSmoke;
        smoke.EmissionOff();
        FlagChecker();
    }
    protected override void TouchAction(Transform _hit) {
        if (_hit.name == "st49_btn") SetTape();
    }

    /// <summary>
    /// Needs the tape item selected; it consumes the tape, disables the button's tk2dButton, closes
    /// the door and swaps the button sprite for the taped one.
    /// </summary>
    void SetTape() {
        if (!ItemManager.UseItemCheck("st49_tape")) return;
        ItemManager.UseItemViewDisable("st49_tape");
        flag |= StageFlag.isSetTape;
        floorBtnChanger.enabled = false;

        this.door.Close();

        floorBtn.SetActive(false);
        tapeOnBtn.SetActive(true);
        FlagChecker();
    }

    void FlagChecker() {
        // The non-short-circuit & always evaluates both HasFlag calls.
        var flagON = flag.HasFlag(StageFlag.isCoverSmoke) & flag.HasFlag(StageFlag.isSetTape);

        // When both goals are met, the hold polling ends, the clear switch becomes tappable and
        // the door restriction is lifted.
        if (flagON) {
            this.PlayerAction.updateDelegate -= PushHoverUpdate;
            clearStageSwitch.ColliderOn();
            DoorLockOff();
        }
    }

    public void DoorLockOff() {
        door.RestrictionOff();
    }
}
