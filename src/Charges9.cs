/*
 * Runs a keypad stage. A correct answer disables the keypad, swaps its sprite and lifts the door
 * restriction, while a wrong one runs the base mismatch handling and shows a dialog line. Touches
 * trigger no stage-specific action.
 */
using System;
using UnityEngine;

public class Charges9 : GameManager {

    [Flags]
    enum StageFlag {
        none = 0,          
    }

    //********************************************************
    // NOTE プロパティ
    //********************************************************

    /// <summary>
    /// 文章管理クラス
    /// </summary>
    private SerifCharges9 SerifCharges9 { get; set; }

    // ステージ状態管理用フラグ
    private StageFlag flag = default(StageFlag);

    /// <summary>
    /// テンキー用ズームポイント
    /// </summary>
    [SerializeField]
    private ZoomPoint bgTenkey = default(ZoomPoint);  
    
    /// <summary>
    /// Sprite shown on the keypad once the right answer is entered.
    /// </summary>
    [SerializeField]
    private Sprite blackTenkeySprite;

    /// <summary>
    /// Registers this manager in the shared singleton before base start-up, then caches the dialog
    /// component.
    /// </summary>
    protected override void Start() {
        // シングルトン参照残存
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
        SerifCharges9 = GetComponent<SerifCharges9>();
        base.Start();
    }

    /// <summary>
    /// タッチポイント全般
    /// </summary>
    /// <param name="_hit">タッチされたトランスフォーム</param>
    protected override void TouchAction(Transform _hit) {
      
    }

    public override void GetAnswerWithTenkey(bool _result) {
        if(_result) {
            CaseMatch();
        }
        else {
            CaseUnMatch();
        }
    }

    void CaseMatch() {
        bgTenkey.ColliderOff();
        // The keypad object needs a SpriteRenderer, since GetComponent returns null without one
        // and setting the sprite would then throw.
        bgTenkey.GetComponent<SpriteRenderer>().sprite = blackTenkeySprite;
        SerifCharges9.MatchSerif();
        DoorLockOff();
    }
    void CaseUnMatch() {
        UnMatchAnswer();
        SerifCharges9.UnMatchSerif();
    }

    public void DoorLockOff() {
        door.RestrictionOff();
    }
}
