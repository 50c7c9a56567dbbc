/*
 * Aquarium stage driven by string tags that up-screen components send to ReceiveEventResult.
 * PushUpBlueBtn swaps the button sprite, sets isPushButton and plays the aquarium-opening
 * animation, hiding the up screens and blocking input until 6 seconds after the push. RemoveCover
 * with the key item selected hides both cover sprites, plays the water-level animation, disables
 * the zoom colliders and unlocks the door 3.5 seconds later. Without the key, dialogue plays
 * instead. Zooming on the floor hole and on the blue button is conditioned on IsChooseGoggle.
 */
using UnityEngine;
using System;

public class Garvilia5 : GameManager {

    #region フラグ
    [Flags]
    public enum StageFlag {
        none = 0,
        isPushButton = 1 << 0,
        isOpenCover = 1 << 1
    }
    private StageFlag flag;

    public StageFlag Flag { get { return flag; } }

    #endregion


    [SerializeField]
    ZoomPoint floorHole;

    [SerializeField]
    SpriteRenderer bgBlueButton;

    /// <summary> ボタンを押した時のスプライト </summary>
    [SerializeField]
    Sprite pushButtonSprite;

    /// <summary> 外れている蓋 </summary>
    [SerializeField]
    SpriteRenderer bgHoleCover;

    /// <summary> アップで映っている鍵 </summary>
    [SerializeField]
    SpriteRenderer key;

    /// <summary> フロア側で鍵側を向いているスプライト </summary>
    [SerializeField]
    Sprite flotKey;

    [SerializeField]
    Animator anime;

    /// <summary> アップ画面の床の穴の蓋 </summary>
    Garvilia5UpHoleCover upHoleCover;


    private SerifGarvilia5 SerifGarvilia5 { get; set; }
    protected override void Awake() {
        base.Awake();
        
    }

    protected override void Start() {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
        SerifGarvilia5 = GetComponent<SerifGarvilia5>();
        base.Start();
        // Both zoom points get IsChooseGoggle as their condition delegate, and it plays the cover
        // line when the goggles are not the item in use.
        floorHole.isTrueDelegate = IsChooseGoggle;
        bgBlueButton.GetComponent<ZoomPoint>().isTrueDelegate = IsChooseGoggle;

       // The true argument includes inactive children, so the cover is found even while the up
       // screen is hidden.
       upHoleCover = UpScreen.UpParent.GetComponentInChildren<Garvilia5UpHoleCover>( true );
       
    }

    /// <summary>
    /// Public hook that switches the up-screen key to the floor-facing sprite.
    /// </summary>
    public void ChangekeySprite() {
        key.sprite = flotKey;
    }

    protected override void TouchAction( Transform _hit ) {
      
    }

    public override void ReceiveEventResult( string _tag, bool _result ) {
        if( _tag == "PushUpBlueBtn" ) {
            PushButtonAction();

        } else if( _tag == "RemoveCover" ) {
            RemoveCoverAction();
        }
    }

    public void GetPushButtonAction() {
    
    }

    #region 青いボタン
    /// <summary> 青いボタンをタップしたときのアクション </summary>
    private void PushButtonAction() {
        
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        // The flag makes the button act only once, even if the event arrives again.
        if( flag.HasFlag( StageFlag.isPushButton ) ) return;
        bgBlueButton.sprite = pushButtonSprite;
        flag |= StageFlag.isPushButton;

        OpenAquarium();
    }


    /// <summary> 青いボタンを押したとき水槽を開くアニメを再生する </summary>
    private void OpenAquarium() {
        anime.SetBool( "OpenAquarium", true );
        // The up screens hide after 0.5 seconds and the input filter turns on then. DisableDefece
        // turns it off at 6 seconds, so input is blocked from 0.5 to 6 seconds after the push.
        Invoke( "HideUpScreen", 0.5f );
        Invoke( "DisableDefece", 6f );
    }

    private void HideUpScreen() {
        UpScreen.HideAllUpScreen();
        UiManager.AllFilterOn();
    }

    private void DisableDefece() {
        UiManager.AllFilterOff();
    }
    #endregion


    #region 床の穴
    /// <summary> 床の穴の蓋を開けるアクション </summary>
    private void RemoveCoverAction() {
        if( ItemManager.UseItemCheck( "ItemKey" ) ) {
            RemoveCover();
        } else {
            CantRemoveCover();
        }
    }

    private void RemoveCover() {
        // Checked after the key test, so a repeat tap with the key selected neither uses the key
        // again nor replays the animation.
        if( flag.HasFlag( StageFlag.isOpenCover ) ) return;

        ItemManager.UseItemViewDisable( "ItemKey" );

        upHoleCover.Cover.Hide();
        bgHoleCover.Hide();
        floorHole.ColliderOff();
        anime.PlayAnime( "部屋水減少" );
        flag |= StageFlag.isOpenCover;
        ZoomColliderOff();

        Invoke( "HideUpScreen", 0.5f );
        // The up screens hide and the filter turns on after 0.5 seconds. At 3.5 seconds
        // DoorRestrictionOff removes the filter and unlocks the door.
        Invoke( "DoorRestrictionOff", 3.5f );
    }


    private void ZoomColliderOff() {
        bgHoleCover.ColliderOff();
        bgBlueButton.ColliderOff();
    }



    private void DoorRestrictionOff() {
        DisableDefece();
        DoorLockOff();
    }

    private void CantRemoveCover() {
        SerifGarvilia5.TapHoleKeySerif();
    }


    /// <summary>
    /// Returns true only when the goggles are the item in use, and plays the cover line otherwise.
    /// </summary>
    private bool IsChooseGoggle() {
        bool isSelect = ItemManager.UseItemCheck( "k_st5_Goggle" );
        if( !isSelect )
            SerifGarvilia5.TapHoleCoverSerif();

        return isSelect;
    }
    #endregion

    private void DoorLockOff() {
        door.RestrictionOff();
    }
}
