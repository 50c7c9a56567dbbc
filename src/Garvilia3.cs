/*
 * Floor-board pattern stage. On Awake, board tweens are collected from bordsParent's children
 * sorted by name. From Start, a hint loop lights lamps one at a time in the order held in orderNo,
 * pausing after each full pass and repeating indefinitely through Invoke. Each correct single
 * keypad entry raises the next board. A wrong overall answer lowers every board and clears the
 * counters, while a correct one plays dialogue and unlocks the door. Tapping the board shows the
 * hint line only after six earlier taps, and only until a correct entry arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;



public class Garvilia3 : GameManager {

    [Flags]
    enum StageFlag {
        none = 0,
        isSetPlate = 1 << 0,
        isMatchTenkey = 1 << 1,
    }
    private StageFlag flag;
    
    /// <summary> フロアの床板の親オブジェクト </summary>
    [SerializeField]
    Transform bordsParent;

    /// <summary> フロアの床板のリスト </summary>
    private List<TweenPosition> floorBords = new List<TweenPosition>();

    /// <summary> ヒントランプのリスト </summary>
    [SerializeField]
    private List<TweenPosition> hintLamps = new List<TweenPosition>();

    /// <summary> ヒントの順番 </summary>
    int[] orderNo = new int[] { 1, 0, 2, 0, 2, 1 };

    /// <summary> ヒントランプの点灯回数 </summary>
    private int fadeCount = 0;

    /// <summary> 床板の起動制限をかける為に触った回数 </summary>
    private int tapBoardCount = 0;

    /// <summary> 正解回数 </summary>
    private int trueCount = 0;

    /// <summary> 答えを保存するリスト </summary>
    private List<bool> memoryResult = new List<bool>();


    private SerifGarvilia3 SerifGarvilia3 { get; set; }



    protected override void Awake() {
        base.Awake();

        // Sorting by name makes floorBords[i] the board raised by the i-th correct entry. Children
        // without a TweenPosition are skipped.
        bordsParent.Cast<Transform>().OrderBy( t => t.name ).ToList().ForEach( child => {
            TweenPosition floor = child.GetComponent<TweenPosition>();
            if( !floor.IsNull() ) floorBords.Add( floor );
         } );
    }
    protected override void Start() {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
        SerifGarvilia3 = GetComponent<SerifGarvilia3>();
        base.Start();

        // Starts the hint lamp loop one second after Start.
        Invoke( "PlayPanelFade", 1f );

        AudioController.PauseAll(0f);
        AudioController.UnpauseAll(0f);
    }

    /// <summary> 床板を動かす </summary>
    private void TweenPlay( bool _isFoward ) {
        floorBords.ForEach( floor => {
            floor.Play( _isFoward );
        } );
    }

    /// <summary> ヒントランプの起動 </summary>
    private void PlayPanelFade() {

        // Each lamp step chains LampFadeIn, then FadeCount, then a 1.1 second Invoke. After the
        // sixth step fadeCount equals 6, it is reset, and the next pass starts 2 seconds later, so
        // the cycle never stops.
        if( fadeCount == orderNo.Length ) {
            fadeCount = 0;
            Invoke( "PlayPanelFade", 2f );
            return;
        }

        ResetPos();
        int no = orderNo[fadeCount];
        LampFadeIn( no );
    }

    private void LampFadeIn( int _no ) {
        hintLamps[_no].PlayForward();
        FadeCount();
    }

    private void ResetPos() {
        Vector3 origin = hintLamps[0].from;
        for( int i = 0; i < hintLamps.Count; i++ ) {
            // Every lamp is returned to its tween's starting state before the next one lights.
            hintLamps[i].ResetToBeginning();
        }
    }

    /// <summary> ヒントのランプの点灯回数をカウント </summary>
    public void FadeCount() {
        ResetPos();
        // Increments the step index, so the next PlayPanelFade reads the following entry of
        // orderNo.
        fadeCount++;
        Invoke( "PlayPanelFade", 1.1f );
    }

    protected override void TouchAction( Transform _hit ) {
        if( _hit.name == "k_st3_boad" ) ShowHintSerif();
    }

    /// <summary> ヒントのセリフを表示しセリフはループ再生で </summary>
    private void ShowHintSerif() {
        if( flag.HasFlag( StageFlag.isMatchTenkey ) ) return;

        // The first six taps are only counted; from the seventh tap on, the hint plays on every
        // tap. isMatchTenkey silences it until ResetState clears the flag.
        if( tapBoardCount >= 6 ) {
            SerifGarvilia3.HintSerif();

        } else {
            tapBoardCount++;

        }
    }

    public override void GetAnswerWithTenkey( bool _result ) {
        if( _result ) {
            PatternAnswerMatch();
        } else {
            ResetState();
        }
    }

    public override void GetOneAnswerResultForTenkey( bool _result ) {
        memoryResult.Add( _result );

        if( _result ) {
            // The board index is trueCount before CountTrueAnswer increments it, so the first
            // correct entry raises board 0 and the second raises board 1. A list index error is
            // thrown if more correct entries arrive than there are boards.
            MoveUpFloorBord();
            CountTrueAnswer();
        }
    }

    private void CountTrueAnswer() {
        trueCount++;
    }


    /// <summary> 床板を起動させる </summary>
    private void MoveUpFloorBord() {
        flag |= StageFlag.isMatchTenkey;
        // Delay is reset to 0 because MoveDownFloorBord leaves a staggered delay on each board.
        floorBords[trueCount].delay = 0;
        floorBords[trueCount].PlayForward();
    }

    /// <summary> 床板を全て下に動かす </summary>
    private void AllMoveDownFloorBord() {
        for( int i = floorBords.Count - 1; i >= 0; i-- ) {
            MoveDownFloorBord( i );
        }
    }

    private void MoveDownFloorBord( int _no ) {
        // The delay is the index times 0.15 seconds, so board 0 drops at once and board 3 drops
        // after 0.45 seconds. The reverse loop order does not change this timing.
        floorBords[_no].delay = _no * 0.15f;
        floorBords[_no].PlayReverse();
    }


    private void PatternAnswerMatch() {
        SerifGarvilia3.MatchSerif();
        DoorLockOff();  //答えがあってたらdoorを開けられるように
    }

    private void CaseUnMatch() {
        UnMatchAnswer();
        SerifGarvilia3.UnMatchSerif();
    }

    /// <summary> 、床板を起動させなかった場合リセットする </summary>
    private void ResetState() {
        // The UI filter stays on for 0.8 seconds, which covers the board drop that starts after
        // 0.3 seconds. Counters, stored results and the flag are cleared at once, so the next
        // entry starts again at board 0.
        UiManager.UIFilterOn();
        Invoke( "AllMoveDownFloorBord", 0.3f );
        trueCount = 0;
        memoryResult.Clear();
        flag &= ~StageFlag.isMatchTenkey;

        CoroutineCommon.CallWaitForSeconds( 0.8f, () => UiManager.UIFilterOff() );
    }


    /// <summary> ドアを開けられるようにする </summary>
    private void DoorLockOff() {
        door.RestrictionOff();
    }
}
