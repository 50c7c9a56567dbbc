/*
 * Runs a stage driven by the ten-key result. It registers itself as the singleton's GameManager. A
 * correct entry plays the match line and lifts the door restriction. A wrong one runs the base
 * mismatch handling and then queues the mismatch line.
 */
using UnityEngine;
using EscapeGameData;

public class Charges13 : GameManager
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

    SerifCharges13 SerifCharges13 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGame>.Instance.GameManager = this;

        this.SerifCharges13 = GetComponent<SerifCharges13>();

        base.Start();
    }

    // 押したオブジェクトに特殊なアクションをつける
    protected override void TouchAction(Transform _hit)
    {
        // No object name gets special handling, so every tap falls to default.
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
        SerifCharges13.MatchSerif();

        DoorLockOff();
    }

    void CaseUnMatch()
    {
        // Base mismatch handling runs before the mismatch line is queued.
        UnMatchAnswer();

        SerifCharges13.UnMatchSerif();
    }

    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
    #endregion
}
