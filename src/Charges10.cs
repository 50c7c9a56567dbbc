/*
 * Runs the umbrella and clock stage by reacting to two events. GetHandle, sent by
 * Charges10Unbrella once the handle can be taken, hides the background handle sprite. openKey,
 * sent by Charges10ClockTenkey.UseKey, plays the match line, switches off the ten-key zoom point's
 * collider and lifts the door restriction.
 */
using UnityEngine;
using EscapeGameData;

public class Charges10 : GameManager
{
    /// <summary>
    /// このステージで完了する条件のフラグ
    /// </summary>
    [System.Flags]
    private enum StageFlag
    {
        none = 0,

    }

    private StageFlag flag;

    SerifCharges10 SerifCharges10 { get; set; }

    [SerializeField]
    ZoomPoint bgTenkey;
    [SerializeField]
    SpriteRenderer bgUmbrellaHandle;

    protected override void Start()
    {
        Singleton<EscapeGame>.Instance.GameManager = this;

        this.SerifCharges10 = GetComponent<SerifCharges10>();

        base.Start();
    }

    // 押したオブジェクトに特殊なアクションをつける
    protected override void TouchAction(Transform _hit)
    {
        switch (_hit.name)
        {
            default:
                break;
        }
    }

    #region ReceiveEvent

    public override void ReceiveEventResult(string _tag, bool _result)
    {
        switch (_tag)
        {
            case "GetHandle":
                // Only a true result hides the background handle.
                if (_result) RemoveBgUmbrellarHandle();
                break;
            case "openKey":
                // Runs on this tag whatever _result is.
                CaseMatch();
                break;
        }
    }

    public void RemoveBgUmbrellarHandle()
    {
        bgUmbrellaHandle.SetActive(false);
    }

    void CaseMatch()
    {
        SerifCharges10.MatchSerif();

        DoorLockOff();
    }

    void CaseUnMatch()
    {
        UnMatchAnswer();
    }

    public void DoorLockOff()
    {
        // The ten-key zoom point's collider goes off with the door unlock, so the solved clock can
        // no longer be tapped.
        bgTenkey.ColliderOff();

        door.RestrictionOff();
    }
    #endregion
}
