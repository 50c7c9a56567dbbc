/*
 * Runs a two-finger timing puzzle. Finger 0 and finger 1 store the names of the "a_st3_btn_"
 * objects they touch, without the prefix. A touch start sets timerSwtich, and each frame adds half
 * the frame time to TimerValue. When TimerValue falls within the inspector range, the pair is
 * recorded once per touch session, because isJudged clears only when every finger lifts. After
 * five records the list is compared with four accepted sequences: a match moves the floor, and a
 * mismatch clears the list.
 */
using EscapeGameData;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ステージ３　歩美シーン
/// </summary>
public class Ayumi3 : GameManager
{
    //フラグ管理
    #region enum
    [Flags]
    private enum StageFlag
    {
        none = 0,
    }
    #endregion
    //フラグ属性の管理
    private StageFlag flag;

    #region プロパティ
    /// <summary>
    /// Serifクラスへのアクセス
    /// </summary>
    private SerifAyumi3 SerifAyumi3
    {
        get;
        set;
    }

    /// <summary>
    /// 最初に触れた点の名前
    /// </summary>
    private string PrimaryTouchName
    {
        // Plain wrappers over the backing fields. OnPrimaryEnd and OnSecoundryEnd set them to
        // empty.
        get { return _primaryTouchName; }
        set { _primaryTouchName = value; }
    }

    /// <summary>
    /// 次に触れた点の名前
    /// </summary>
    private string SecoundryTouchName
    {
        get { return _secoundryTouchName; }
        set { _secoundryTouchName = value; }
    }

    /// <summary>
    /// タイマーのプロパティ　超えたら解答の記憶と該当するタイマーの関数を走らせる
    /// </summary>
    private float TimerValue
    {
        get
        {
            return timerValue;
        }
        set
        {
            // Every assignment runs the range check, including the reset to 0 done by StopTimer.
            timerValue = value;
            //タイマーが値の範囲内に入ったら
            if (判定範囲最小 <= timerValue & timerValue <= 判定範囲最大)
            {
                //回答を記録　5個になったらチェックしスタート
                MemoryAnswer();
                //終了したらタイマー初期化
                StopTimer();
            }
        }
    }
    #endregion

    [SerializeField]
    private ZoomPoint symbol;
    //クリアまでの床
    [SerializeField]
    private TweenPosition floor;
    //解答ボタン
    [SerializeField]
    private List<tk2dSprite> floorBtn = new List<tk2dSprite>();
    //最初にタッチしたポイントの名前
    private string _primaryTouchName;
    //次にタッチしたポイントの名前
    private string _secoundryTouchName;
    //答えの配列
    string[] answer0 = { "1", "0", "01", "01", "0" };
    /// <summary>
    /// The four accepted sequences differ only at indexes 2 and 3, where each holds "01" or "10".
    /// </summary>
    string[] answer1 = { "1", "0", "01", "10", "0" };
    string[] answer2 = { "1", "0", "10", "01", "0" };
    string[] answer3 = { "1", "0", "10", "10", "0" };
    //プレイヤーの答え
    List<string> playerAnswer = new List<string>();
    //答えを読むためのフラグ
    private bool isJudged;
    //２つの指が重なったら判定するフラグ
    private bool isMultiTap;
    //答えのタイミングの判定用
    [SerializeField]
    private float 判定範囲最小;
    /// <summary>
    /// The inclusive bounds that TimerValue must fall within for a pair to be recorded; they are
    /// set in the inspector.
    /// </summary>
    [SerializeField]
    private float 判定範囲最大;

    #region　タイマー
    //判定用タイマー値
    private float timerValue;
    //タイマースイッチ
    private bool timerSwtich;
    #endregion

