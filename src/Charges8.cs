/*
 * Runs one escape-room stage in which a blue gear and a red gear are placed on or taken off a wall
 * clock, and a keypad answer unlocks the door. Touches on named objects go to set and remove
 * methods. These consume the gear item, record the gear in a bit flag, open the clock close-up
 * screen, and tween the hands of both the background clock and the close-up clock to an angle
 * chosen by which gears are now set. The keypad result is handled separately: a correct answer
 * disables the keypad and lifts the door restriction.
 */
using System;
using UnityEngine;

public class Charges8 : GameManager {

    /// <summary>
    /// Bit flags let both gears be recorded at once, so both set is 3.
    /// </summary>
    [Flags]
    enum StageFlag {
        none = 0,
        isSetBlueGear = 1 << 0,
        isSetRedGear = 1 << 1,
    }

    //********************************************************
    // NOTE プロパティ
    //********************************************************

    /// <summary>
    /// 文章管理クラス
    /// </summary>
    private SerifCharges8 SerifCharges8 { get; set; }

    //********************************************************
    // NOTE フィールド
    //********************************************************

    // ステージ状態管理用フラグ
    private StageFlag flag = default(StageFlag);

    /// <summary>
    /// テンキー用ズームポイント
    /// </summary>
    [SerializeField]
    private ZoomPoint bgTenkey = default(ZoomPoint);

    /// <summary>
    /// アップ時の時計
    /// </summary>
    private Charges8Clock upClock = null;

    /// <summary>
    /// Tween for the background clock's short hand. Only its z angle is driven, and each move
    /// starts from the hand's current rotation.
    /// </summary>
    [SerializeField]
    private TweenRotation bgShortPin = default(TweenRotation);

    [SerializeField]
    private TweenRotation bgLongPin = default(TweenRotation);

    /// <summary>
    /// 置いた時計用歯車
    /// </summary>
    [SerializeField]
    private ItemZoomPoint wallBlueGear = default(ItemZoomPoint);
    /// <summary>
    /// Gear object shown on the wall when the red gear is placed; the blue one above works the same
    /// way.
    /// </summary>
    [SerializeField]
    private ItemZoomPoint wallRedGear = default(ItemZoomPoint);

    /// <summary>
    /// Registers this manager in the shared singleton before base start-up, then finds the close-up
    /// clock.
    /// </summary>
    protected override void Start() {
        // シングルトン参照残存
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
        SerifCharges8 = GetComponent<SerifCharges8>();
        base.Start();
        GetClockClass();
    }

    /// <summary>
    /// アップ画面下の時計クラスを取得
    /// </summary>
    void GetClockClass() {
        // Passing true also finds the clock while its close-up screen is inactive, so its hands
        // can be driven before the screen is shown.
        upClock = UpScreen.UpParent.GetComponentInChildren<Charges8Clock>(true);
    }

    /// <summary>
    /// タッチポイント全般
    /// </summary>
    /// <param name="_hit">タッチされたトランスフォーム</param>
    protected override void TouchAction(Transform _hit) {
        // Dispatch is by exact object name, and any other touched object is ignored.
        if(_hit.name == "SetBlueGear") {
            SetBlueGear();
        }
        else if(_hit.name == "SetRedGear") {
            SetRedGear();
        }
        else if(_hit.name == "BG_st38_gear_blue") {
            RemoveBlueGear();
        }
        else if(_hit.name == "BG_st38_gear_red") {
            RemoveRedGear();
        }
    }

    /// <summary>
    /// 青歯車
    /// </summary>
    void SetBlueGear() {
        // If the blue gear item is not usable, nothing changes: no flag, no screen and no hand
        // movement.
        if(!ItemManager.UseItemCheck("st38_gear_blue")) {
            return;
        }
        ItemManager.UseItemViewDisable("st38_gear_blue");
        // Opens the clock close-up so the hand movement below is visible.
        UpClock();
        wallBlueGear.SetActive(true);
        // 状態管理
        flag |= StageFlag.isSetBlueGear;
        // The flag is set on the line before, so this test already counts the gear just placed.
        // With red already set the result is true and the hands go to -30 degrees.
        if(IsBothSet()) {
            // 両方に歯車置いたのでアップの針動く
            GoToFour_BgBoth();
        }
        else {
            // 青歯車だけはめたのでアップの針は(6時)
            GoToSix_BgBothPin();
            upClock.GoToSix_BothPin();
        }
    }

    /// <summary>
    /// 青歯車外す
    /// </summary>
    void RemoveBlueGear() {
        // Removing a gear that was never set does nothing.
        if(!flag.HasFlag(StageFlag.isSetBlueGear)) {
            // 青歯車セットしてなかったら抜く必要ない
            return;
        }
        UpClock();
        // The target angle depends only on the other gear: red still set gives 60 degrees, and
        // neither set gives 0. The blue bit is cleared only after the move is chosen.
        if(flag.HasFlag(StageFlag.isSetRedGear)) {
            // 赤も置いていたので、針を赤歯車だけセット(1時)
            GoToOne_BgBothPin();
            upClock.GoToOne_BothPin();
        }
        else {
            // 赤も置いてなかったら、もとの位置(12時)
            GoToOrigin_BgBoth();
            upClock.GoToOrigin_BothPin();
        }
        flag &= ~StageFlag.isSetBlueGear;
    }

