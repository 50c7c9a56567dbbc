using UnityEngine;

/// <summary>
/// Runs a keypad stage followed by a timed rain effect. A correct code plays the reply, turns off
/// the keypad collider and subscribes StartRain to UpScreen.onUpClose, so the effect starts once
/// the zoom view closes. A wrong code plays the mismatch line. The effect then chains: the filter,
/// rain and shadow start, and ClearUpDoor runs 1.5 seconds later. Its dirt tween ends the rain, and
/// the reversed shadow tween finally turns the UI filter off.
/// </summary>
public class Charges28 : GameManager
{
    [System.Serializable, System.Flags]
    enum StageFlag
    {
        none = 0,
        isSlide = 1 << 0
    }

    StageFlag flag;

    [SerializeField] ZoomPoint bgTenkey;
    [SerializeField] TweenAlpha doorDirt;
    [SerializeField] ParticleSystem rain;
    [SerializeField] TweenAlpha roomShadow;

    SerifCharges28 SerifCharges28 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

        SerifCharges28 = GetComponent<SerifCharges28>();

        base.Start();
    }

    public override void GetAnswerWithTenkey(bool _result)
    {
        if (_result)
        {
            CaseMatch();
        }
        else
        {
            CaseUnMatch();
        }
    }

    void CaseMatch()
    {
        SerifCharges28.MatchSerif();

        BGTenkeyInvail();
    }

    void CaseUnMatch()
    {
        SerifCharges28.UnMatchSerif();

        UnMatchAnswer();
    }

    void BGTenkeyInvail()
    {
        bgTenkey.ColliderOff();

        EntryEvent();
    }

    void EntryEvent()
    {
        UpScreen.onUpClose += StartRain;
    }

    void Unenlist()
    {
        UpScreen.onUpClose -= StartRain;
    }

    void StartRain()
    {
        UiManager.AllFilterOn();
        rain.EmissionOn();

        ShadowIn();
        // Unsubscribing inside the handler makes the effect run only on the first close after the
        // code is solved.
        Unenlist();
    }

    void ShadowIn()
    {
        roomShadow.PlayForward();
        Invoke("ClearUpDoor", 1.5f);
    }

    void EndRain()
    {
        rain.EmissionOff();
        ShadowOut();
    }

    void ShadowOut()
    {
        roomShadow.AddOnFinished(() => UiManager.AllFilterOff());
        roomShadow.PlayReverse();
    }

    public void ClearUpDoor()
    {
        doorDirt.AddOnFinished(() => EndRain());
        doorDirt.PlayForward();

    }

    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
