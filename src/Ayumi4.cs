using EscapeGameData;
using System;
using UnityEngine;

/// <summary>
/// ステージ４　歩美シーン
/// </summary>
public class Ayumi4 : GameManager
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
    private SerifAyumi4 SerifAyumi4
    {
        get;
        set;
    }
    #endregion

    [SerializeField]
    private TweenPosition ball;

    [SerializeField]
    private ZoomPoint hintMark;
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
        SerifAyumi4 = GetComponent<SerifAyumi4>();

        base.Start();
        //アクセル
        PlayerAction.AccelOn();

    }

    #region アップ画面ルール
    /// <summary>
    /// 双眼鏡が有効なら真を返す
    /// </summary>
    private bool UpScreenCondition()
    {
        return ItemManager.UseItemCheck("a_st3_binoculars", false);
    }
    #endregion

    /// <summary>
    /// アップ画面でのタッチアクション
    /// </summary>
    /// <param name="_hit">タッチオブジェクト</param>
    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "Door")
        {
            UseKeyForDoor();
        }
    }

    /// <summary>
    /// カメラ距離を取った状態でのタッチアクション
    /// </summary>
    /// <param name="_hit"></param>
    public override void TouchAction2D(Transform _hit)
    {

    }

    /// <summary>
    /// 傾きを取る
    /// </summary>
    public override void GetAccelerateInfo()
    {
        //アップや会話中はリターン
        var isBusy = EscapeGame.IsUpNow
            | EscapeGame.IsItemUpNow
            | EscapeGame.IsShowTextWindow
            | EscapeGame.IsMenuNow;

        if (isBusy) return;

        //傾きを取る　親シーンで実装　
        base.GetAccelerateInfo();

        //傾き　一致したら先に進む
        JudgeAccel();

    }

    /// <summary>
    /// 傾き判定用
    /// </summary>
    protected override void JudgeAccel()
    {
        if (accelInfo.x <= -0.6)
        {
            PlayerAction.AccelOFF();
            MoveBall();
            hintMark.RestrictionOff();
        }
    }

    /// <summary>
    /// ボールが転がるアニメーション
    /// </summary>
    private void MoveBall()
    {
        ball.PlayForward();
        ball.GetComponent<TweenRotation>().PlayForward();
    }

    /// <summary>
    /// ドアを解放する
    /// </summary>
    private void UseKeyForDoor()
    {
        //鍵がアイテムが使えないなら返す
        if (!ItemManager.UseItemCheck("ItemKey", false)) return;

        ItemManager.UseItemViewDisable("ItemKey");
        DoorLockOff();
    }

    /// <summary>
    /// テンキーの答えが一致しているかを受け取る
    /// </summary>
    /// <param name="_result">真の場合、回答が一致しているので該当する動作が走る</param>
    public override void GetAnswerWithTenkey(bool _result)
    {
        Debug.Log("同時にスワイプされたか？？？？？？？？？？？？？？？？" + _result);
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