    /// <summary>
    /// 赤歯車
    /// </summary>
    void SetRedGear() {
        if(!ItemManager.UseItemCheck("st38_gear_red")) {
            return;
        }
        ItemManager.UseItemViewDisable("st38_gear_red");
        UpClock();
        wallRedGear.SetActive(true);
        // 状態管理
        flag |= StageFlag.isSetRedGear;
        // 両方置いたら針動く
        Debug.Log("is set both gear ------------------------------ " + IsBothSet());
        // Same rule as the blue case: both set gives -30 degrees, and red alone gives 60.
        if(IsBothSet()) {
            GoToFour_BgBoth();
        }
        else {
            // 赤歯車だけはめたのでアップの針は(1時)
            GoToOne_BgBothPin();
            upClock.GoToOne_BothPin();
        }
    }

    /// <summary>
    /// 赤歯車外す
    /// </summary>
    void RemoveRedGear() {
        if(!flag.HasFlag(StageFlag.isSetRedGear)) {
            // 赤歯車セットしてなかったら抜く必要ない
            return;
        }
        UpClock();
        if(flag.HasFlag(StageFlag.isSetBlueGear)) {
            // 青歯車だけはめたのでアップの針は(6時)
            GoToSix_BgBothPin();
            upClock.GoToSix_BothPin();
        }
        else {
            // 青も置いてなかったら、もとの位置(12時)
            GoToOrigin_BgBoth();
            upClock.GoToOrigin_BothPin();
        }
        flag &= ~StageFlag.isSetRedGear;
    }

    /// <summary>
    /// Each background GoTo method tweens both hands together from their current angles to one
    /// shared z angle. ResetToBeginning then PlayForward restarts the tween with the new from and
    /// to values. This one targets 60 degrees.
    /// </summary>
    void GoToOne_BgBothPin() {
        bgShortPin.from.z = NowBgShortPinAngle;
        bgLongPin.from.z = NowBgLongPinAngle;
        bgShortPin.to.z = 60f;
        bgLongPin.to.z = 60f;
        bgShortPin.ResetToBeginning();
        bgLongPin.ResetToBeginning();
        bgShortPin.PlayForward();
        bgLongPin.PlayForward();
    }
    /// <summary>
    /// Same pattern, targeting -90 degrees.
    /// </summary>
    void GoToSix_BgBothPin() {
        bgShortPin.from.z = NowBgShortPinAngle;
        bgLongPin.from.z = NowBgLongPinAngle;
        bgShortPin.to.z = -90f;
        bgLongPin.to.z = -90f;
        bgShortPin.ResetToBeginning();
        bgLongPin.ResetToBeginning();
        bgShortPin.PlayForward();
        bgLongPin.PlayForward();
    }
    /// <summary>
    /// Same pattern, back to 0 degrees.
    /// </summary>
    void GoToOrigin_BgBoth() {
        bgShortPin.from.z = NowBgShortPinAngle;
        bgLongPin.from.z = NowBgLongPinAngle;
        bgShortPin.to.z = 0f;
        bgLongPin.to.z = 0f;
        bgShortPin.ResetToBeginning();
        bgLongPin.ResetToBeginning();
        bgShortPin.PlayForward();
        bgLongPin.PlayForward();
    }

    /// <summary>
    /// 両方歯車セットのため、針を4時に持っていく
    /// </summary>
    void GoToFour_BgBoth() {
        Debug.Log("move now GoToFour_BgBoth !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! ");
        bgShortPin.from.z = NowBgShortPinAngle;
        bgLongPin.from.z = NowBgLongPinAngle;
        bgShortPin.to.z = -30f;
        bgLongPin.to.z = -30f;
        bgShortPin.ResetToBeginning();
        bgLongPin.ResetToBeginning();
        bgShortPin.PlayForward();
        bgLongPin.PlayForward();
        // Unlike the other background moves, this one also drives the close-up clock, so its
        // callers do not call it themselves.
        upClock.GoToFour_BothPin();
    }


    private float NowBgShortPinAngle {
        // Unity reports euler angles in the 0 to 360 range, so a hand left at -30 degrees reads
        // back as 330.
        get { return bgShortPin.transform.localRotation.eulerAngles.z; }
    }

    private float NowBgLongPinAngle {
        get { return bgLongPin.transform.localRotation.eulerAngles.z; }
    }

    /// <summary>
    /// 歯車二つはまったかどうか
    /// </summary>
    /// <returns></returns>
    bool IsBothSet() {
        // This uses the non-short-circuit &, but both operands are plain flag checks, so the
        // result equals &&.
        bool result = flag.HasFlag(StageFlag.isSetBlueGear) & flag.HasFlag(StageFlag.isSetRedGear);
        return result;
    }
    void UpClock() {
        // Opens the close-up screen named by this key, with sound on.
        UpScreen.ShowUpScreen("Upst38_clock", EscapeGameData.SoundSwitch.ON);
    }
    /// <summary>
    /// Receives the keypad result: true runs the match path and false the mismatch path.
    /// </summary>
    public override void GetAnswerWithTenkey(bool _result) {
        if(_result) {
            CaseMatch();
        }
        else {
            CaseUnMatch();
        }
    }

    void CaseMatch() {
        // Disabling the keypad collider stops further entries after a correct answer.
        bgTenkey.ColliderOff();
        SerifCharges8.MatchSerif();
        DoorLockOff();
    }
    void CaseUnMatch() {
        // Base-class mismatch handling runs before the stage's mismatch dialog.
        UnMatchAnswer();
        SerifCharges8.UnMatchSerif();
    }

    public void DoorLockOff() {
        door.RestrictionOff();
    }

}
