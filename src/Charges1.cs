/*
 * Runs the tooth stage. It registers itself as the singleton's GameManager, records the isSetTooth
 * event from the tooth sprites in a flags field, and turns each ten-key result into dialogue.
 * SerifCharges1 on the same object reads that flag before showing the kid picture line. A correct
 * entry plays the match line and lifts the door restriction; a wrong one plays the mismatch line
 * and runs the base mismatch handling.
 */
using UnityEngine;
using EscapeGameData;

public class Charges1 : GameManager
{

    /// <summary>
    /// このステージで完了する条件のフラグ
    /// </summary>
    [System.Flags]
    public enum StageFlag
    {
        none = 0,
        /// <summary>
        /// Set when a tooth sprite reports isSetTooth; SerifCharges1.KidPictureSerif returns early
        /// while this bit is clear.
        /// </summary>
        isSetTooth = 1 << 0,

    }

    public StageFlag flag;

    SerifCharges1 SerifCharges1 { get; set; }
    Charge1UpKid1 upKid;

    [SerializeField]
    SpriteRenderer bgKid;
    [SerializeField]
    Sprite toothSprite;

    protected override void Start()
    {
        // Registered here so the tooth sprites' ReceiveEventResult calls and the ten-key results
        // reach this stage.
        Singleton<EscapeGame>.Instance.GameManager = this;

        this.SerifCharges1 = GetComponent<SerifCharges1>();

        base.Start();

        upKid = Singleton<EscapeGame>.Instance.UpScreen.UpParent.GetComponentInChildren<Charge1UpKid1>();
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

    #region ReceiveEvent

    public override void ReceiveEventResult(string _tag, bool _result)
    {
        switch (_tag)
        {
            case "isSetTooth":
                // A false result leaves the flag unchanged.
                if (_result) ReceiveSetToothAction();
                break;
        }
    }

    void ReceiveSetToothAction()
    {
        // OR keeps any other bits, and a repeated event changes nothing.
        flag |= StageFlag.isSetTooth;
    }

    #endregion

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
        SerifCharges1.MatchSerif();

        DoorLockOff();
    }

    void CaseUnMatch()
    {
        SerifCharges1.UnMatchSerif();

        // Runs after the mismatch line has been queued.
        UnMatchAnswer();
    }

    // このステージ特有のロック解除処理
    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
    #endregion
}
