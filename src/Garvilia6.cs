/*
 * Stage manager that registers itself as the game's current manager, toggles the room light when
 * "a_st6_switch" is tapped, and unlocks the door on a correct ten-key answer. The light state
 * lives in isLightOn, which starts on. Each switch tap plays the switch sound and runs both tweens
 * forward to darken the room, or in reverse to light it. A wrong ten-key answer plays the mismatch
 * dialogue and hands off to UnMatchAnswer.
 */
using UnityEngine;
using EscapeGameData;

public class Garvilia6 : GameManager {

    [System.Flags]
    enum StageFlag {
        none = 0,
    }
    StageFlag flag;

    SerifGarvilia6 SerifGarvilia6 { get; set; }


    [SerializeField]
    TweenAlpha roomShadow;
    [SerializeField]
    TweenAlpha hintOnWall;
   
   
   
    bool isLightOn = true;
       
    
   
    protected override void Awake() {
        
        base.Awake();

    }

    // Use this for initialization
    protected override void Start() {
      
        // Assigned before base.Start, so the shared manager already points at this stage while the
        // base setup runs.
        EscapeGame.Instance.GameManager = this;
        SerifGarvilia6 = GetComponent<SerifGarvilia6>();
        base.Start();
        
    }


    //何をタップしたか
    protected override void TouchAction(Transform _hit) {
        //タップした当たり判定の名前
        string name = _hit.name;

        if (name == "a_st6_switch") {
            LightSwitch();
        }

    }

    //部屋のライトを変化させる
    void LightSwitch() {
        AudioController.Play("switch");
        if (isLightOn) {
            ShadowIn();
            isLightOn = false;
        } else {
            ShadowOut();
            isLightOn = true;
        }
    }
    //部屋を暗くする
    void ShadowIn() {
        roomShadow.PlayForward();
        hintOnWall.PlayForward();
    }
    //部屋のライトをつける
    void ShadowOut() {
        roomShadow.PlayReverse();
        hintOnWall.PlayReverse();
    }


    //テンキーの正解のアクション
    public override void GetAnswerWithTenkey(bool _result) {
        if (_result) {
            CaseMatch();
        } else {
            CaseUnMatch();
        }
    }

    void CaseMatch() {
        SerifGarvilia6.MatchSerif();
        DoorLockOff();
    }

    void CaseUnMatch() {
        SerifGarvilia6.UnMatchSerif();
        UnMatchAnswer();
    }

    //ドアロック解除
    void DoorLockOff() {
        door.RestrictionOff();
    }

}
