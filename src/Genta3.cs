/*
 * Stage-three manager. Tapping "HoleTrigger" hides the trigger, fades in the floor hole and starts
 * the stuck-in-hole conversation. Tapping the memo turns on accelerometer input. While no text
 * window, up-screen or menu is open, an acceleration y of 0.8 or more ends the hole event:
 * accelerometer input goes off, the escape line plays, up-screens close, "g_st3_memo" is hidden
 * and the door restriction is lifted.
 */
using UnityEngine;
using System;
using EscapeGameData;

public class Genta3 : GameManager
{
    [FlagsAttribute]
    private enum StageFlag
    {
        none = 0,

        /// <summary>
        /// 椅子に登ったかチェック
        /// </summary>
        isCombination = 1 << 0,
    }

    private StageFlag flag;

    [SerializeField]
    private TweenAlpha hole;

    private SerifGenta3 SerifGenta3
    {
        get; set;
    }

    protected override void Awake()
    {
        // このままだとCSのenabledが切れないのでする
        base.Awake();
    }

    // Use this for initialization
    protected override void Start()
    {
        Singleton<EscapeGame>.Instance.GameManager = this;
        SerifGenta3 = GetComponent<SerifGenta3>();

        base.Start();
    }

    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "HoleTrigger")
        {
            FadeInFloorHole(_hit);
        }
        else if (_hit.name == "h_st2_memo_ss")
        {
            AccelOn();
        }
    }

    public override void TouchAction2D(Transform _hit)
    {
    }

    private void FadeInFloorHole(Transform _hit)
    {
        // Hiding the trigger keeps the hole event from starting a second time.
        ActiveExtention.SetActive(_hit, false);
        hole.PlayForward();
        SerifGenta3.EventConversation();
    }

    /// <summary>
    /// 加速度情報を使う場合はオーバーライドする
    /// </summary>
    protected override void UseAccelInfo(Vector3 _accel)
    {
        // The non-short-circuit & evaluates all three flags, but the result is the same as with
        // &&.
        bool canEscape = !EscapeGame.IsShowTextWindow & !EscapeGame.IsUpNow & !EscapeGame.IsMenuNow;
        if (!canEscape)
        {
            return;
        }

        // Example: a reading of (0, 0.85, 0) escapes, while y = 0.79 does nothing.
        if (_accel.y >= 0.8f)
        {
            EscapeHole();
        }
    }

    public void AccelOn()
    {
        PlayerAction.AccelOn();
    }

    private void EscapeHole()
    {
        PlayerAction.AccelOFF();
        SerifGenta3.EscapeHoleSerif();
        UpScreen.HideAllUpScreen();
        ItemManager.UseItemViewDisable("g_st3_memo");
        DoorLockOff();
    }

    /// <summary>
    /// ステージの扉を開けることが可能かどうか決める。
    /// </summary>
    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
