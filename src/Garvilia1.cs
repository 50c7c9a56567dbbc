/*
 * Stage manager that registers itself as the game's current manager and then reacts to touches and
 * keypad results. Tapping the fire while the fire extinguisher is the selected item uses up that
 * item and fades the fire out. When the fade finishes, the door restriction is lifted. Without the
 * extinguisher, a line of dialogue plays instead. A correct keypad answer lifts both restrictions
 * on the extinguisher zoom point and plays the match line. A wrong answer calls the inherited
 * failure handler and plays the mismatch line.
 */
using UnityEngine;
using System;



public class Garvilia1 : GameManager {

    /// <summary> 消火器にアイテムがささってるかのフラグ </summary>
    [SerializeField]
    ItemZoomPoint fireExtingsuisher;
    
    /// <summary> 炎 </summary>
    [SerializeField]
    tk2dSprite fire;

    #region プロパティ
    #region フラグ
    public StageFlag Flag { get; private set; }

    [Flags]
    public enum StageFlag {
        none = 0,
        isGetKey = 1 << 0,
    }
    #endregion
    #endregion

    #region ベースクラスのオーバーライド
    /// <summary>
    /// Overridden with an empty body and no call to base.OnEnable, so nothing runs when this
    /// component is enabled.
    /// </summary>
    protected override void OnEnable() {

    }

    protected override void Start() {
        // Registers this instance in the shared singleton so that other components reach it as the
        // game manager. The dialogue component is fetched from the same GameObject before
        // base.Start runs.
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
        SerifGarvilia1 = GetComponent<SerifGarvilia1>();
        base.Start();
    }
    #endregion

    protected override void TouchAction( Transform _hit ) {
        if( _hit.name == "BG_FireAnime" ) {
            FireOff();
        }


    }


    public override void TouchAction2D( Transform _hit ) {
   
    }

    private SerifGarvilia1 SerifGarvilia1 { get; set; }

    /// <summary> 10キーの結果を貰う </summary>
    public override void GetAnswerWithTenkey( bool _result ) {
        if( _result ) {
            CaseMatch();

        } else {
            CaseUnMatch();
        }
    }

    private void CaseMatch() {
        WithOutRestriction();
        SerifGarvilia1.MatchSerif();
    }

    private void CaseUnMatch() {
        UnMatchAnswer();
        SerifGarvilia1.UnMatchSerif();
    }

    /// <summary> キー系の制限を全て解除 </summary>
    private void WithOutRestriction() {
        fireExtingsuisher.ItemGetRestrictionOff();
        fireExtingsuisher.UpRestrictionOff();
    }

    /// <summary> 炎を消す </summary>
    private void FireOff() {
        // The fire only goes out when the item currently in use is the extinguisher, and that
        // item's inventory view is disabled before the fade begins.
        if( ItemManager.UseItemCheck( "FireExtinguisher" ) ) {
            ItemManager.UseItemViewDisable( "FireExtinguisher" );
            FadeOutFire();

        } else {
            SerifGarvilia1.FireSerif();
        }
    }

    /// <summary> 炎をフェードアウトする </summary>
    private void FadeOutFire() {
        // The input filter stays on for the whole fade, and the fire's collider is disabled first
        // so the fire cannot be tapped again mid-fade. The completion callback removes the filter
        // and unlocks the door.
        UiManager.AllFilterOn();
        fire.ColliderOff();
        commonCoroutine = MyEffect.AlphaFade_tk2d( fire, 0.8f, 0,
            () => {
                UiManager.AllFilterOff();
                door.RestrictionOff();
                
                return;
            }
         );
        StartCoroutine( commonCoroutine );
    }
}
