using UnityEngine;

/// <summary>
/// Runs a single-keypad stage in which the keypad reports a boolean result. A correct code plays
/// the reply line, turns off the keypad zoom point's collider and lifts the door restriction. A
/// wrong code plays the wrong-answer line and hands off to UnMatchAnswer.
/// </summary>
public class Charges24 : GameManager
{
    [System.Serializable, System.Flags]
    enum StageFlag
    {
        none = 0
    }

    StageFlag flag;

    [SerializeField] ZoomPoint bgTenkey;

    SerifCharges24 SerifCharges24 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

        SerifCharges24 = GetComponent<SerifCharges24>();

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
        this.SerifCharges24.MatchSerif();

        bgTenkey.ColliderOff();

        DoorLockOff();
    }

    void CaseUnMatch()
    {
        this.SerifCharges24.UnMatchSerif();

        UnMatchAnswer();
    }

    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