    /// <summary>
    /// 1 コンポーネントが有効の時に一度呼び出され、
    /// 他のすべてのメソッドより前に一回だけ呼び出されます。
    /// Unityの起動中に一つのゲームオブジェクトが作成された場合に呼び出されるメソッドです。
    /// 端的にいうとヒエラルキーに配置したら　Unity起動時に呼ばれるメソッド
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 3 Updateの直前に１回だけ呼び出されます。
    /// ヒエラルキーに配置したのち　Updateの前に呼ばれるメソッド
    /// </summary>
    protected override void Start()
    {
        EscapeGame.Instance.GameManager = this;

        //親シーンのセリフマネージャーにアクセス
        SerifAyumi3 = GetComponent<SerifAyumi3>();

        base.Start();

        #region ここから
        //毎フレーム 
        PlayerAction.updateDelegate += WatchMaltiTapState;
        PlayerAction.updateDelegate += CountTimer;//タイマースイッチ
        PlayerAction.updateDelegate += ResetJudgeFlag;
        //故意に遅らせて他の関数を優先して実行させるまでフレーム数が多くかかるようにする
        PlayerAction.onBigin += StartTimer;
        // Both handlers get every touch start; each one keeps only its own fingerId.
        PlayerAction.onTouchBigin += OnPrimaryBigin;//1点を取る
        PlayerAction.onTouchBigin += OnSecoundryBigin;//2点目を取る
        //指が離れたらタイマとフラグをリセット。
        PlayerAction.onEnd += StopTimer;
        PlayerAction.onTouchEnd += OnPrimaryEnd;
        PlayerAction.onTouchEnd += OnSecoundryEnd;
        #endregion

        // Gives symbol's zoom a condition delegate that calls UpScreenCondition.
        SetCondition();
    }

    /// <summary>
    /// 指の本数に応じて、解答を記録するかを判断する
    /// </summary>
    private void WatchMaltiTapState()
    {
        // isMultiTap is true with two or more touches and false with one or none.
        if (Input.touchCount >= 2)
        {
            isMultiTap = true;
        }
        else if (Input.touchCount <= 1)
        {
            isMultiTap = false;
        }
    }

    /// <summary>
    /// アップ画面地球儀発動する条件
    /// </summary>
    private void SetCondition()
    {
        symbol.isTrueDelegate = UpScreenCondition;
    }

    /// <summary>
    /// 双眼鏡が有効なら真を返す
    /// </summary>
    private bool UpScreenCondition()
    {
        return ItemManager.UseItemCheck("a_st3_binoculars", false);
    }

    #region PlayerActionMethod
    /// <summary>
    /// 1点目のタッチ開始時のプレイヤーアクション
    /// </summary>
    /// <param name="_touch">タッチ情報</param>
    private void OnPrimaryBigin(Touch _touch)
    {
        //このスクリプトで使うタッチフィンガーのid以外のものが来たらはじく
        if (_touch.fingerId != 0) return;

        //UICameraからタッチ
        Transform hit = PlayerAction.GetRayHitResult(_touch);
        // If the ray hits nothing, or hits an object without the prefix, the previous name stays.
        // A hit on "a_st3_btn_1" stores "1".
        if (hit != null)
        {
            //アップ画面がついてるオブジェクトからだったら
            if (hit.name.Contains("a_st3_btn_"))
            {
                //最初の接点の名前を控える
                PrimaryTouchName = hit.name.Replace("a_st3_btn_", string.Empty);
            }
        }
    }

    /// <summary>
    /// 2点目のタッチ開始時のプレイヤーアクション
    /// </summary>
    /// <param name="_touch">タッチ情報</param>
    private void OnSecoundryBigin(Touch _touch)
    {
        //このスクリプトで使うタッチフィンガーのid以外のものが来たらはじく
        if (_touch.fingerId != 1) return;

        //UICameraからタッチ
        Transform hit = PlayerAction.GetRayHitResult(_touch);
        if (hit != null)
        {
            //アップ画面がついてるオブジェクトからだったら
            if (hit.name.Contains("a_st3_btn_"))
            {
                //次に触れた接点の名前を控える
                SecoundryTouchName = hit.name.Replace("a_st3_btn_", string.Empty);
            }
        }
    }

    /// <summary>
    /// 1点なら終了時
    /// </summary>
    /// <param name="_touch">タッチ情報</param>
    private void OnPrimaryEnd(Touch _touch)
    {
        //このスクリプトで使うタッチフィンガーのid以外のものが来たらはじく
        if (_touch.fingerId != 0) return;

        // Clearing the name on release keeps a later record from reusing the name of a finger that
        // has lifted.
        PrimaryTouchName = string.Empty;
    }

