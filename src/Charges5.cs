/*
 * Runs a stage with a fold-out table and a keypad. A tap on the closed table object shows the open
 * table, and a tap on the open one hides it again. The keypad result either lifts the door
 * restriction or runs the miss handling, each with the matching line from SerifCharges5.
 */
using UnityEngine;

using EscapeGameData;

using System;

#pragma warning disable 0219, 0414

public class Charges5 : GameManager
{
    [Flags]
    public enum StageFlag { none = 0, isTapedMemo = 1 }
    public StageFlag flag = 0;
    [SerializeField]
    private GameObject openTable;

    private SerifCharges5 SerifCharges5 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGame>.Instance.GameManager = this;
        SerifCharges5 = GetComponent<SerifCharges5>();
        base.Start();
    }

    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "h_st6_table")
            OpenTable();
        else if (_hit.name == "st35_table_open")
            CloseTable();
    }
    private void OpenTable()
    {
        openTable.SetActive(true);
    }
    private void CloseTable()
    {
        openTable.SetActive(false);
    }
    public override void GetAnswerWithTenkey(bool _result)
    {
        if (_result)
            CaseMatch();
        else
            CaseUnMatch();
    }
    private void CaseMatch()
    {
		SerifCharges5.MatchSerif();
		DoorLockOff();
    }
    private void CaseUnMatch()
    {
		UnMatchAnswer();
		SerifCharges5.UnMatchSerif();
    }
    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
