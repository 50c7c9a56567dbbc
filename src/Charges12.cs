/*
 * Runs the light and ribbon stage. It registers itself as the singleton's GameManager, and
 * Charges12Tenkey reports its result here. A correct entry plays the match line and lifts the door
 * restriction. A wrong one runs the base mismatch handling first and then queues the mismatch
 * line.
 */
using UnityEngine;
using EscapeGameData;

public class Charges12 : GameManager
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

    SerifCharges12 SerifCharges12 { get; set; }

    Charges12Light balckLight;

    protected override void Start()
    {
        Singleton<EscapeGame>.Instance.GameManager = this;

        this.SerifCharges12 = GetComponent<SerifCharges12>();

        base.Start();

        // Searched under ItemUpParent, the same place Charges12Memo looks for the light.
        balckLight = this.UpScreen.ItemUpParent.GetComponentInChildren<Charges12Light>();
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

    #region ゲームの結果による反応

    /// <summary>
    /// テンキーの入力が答えと合っていた時の処理
    /// </summary>
    /// <param name="_result">Result.</param>
    public override void GetAnswerWithTenkey(bool _result)
    {
        if (_result) CaseMatch();
        else CaseUnMatch();
    }

    void CaseMatch()
    {
        SerifCharges12.MatchSerif();

        DoorLockOff();
    }

    void CaseUnMatch()
    {
        // Base mismatch handling runs before the mismatch line, the reverse of the order in
        // Charges1.
        UnMatchAnswer();

        SerifCharges12.UnMatchSerif();
    }

    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
    #endregion
}