    /// <summary>
    /// 2点目なら終了時
    /// </summary>
    /// <param name="_touch">タッチ情報</param>
    private void OnSecoundryEnd(Touch _touch)
    {
        //このスクリプトで使うタッチフィンガーのid以外のものが来たらはじく
        if (_touch.fingerId != 1) return;

        SecoundryTouchName = string.Empty;
    }

    /// <summary>
    /// タイマースタート
    /// </summary>
    private void StartTimer()
    {
        timerSwtich = true;
    }

    /// <summary>
    /// タイマースイッチの中身
    /// </summary>
    private void CountTimer()
    {
        if (!timerSwtich) return;

        // Halving the frame time means one second of holding adds 0.5 to TimerValue.
        TimerValue += Time.deltaTime / 2;

    }

    /// <summary>
    /// タイマーストップ
    /// </summary>
    private void StopTimer()
    {
        timerSwtich = false;
        // Goes through the TimerValue setter, so the range check runs on the zero as well.
        TimerValue = 0f;
    }

    /// <summary>
    /// 指が離れたら回答判定フラグをリセット
    /// </summary>
    private void ResetJudgeFlag()
    {
        // Returns until a record has been made.
        if (!isJudged) return;
        //それぞれのタッチポイントから指が離れたら
        if (Input.touchCount == 0)
        {
            // Clears only when every finger is off the screen, so each touch session records at
            // most one pair.
            isJudged = false;
        }

    }
    #endregion

    /// <summary>
    /// 答えを記録する関数
    /// </summary>
    private void MemoryAnswer()
    {
        // Later in-range timer values during the same session are ignored.
        if (isJudged) return;

        //回答判定の完了
        isJudged = true;

        //接点名をコードの文字配列にしてくれる
        var connectionCode = PublicMethod
            .StringBuild(PrimaryTouchName, SecoundryTouchName);

        //値が何もなかったらスルー
        if (connectionCode == string.Empty) return;

        // This is reached only for a non-empty code. An empty code has already returned with
        // isJudged set, so that session adds nothing.
        playerAnswer.Add(connectionCode);

        //５つタッチしたかチェック
        CountChecker();
    }

    /// <summary>
    /// 回数のチェック
    /// </summary>
    private void CountChecker()
    {
        // The check runs once the list holds five entries. After a mismatch the list is cleared,
        // so the next attempt starts from zero.
        if (playerAnswer.Count >= 5)
        {
            //答え判定
            AnswerChecker();
        }
    }

    /// <summary>
    /// 答え判定
    /// </summary>
    private void AnswerChecker()
    {
        // Non-short-circuit | evaluates all four comparisons. For example, { "1", "0", "10", "01",
        // "0" } matches answer2.
        var answerCorrect =
            playerAnswer.SequenceEqual(answer0) |
            playerAnswer.SequenceEqual(answer1) |
            playerAnswer.SequenceEqual(answer2) |
            playerAnswer.SequenceEqual(answer3);
        if (answerCorrect)
        {
            MatchAnswer();
        }
        else
        {
            UnMatchAnswer();
        }
    }

    /// <summary>
    /// 答えがあってなかったら
    /// </summary>
    protected override void UnMatchAnswer()
    {
        // The failure line plays and the entries are cleared before the base failure handling
        // runs.
        SerifAyumi3.UnMatchSerif();
        playerAnswer.Clear();
        base.UnMatchAnswer();
    }

    /// <summary>
    /// 一致したら
    /// </summary>
    private void MatchAnswer()
    {
        // The floor buttons' colliders are turned off before the floor tween starts.
        FloorBtnInvail();
        floor.PlayForward();
        SerifAyumi3.MatchSerif();
    }

    /// <summary>
    /// 床ボタンのタップの判定を無効にする
    /// </summary>
    private void FloorBtnInvail()
    {
        floorBtn.ForEach(t => t.ColliderOff<tk2dSprite>());
    }

    /// <summary>
    /// 演出が終わったタイミングでディフェンス機能をオフ
    /// </summary>
    public void DisableDefence()
    {
        UiManager.AllFilterOff();
    }

    #region 選択一致の処理をオーバーライド
    /// <summary>
    /// 出口のロックをオフ
    /// </summary>
    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
    #endregion
}
