using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a stage where swiping turns the room and only a side view reveals the real exit. Left and
/// right swipes step a direction index around four values. The rotation sprite fades in, the fake
/// doors are shown or hidden, and the sprite fades back out. Touching the fake back door fades to
/// black. WhiteIn then turns the filter off, closes the door, restores the front view with fake
/// doors shown, and fades back in.
/// </summary>
public class Charges29 : GameManager
{
    [System.Serializable, System.Flags]
    enum StageFlag
    {
        none = 0
    }

    StageFlag flag;

    enum Direction
    {
        前_開示時と同じ,
        左,
        後,
        右
    }

    /// <summary>
    /// directionNo stays within 0 to 3 and is cast to Direction, so the enum's declaration order
    /// fixes which index means which side.
    /// </summary>
    Direction nowDirection;
    int directionNo;

    [SerializeField] List<SpriteRenderer> fakeDoors = new List<SpriteRenderer>();
    [SerializeField] TweenAlpha rotatingSprite;//部屋回転時に表示するスプライト

    [SerializeField] SwipeDetector swipeDetector;

    bool nowRotation;//回転中か
    [SerializeField] TweenAlpha fade;

    SerifCharges29 SerifCharges29 { get; set; }

    bool IsNotSwipeState()
    {
        bool b = EscapeGameData.EscapeGame.IsConversation
            || EscapeGameData.EscapeGame.IsShowTextWindow
            || EscapeGameData.EscapeGame.IsMenuNow
            || EscapeGameData.EscapeGame.IsItemUpNow
            || EscapeGameData.EscapeGame.IsUpNow;
        return b;
    }

    void CaseLeftSwipe()
    {
        if (IsNotSwipeState())
        {
            return;
        }

        if (door.IsOpenDoor)
        {
            return;
        }

        // Swipes are dropped during dialogue, menus, zoom or item views, and while the door is
        // open. They are also dropped until OnEndRotate clears nowRotation.
        if (nowRotation)
        {
            return;
        }

        // A left swipe steps forward with wraparound: from 3 it goes to 4 and resets to 0.
        directionNo++;

        if (directionNo >= 4)
        {
            directionNo = 0;
        }

        nowDirection = (Direction)directionNo;

        RoomRotateEffect();
    }

    void CaseRightSwipe()
    {
        if (IsNotSwipeState())
        {
            return;
        }

        if (door.IsOpenDoor)
        {
            return;
        }

        if (nowRotation)
        {
            return;
        }

        // A right swipe steps back: from 0 it goes to -1 and wraps to 3.
        directionNo--;
        if (directionNo < 0)
        {
            directionNo = 3;
        }

        nowDirection = (Direction)directionNo;
        RoomRotateEffect();
    }

    void RoomRotateEffect()
    {
        FadeInRotateSprite();
    }

    void FadeInRotateSprite()
    {
        nowRotation = true;

        UiManager.AllFilterOn();
        // SetOnFinished replaces the tween's callback, so the same tween can call
        // JudgeNowDirection here and OnEndRotate on the reverse pass.
        rotatingSprite.SetOnFinished(JudgeNowDirection);
        rotatingSprite.PlayForward();
    }

    void FadeOutRotateSprite()
    {
        rotatingSprite.SetOnFinished(OnEndRotate);
        rotatingSprite.PlayReverse();
    }

    void OnEndRotate()
    {
        UiManager.AllFilterOff();
        nowRotation = false;
    }

    void JudgeNowDirection()
    {
        // Left and right (indices 1 and 3) hide the fake doors; front and back (0 and 2) show
        // them.
        bool b = nowDirection == Direction.右 || nowDirection == Direction.左;

        if (b)
        {
            ShowTrueExit();
        }
        else
        {
            ShowFakeExit();
        }

        FadeOutRotateSprite();
    }

    void ShowTrueExit()
    {
        fakeDoors.ForEach(t => t.SetActive(false));
    }

    void ShowFakeExit()
    {
        fakeDoors.ForEach(t => t.SetActive(true));
    }

    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "DoorsBack Fake")
        {
            BlackOut();
        }
    }

    void BlackOut()
    {
        UiManager.AllFilterOn();
        fade.PlayForward();
    }

    public void WhiteIn()
    {
        UiManager.AllFilterOff();

        ResetParametor();

        fade.PlayReverse();
    }

    void ResetParametor()
    {
        door.FlushClose();

        directionNo = 0;
        nowDirection = (Direction)directionNo;
        ShowFakeExit();
    }

    public void DoorLockOff()
    {
        door.RestrictionOff();
    }

    protected override void Start()
    {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

        SerifCharges29 = GetComponent<SerifCharges29>();

        base.Start();

        SetEventOnSwipe();
    }

    void SetEventOnSwipe()
    {
        swipeDetector.onLeftSwipe += CaseLeftSwipe;
        swipeDetector.onRightSwipe += CaseRightSwipe;
    }
}
