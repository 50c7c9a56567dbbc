/*
 * Runs a stage whose only puzzle result is the ten-key. It registers itself as the singleton's
 * GameManager, and a correct entry plays the match line through SerifCharges11 and then lifts the
 * door restriction.
 */
using UnityEngine;
using EscapeGameData;

public class Charges11 : GameManager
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

    SerifCharges11 SerifCharges11 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGame>.Instance.GameManager = this;

        this.SerifCharges11 = GetComponent<SerifCharges11>();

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
        // A wrong entry does nothing here: no mismatch line and no base mismatch handling.
        if (_result) CaseMatch();
    }

    void CaseMatch()
    {
        SerifCharges11.MatchSerif();

        DoorLockOff();
    }

    void CaseUnMatch()
    {
        UnMatchAnswer();
    }

    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
    #endregion
}
