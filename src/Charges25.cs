using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a stage with two slider keypads, told apart by tag, and both must be solved before the door
/// unlocks. Each correct report turns off that keypad's zoom point collider and advances a shared
/// counter. The counter's first step plays one speaker's reply and its second lifts the door
/// restriction. Wrong answers are ignored here.
/// </summary>
public class Charges25 : GameManager
{
    [System.Serializable, System.Flags]
    enum StageFlag
    {
        none = 0,
    }

    StageFlag flag;

    int matchCount;

    [SerializeField] List<ZoomPoint> bgTenkey = new List<ZoomPoint>();

    SerifCharges25 SerifCharges25 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

        SerifCharges25 = GetComponent<SerifCharges25>();

        base.Start();
    }

    public override void GetAnswerWithTenkey(string _tag, bool _result)
    {
        if (_tag == "SliderTenkey0")
        {
            CaseTenkey0(_result);
        }
        else if (_tag == "SliderTenkey1")
        {
            CaseTenkey1(_result);
        }
    }

    void CaseTenkey0(bool _result)
    {
        if (_result)
        {
            bgTenkey[0].ColliderOff();

            MatchCount();
        }
    }

    void CaseTenkey1(bool _result)
    {
        if (_result)
        {
            this.SerifCharges25.MatchSerif();

            MatchCount();
            
            bgTenkey[1].ColliderOff();
        }
    }

    /// <summary>
    /// This counts correct reports, not distinct keypads. If SliderTenkey1 is solved first,
    /// MatchSerif plays, then count 1 adds HaibaraMatchSerif; solving SliderTenkey0 next gives
    /// count 2 and unlocks the door.
    /// </summary>
    void MatchCount()
    {
        matchCount++;
        if (matchCount == 1)
        {
            this.SerifCharges25.HaibaraMatchSerif();
        }
        else if (matchCount == 2)
        {
            DoorLockOff();

            this.SerifCharges25.MatchSerif();
        }
    }

    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
