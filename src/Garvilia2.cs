/*
 * Plate-ordering puzzle. Tapping the slot while the upper plate item is selected shows the first
 * plate and sets isSetPlate. After that, plates are swapped by tapping two of them in turn: the
 * first tap grays and remembers a plate, tapping it again cancels, and tapping a different plate
 * swaps the two plates' local positions. After every swap the Y positions are checked for strictly
 * descending order. On success, plate colliders are disabled and each plate's position tween plays
 * half a second later. DoorLockOff is public so that other code can unlock the door.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Garvilia2 : GameManager {

    [Flags]
    enum StageFlag {
        none = 0,
        isSetPlate = 1 << 0,
    }
    private StageFlag flag;

    [SerializeField]
    private Animator anime;

    /// <summary> プレートリスト </summary>
    [SerializeField]
    List<SpriteRenderer> plateList = new List<SpriteRenderer>();

    /// <summary> プレートを選択したかどうか </summary>
    private bool choosing = false;

    /// <summary> 初期化用の値 </summary>
    private int memoryNo = 9;

    /// <summary> 初期化用の値 </summary>
    private Vector3 memoryPos;


    private SerifGarvilia2 SerifGarvilia2 { get; set; }
    protected override void Start() {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
        SerifGarvilia2 = GetComponent<SerifGarvilia2>();
        base.Start();
    }

    protected override void TouchAction( Transform _hit ) {
        if( _hit.name == "SetPlate" ) {
            SetPlate( _hit );

        } else if( _hit.name.Contains( "k_st2_plate_" ) ) {
            PlatePuzzle( _hit );
        }
    }

    public override void TouchAction2D( Transform _hit ) { }


    public override void GetAnswerWithTenkey( bool _result ) { }


    /// <summary> プレートを四角の箇所にはめこむ </summary>
    private void SetPlate( Transform _hit ) {
        if( !ItemManager.UseItemCheck( "k_st2_plate_o_up" ) ) return;
        
        ItemManager.UseItemViewDisable( "k_st2_plate_o_up" );
        plateList[0].Enable();
        _hit.SetActive( false );
        flag |= StageFlag.isSetPlate;
    }

    /// <summary> プレートの位置調整パズル </summary>
    private void PlatePuzzle( Transform _hit ) {
        // Before the plate is placed, tapping k_st2_plate_o_ss is silently ignored and any other
        // plate plays the wooden-door line.
        if( !flag.HasFlag( StageFlag.isSetPlate ) ) {
            if( _hit.name == "k_st2_plate_o_ss" ) return;

            SerifGarvilia2.WoodDoorSerif();
            return;
        }

        // The inherited regex strips part of the name, the first remaining character is dropped,
        // and the rest is parsed as the plate index. int.Parse throws if what remains is not a
        // number.
        string objName = regex.Replace( _hit.name, string.Empty ).Substring( 1 );
        int no = int.Parse( objName );

        // choosing is true in both later branches, so the three cases are: nothing chosen yet, the
        // same plate tapped again, or a different plate tapped.
        if( !choosing ) {
            ChoosePlate( no );

        } else if( choosing && memoryNo == no ) {
            ResetChoose();

        } else if( choosing && memoryNo != no ) {
            ChangePosPlate( _hit, no );
        }
    }

    /// <summary> プレートを選択する </summary>
    private void ChoosePlate( int _no ) {

        // Guards against overwriting an existing selection.
        if( choosing ) return;

        plateList[_no].Gray();
        memoryNo = _no;
        choosing = true;
    }

    /// <summary> 選択をキャンセル </summary>
    private void ResetChoose() {
        plateList[memoryNo].White();
        memoryNo = 9;
        choosing = false;
    }

    /// <summary> プレートを入れ替える </summary>
    private void ChangePosPlate( Transform _hit, int _no ) {
        // Only the two plates' local positions are exchanged and the list order is unchanged, so
        // index i always refers to the same plate object.
        Vector3 pos_1 = plateList[_no].transform.localPosition;
        Vector3 pos_2 = plateList[memoryNo].transform.localPosition;

        plateList[_no].transform.localPosition = pos_2;
        plateList[memoryNo].transform.localPosition = pos_1;

        ResetChoose();
        AnswerChecker();
    }

    /// <summary> パズルの答え判定 </summary>
    private void AnswerChecker() {
        List<float> posY = new List<float>();
        for( int i = 0; i < plateList.Count; i++ ) {
            posY.Add( plateList[i].transform.localPosition.y );
        }

        // Uses non-short-circuit & so all three comparisons run. For example, Y values 3,2,1,0
        // pass, while any equal or rising pair fails. Indexes 0 to 3 are read, so the list needs
        // at least four plates. A wrong order does nothing.
        bool isTrue = ( posY[0] > posY[1] & posY[1] > posY[2] & posY[2] > posY[3] );

        if( isTrue ) MatchPuzzle();

    }

    /// <summary> 答えが合ったとき </summary>
    private void MatchPuzzle() {
        for( int i = 0; i < plateList.Count; i++ ) {
            plateList[i].InVailCollider();
        }

        // Called by name after 0.5 seconds, so the colliders are already off while the fall is
        // pending.
        Invoke( "FallPlateAnime", 0.5f );
    }

    /// <summary> 正解したとき </summary>
    private void FallPlateAnime() {
        SerifGarvilia2.MatchSerif();

        for( int i = 0; i < plateList.Count; i++ ) {
            plateList[i].GetComponent<TweenPosition>().PlayForward();
        }
    }

    /// <summary> ドアを開けられるようにする </summary>
    public void DoorLockOff() {
        door.RestrictionOff();
    }
}
