/*
 * Stage manager that links a light switch, a door knob and a keypad. Turning the light off makes
 * the knob tappable. Tapping the knob sets isGetKnob, and using the knob item on the door shows
 * the fitted knob and fades in the keypad, with a line of dialogue when the fade ends. A correct
 * keypad answer then runs another line and lifts the door's restriction. Progress lives in the
 * StageFlag bits and in lightSwitch, which the two zoom-point delegates read.
 */
using UnityEngine;
using EscapeGameData;
using System;

public class Mituhiko6 : GameManager
{

    [FlagsAttribute]
    enum StageFlag
    {
        none    = 0,
        isGetKnob   = 1 << 0, 
        isSetKnob   = 1 << 1
    }
    StageFlag flag;

    [SerializeField]
    private TweenAlpha roomShadow;

    // ドアのぶを元に戻すアニメーション用変数
    [SerializeField]
    private SpriteRenderer setKnob;
    [SerializeField]
    private ItemZoomPoint bgKnob;
    [SerializeField]
    private TweenAlpha bgTenkey;

    private bool lightSwitch = true;

    SerifMituhiko6 SerifMituhiko6
    {
        get;
        set;
    }

    protected override void Start()
    {
        // 通常起動処理
        Singleton<EscapeGame>.Instance.GameManager = this;

        SerifMituhiko6 = GetComponent<SerifMituhiko6>();

        base.Start();
    
        // Delegateをアサインする
        // アサイン場所はStart
        bgTenkey.GetComponent<ZoomPoint>().isTrueDelegate = UpTenkeyOfCondition;
        bgKnob.isTrueDelegate = GetKnobOfCondition;       
    }

    private bool UpTenkeyOfCondition()
    {
        // The keypad zoom is allowed only after the knob has been fitted to the door.
        return flag.HasFlag(StageFlag.isSetKnob);
    }

    private bool GetKnobOfCondition()
    {
        // The knob zoom is allowed only while the light is off.
        return !lightSwitch;
    }

    protected override void TouchAction(Transform _hit)
    {
        // Taps are matched by exact object name, and any other name does nothing.
        if (_hit.name == "a_st6_switch")
        {
            RoomLightSwitch();
        }
        else if (_hit.name == "BG_m_st6_knob")
        {
            CaseGetKnob();
        }
        else if (_hit.name == "Door")
        {
            SetKnob();
        }
    }

    public override void TouchAction2D(Transform _hit)
    {

    }

    public override void GetAnswerWithTenkey(bool _result)
    {
        // A wrong answer is ignored here.
        if (_result)
        {
            CaseMatch();
        }
    }

    private void CaseGetKnob()
    {
        flag |= StageFlag.isGetKnob;
    }

    // 照明のスイッチング処理
    private void RoomLightSwitch()
    {
        // lightSwitch starts true, so the first tap turns the light off.
        if (!lightSwitch)
        {
            RoomLightOn();
            lightSwitch = true;
        }
        else
        {
            RoomLightOff();
            lightSwitch = false;
        }
    }

    // 照明を消す処理
    private void RoomLightOff()
    {
        // 影をフェード
        roomShadow.PlayForward();

        // ドアのぶタップ判定をON
        BgKnobAvtiveOn();
    }

    // 照明を戻す処理
    private void RoomLightOn()
    {
        // 影をフェードアウト
        roomShadow.PlayReverse();

        // ドアのぶタップ判定をOFF
        BgKnobAvtiveOff();
    }

    /// <summary>
    /// Once isGetKnob is set, neither this nor BgKnobAvtiveOff touches bgKnob, so the light no
    /// longer shows or hides it.
    /// </summary>
    private void BgKnobAvtiveOn()
    {
        // まだドアノブを取っていなかったら実行する
        if (flag.HasFlag(StageFlag.isGetKnob) == false)
        {
            bgKnob.SetActive(true);
        }
    }

    private void BgKnobAvtiveOff()
    {
        // まだドアノブを取っていなかったら実行する
        if (flag.HasFlag(StageFlag.isGetKnob) == false)
        {        
            bgKnob.SetActive(false);
        }
    }

    private void SetKnob()
    {
        // Repeat taps after fitting do nothing, so the item is used and the keypad fades in only
        // once.
        if (flag.HasFlag(StageFlag.isSetKnob))
        {
            return;
        }

        if (ItemManager.UseItemCheck("m_st6_knob") == false)
        {
            return;
        }

        // Setting isSetKnob here is what lets UpTenkeyOfCondition allow the keypad zoom.
        flag |= StageFlag.isSetKnob;
        ItemManager.UseItemViewDisable("m_st6_knob");
        setKnob.Show();

        FadeInBgTenkeyOnDoor();
    }

    private void FadeInBgTenkeyOnDoor()
    {
        // テンキーが表示された時、セリフを出す
        bgTenkey.SetOnFinished(SerifMituhiko6.SetDoorKnobSerif);
        bgTenkey.PlayForward();
    }

    // 引数の値が正解だった場合
    private void CaseMatch()
    {
        SerifMituhiko6.MatchSerif();

        DoorLockOff();
    }

    // ドアのロックをとく
    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
