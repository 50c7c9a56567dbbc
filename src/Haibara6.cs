/*
 * Room with a light switch, a PC and a wall to paint. The switch toggles between lit and dark by
 * playing the shadow tween forward or in reverse, fading the brush marks in when dark and out when
 * lit. The painted mark follows the same fades only after isPaint is set by using the ink item on
 * the wall. Tapping the PC alternates between the open sprite with the panel and number shown, and
 * the closed sprite with both hidden. A correct keypad answer plays dialogue and unlocks the door;
 * a wrong one plays dialogue and calls the inherited failure handler.
 */
using UnityEngine;
using System;

public class Haibara6 : GameManager {
    private StageFlag flag;
    
    [System.Flags]
    enum StageFlag {
        none = 0,
        isPaint = 1 << 0,
    }

    /// <summary>
    /// ステージ全体を薄暗くするスプライトのTween。
    /// </summary>
    [SerializeField]
    private TweenAlpha roomShadow;

    /// <summary>
    /// テーブルの上のパソコンのスプライト
    /// </summary>
    [SerializeField]
    private tk2dSprite pcOnTable;
    /// <summary>
    /// 壁にある筆で描いた跡のスプライトのTween。
    /// </summary>
    [SerializeField]
    private TweenAlpha brushMarkOnWall;

    /// <summary>
    /// 壁に描いたペンキのスプライトのTween
    /// </summary>
    [SerializeField]
    private TweenAlpha onWallPaint;

    /// <summary>
    /// パソコンの画面に映る数字のスプライトのTween
    /// </summary>
    [SerializeField]
    private TweenAlpha onPCNumber;

    /// <summary>
    /// パソコンの画面
    /// </summary>
    [SerializeField]
    private SpriteRenderer pc_panel;
    
    private bool isOpenPC = false;
    /// <summary>
    /// True means lit. The room starts lit, so the first switch tap darkens it.
    /// </summary>
    private bool lightSwitch = true;
    private SerifHaibara6 SerifHaibara6 { get; set; }
    protected override void Start() {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
        
        SerifHaibara6 = GetComponent<SerifHaibara6>();
        base.Start();
    }

    protected override void TouchAction(Transform _hit) {
        
        // ルームの明かりをON/OFF
        if (_hit.name == "a_st6_switch") RoomLightSwitch();

        else if (_hit.name == "PcOnTabel") OpenClosePc();

        else if (_hit.name == "h_st6_wall_1") Painting();
    }
    
    private void RoomLightSwitch() {
        // Going dark plays the shadow forward and fades the marks in; going lit reverses both. The
        // flag is updated before the paint fade so that the two stay in sync.
        if (!lightSwitch) {
            RoomLightOn();
            lightSwitch = true;
            FadeOutWallBrush();
            FadeOutPainting();
        } else {
            RoomLightOff();
            lightSwitch = false;
            FadeInWallBrush();
            FadeInPainting();
        }
    }

    /// <summary>
    /// ルームのスプライトをフェードアウト
    /// </summary>
    private void RoomLightOff() {
        roomShadow.PlayForward();
    }

    /// <summary>
    /// ルームのスプライトをフェードイン
    /// </summary>
    private void RoomLightOn() {
        roomShadow.PlayReverse();
    }

    /// <summary>
    /// 壁に描いた筆で描いた跡のスプライトをフェードイン
    /// </summary>
    private void FadeInWallBrush() {
        brushMarkOnWall.PlayForward();
    }

    /// <summary>
    /// 壁に描いた筆で描いた跡のスプライトをフェードアウト
    /// </summary>
    private void FadeOutWallBrush() {
        brushMarkOnWall.PlayReverse();
    }

    private void FadeInPainting() {
        // Before the ink is used the painted mark never fades, so toggling the light only affects
        // the brush marks.
        if (!flag.HasFlag(StageFlag.isPaint)) return;
        onWallPaint.PlayForward();
    }

    private void FadeOutPainting() {
        if (!flag.HasFlag(StageFlag.isPaint)) return;
        onWallPaint.PlayReverse();
    }

    /// <summary>
    /// パソコンの画面に数字をフェードイン
    /// </summary>
    private void FadeInOnPCNumber() {
        onPCNumber.PlayForward();
    }

    /// <summary>
    /// パソコンの画面の数字をフェードアウト
    /// </summary>
    private void FadeOutPCNumber() {
        onPCNumber.PlayReverse();
    }
    
    private void OpenClosePc() {
        // isOpenPC mirrors which sprite is shown, so each tap flips the sprite, the panel and the
        // number fade together.
        if (isOpenPC) {
            FadeOutPCNumber();
            pcOnTable.SetSprite("h_st6_pc_close");
            pc_panel.Hide();
            isOpenPC = false;
        } else {
            FadeInOnPCNumber();
            pcOnTable.SetSprite("h_st6_pc_open");
            pc_panel.Show();
            isOpenPC = true;
        }
    }

    private void Painting() {
        
        // インクを使用していなければ帰る
        if (!ItemManager.UseItemCheck("h_st6_ink"))return;
            
        // アイテムを非表示に
        ItemManager.UseItemViewDisable("h_st6_ink");

        FaidInPaint();
        
    }

    private void FaidInPaint() {
        flag |= StageFlag.isPaint;
        // If the ink is used while the room is already dark, the paint fades in at once. While the
        // room is lit, it waits for the next switch to dark.
        if (!lightSwitch) FadeInPainting();
    }
    
    public override void GetAnswerWithTenkey(bool _result) {
        if (_result) {
            CaseMatch();
        } else {
            CaseUnMatch();
        }
    }

    private void CaseMatch() {
        SerifHaibara6.MatchSerif();
        DoorLockOff();
    }

    private void CaseUnMatch() {
        SerifHaibara6.UnMatchSerif();
        UnMatchAnswer();
    }

    public void DoorLockOff() {
        door.RestrictionOff();
    }
}
