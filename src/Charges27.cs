using UnityEngine;

/// <summary>
/// Runs a stage in which an accelerometer reading slides a key out of the wall view, once only.
/// Start registers the manager, finds the key controller under UpScreen.UpParent and turns on
/// accelerometer input. Each reading is ignored unless a zoom view is open with no text window,
/// item view or menu. The public flag records the slide, and SerifCharges27 reads it.
/// </summary>
public class Charges27 : GameManager
{
    [System.Serializable, System.Flags]
    public enum StageFlag
    {
        none = 0,
        isSlide = 1 << 0
    }

    public StageFlag flag { get; private set; }

    Charges27UpKey inHoleKey;

    SerifCharges27 SerifCharges27 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

        SerifCharges27 = GetComponent<SerifCharges27>();

        base.Start();

        inHoleKey = UpScreen.UpParent.GetComponentInChildren<Charges27UpKey>();

        PlayerAction.AccelOn();
    }

    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "Door")
        {
            DoorLockOff();
        }
    }

    protected override void UseAccelInfo(Vector3 _accel)
    {
        bool flg = EscapeGameData.EscapeGame.IsUpNow == false
            || EscapeGameData.EscapeGame.IsShowTextWindow
            || EscapeGameData.EscapeGame.IsItemUpNow
            || EscapeGameData.EscapeGame.IsMenuNow;
        if (flg)
        {
            return;
        }

        if (_accel.z >= 0.8)
        {
            PlayTween();
        }
    }

    void PlayTween()
    {
        if (flag.HasFlag(StageFlag.isSlide))
        {
            return;
        }

        if (UpScreen.NowUpObjectName != "Upst57_wall")
        {
            return;
        }

        // The flag is set before the tween starts and the accelerometer is switched off after it,
        // so later readings cannot replay the slide.
        flag |= StageFlag.isSlide;

        inHoleKey.PlayTweem();

        PlayerAction.AccelOFF();
    }

    public void DoorLockOff()
    {
        if (!ItemManager.UseItemCheck("ItemKey", false))
        {
            return;
        }

        ItemManager.UseItemViewDisable("ItemKey");
        door.RestrictionOff();
    }
}
