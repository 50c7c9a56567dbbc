/*
 * Red-button stage that is polled every update through PlayerAction.updateDelegate. While the
 * mouse button is down, a ray is cast from the main camera, and a hit on a_st3_btn_red counts as a
 * push; otherwise the frame counts as a release. A push returns early while the door is
 * restricted; otherwise it lifts the restriction, and the first release after that push restores
 * it. Pushing with the weight item selected shows the weight, lifts the restriction and
 * unsubscribes the polling, so the restriction is not restored afterwards.
 */
using UnityEngine;
using System;

public class Garvilia4 : GameManager {

    [SerializeField]
    private SpriteRenderer weightUnit;

    #region フラグ関連
    public StageFlag flag;

    [Flags]
    public enum StageFlag {
        none = 0,
    }
    #endregion


    /// <summary> 勝手に開いた時の対処用フラグ </summary>
    private bool stopperFlag = true;



    private SerifGarvilia4 SerifGarvilia4 { get; set; }

    protected override void Start() {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

        SerifGarvilia4 = GetComponent<SerifGarvilia4>();
        base.Start();

        PlayerAction.updateDelegate += BtnUpdate;
    }

    protected override void TouchAction( Transform _hit ) {

    }

    private void BtnUpdate() {
        if( Input.GetMouseButton( 0 ) ) {
            Get3DTounchInfo();
        } else {
            OnRelease();
        }
    }

    private void Get3DTounchInfo() {
        Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
        RaycastHit hit;

        // Unlimited distance, so any collider on the ray counts, but only the first hit's name is
        // checked.
        bool hitCast = Physics.Raycast( ray, out hit, float.PositiveInfinity );

        if( hitCast ) {
            Transform hitSprite = hit.transform;
            if( hitSprite.name == "a_st3_btn_red" ) {
                OnPush();
            }
        }
    }


    private void OnPush() {
        if( door.IsRestriction ) return;
        stopperFlag = false;

        if( ItemManager.UseItemCheck( "k_st4_omori" ) ) {
            SetWeightOnBtn();

        } else {
            DoorLockOff();
        }
    }

    /// <summary> 重しをアタッチする </summary>
    private void SetWeightOnBtn() {
        ItemManager.UseItemViewDisable( "k_st4_omori" );
        weightUnit.Show();
        DoorLockOff();
        // Unsubscribing stops BtnUpdate, so OnRelease can no longer lock the door again.
        PlayerAction.updateDelegate -= BtnUpdate;
    }

    /// <summary> ボタンを押していない時は勝手に開かないように </summary>
    private void OnRelease() {
        if( stopperFlag ) return;
        stopperFlag = true;
        door.RestrictionOn();
    }


    /// <summary> ドアを操作可能にさせる </summary>
    private void DoorLockOff() {
        door.RestrictionOff();
    }
}
