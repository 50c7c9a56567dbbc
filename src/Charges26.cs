using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a stage where a panel keypad opens a box and a key item opens the door. A correct
/// PanelTenkey result plays the reply, turns off the first zoom point's collider and activates the
/// box interior. A wrong one plays the mismatch line and calls UnMatchAnswer. Tapping Door tries to
/// unlock it.
/// </summary>
public class Charges26 : GameManager
{
    [System.Serializable, System.Flags]
    enum StageFlag
    {
        none = 0
    }

    StageFlag flag;

    [SerializeField] GameObject boxInside;
    [SerializeField] List<ZoomPoint> bgTenkey = new List<ZoomPoint>();

    SerifCharges26 SerifCharges26 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

        SerifCharges26 = GetComponent<SerifCharges26>();

        base.Start();
    }

    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "Door")
        {
            DoorLockOff();
        }
    }

    public override void GetAnswerWithTenkey(string _tag, bool _result)
    {
        if (_tag == "PanelTenkey")
        {
            PanelTenkeyResult(_result);
        }
    }

    void PanelTenkeyResult(bool _result)
    {
        if (_result)
        {
            CaseMatch();
        }
        else
        {
            CaseUnMantch();
        }
    }

    void CaseMatch()
    {
        this.SerifCharges26.MatchSerif();

        bgTenkey[0].ColliderOff();

        ShowBoxInside();
    }

    void CaseUnMantch()
    {
        this.SerifCharges26.UnMatchSerif();

        UnMatchAnswer();
    }

    void ShowBoxInside()
    {
        boxInside.SetActive(true);
    }

    /// <summary>
    /// Returns unchanged unless ItemManager.UseItemCheck accepts ItemKey, so tapping Door without
    /// the key does nothing. Otherwise the key's item view is disabled and the door restriction
    /// lifted.
    /// </summary>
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
