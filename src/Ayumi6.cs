/*
 * Runs the light and tilt puzzle. The switch toggles the room light: turning it off darkens the
 * room and fades in the stars and words, and turning it on reverses them. A correct ten-key answer
 * shows the symbol on the door, turns accelerometer input on, and plays the success line. Each
 * reading then passes through JudgeAccel, where y above 0.8 unlocks the door and any other value
 * relocks it. Tapping the door while upside down turns the accelerometer off.
 */
using EscapeGameData;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ステージ６　歩美シーン
/// </summary>
public class Ayumi6 : GameManager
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
    private SerifAyumi6 SerifAyumi6
    {
        get;
        set;
    }
    #endregion

    [SerializeField]
    private TweenAlpha roomShadow;
    [SerializeField]
    private List<TweenAlpha> colorStars = new List<TweenAlpha>();
    [SerializeField]
    private List<TweenAlpha> words = new List<TweenAlpha>();
    [SerializeField]
    private TweenAlpha symbolOnDoor;

    /// <summary>
    /// Rewritten on every accelerometer reading. The door tap checks it before turning the
    /// accelerometer off.
    /// </summary>
    private bool isUpsideDown;
    /// <summary>
    /// Starts true, meaning the light is on, so the first switch tap turns it off.
    /// </summary>
    private bool lightSwitch = true;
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
        SerifAyumi6 = GetComponent<SerifAyumi6>();

        base.Start();
    }

    /// <summary>
    /// アップ画面でのタッチアクション
    /// </summary>
    /// <param name="_hit">タッチオブジェクト</param>
    protected override void TouchAction(Transform _hit)
    {
        //アップ画像のスイッチ
        if (_hit.name == "a_st6_switch")
        {
            RoomLightSwitch();
        }

        if (_hit.name == "Door")
        {
            if (isUpsideDown)
            {
                PlayerAction.AccelOFF();
            }
        }
    }


    #region タップ関係
    /// <summary>
    /// ルーム電気のスイッチコントロール
    /// </summary>
    private void RoomLightSwitch()
    {
        // With the light off, a tap turns it on and returns; otherwise the code falls through and
        // turns it off.
        if (!lightSwitch)
        {
            RoomLightOn();
            lightSwitch = true;
            return;
        }

        RoomLightOff();
        lightSwitch = false;
    }

    /// <summary>
    /// 部屋の明かりをオフ
    /// </summary>
    private void RoomLightOff()
    {
        roomShadow.PlayForward();
        ShowStars();
        ShowWords();
    }

    /// <summary>
    /// 部屋の明かりをオン
    /// </summary>
    private void RoomLightOn()
    {
        roomShadow.PlayReverse();
        HideStars();
        HideWords();
    }

    /// <summary>
    /// 星々を表示アニメ
    /// </summary>
    private void ShowStars()
    {
        // Every star tween plays forward together. HideStars plays the same tweens in reverse.
        colorStars.ForEach(t => t.PlayForward());
    }

    /// <summary>
    /// 星々を非表示アニメ
    /// </summary>
    private void HideStars()
    {
        colorStars.ForEach(t => t.PlayReverse());
    }

    /// <summary>
    /// 文を表示アニメ
    /// </summary>
    private void ShowWords()
    {
        words.ForEach(t => t.PlayForward());
    }

    /// <summary>
    /// 文を非表示アニメ
    /// </summary>
    private void HideWords()
    {
        words.ForEach(t => t.PlayReverse());
    }
    #endregion

    #region テンキー
    /// <summary>
    /// テンキーの答えが一致しているかを受け取る
    /// </summary>
    /// <param name="_result">真の場合、回答が一致しているので該当する動作が走る</param>
    public override void GetAnswerWithTenkey(bool _result)
    {
        if (_result)
        {
            CaseMatch();
        }
        else
        {
            CaseUnMatch();
        }
    }

    /// <summary>
    /// テンキーの答えが一致していた場合
    /// </summary>
    private void CaseMatch()
    {
        // The accelerometer is turned on only after a correct answer, so tilting does nothing
        // before that.
        symbolOnDoor.PlayForward();
        PlayerAction.AccelOn();
        SerifAyumi6.MatchSerif();
    }

    /// <summary>
    /// テンキーの答えが間違っていた場合
    /// </summary>
    private void CaseUnMatch()
    {
        // The base failure handling runs before the failure line.
        UnMatchAnswer();
        SerifAyumi6.UnMatchSerif();
    }

    #endregion

    /// <summary>
    /// The _accel argument is not read; JudgeAccel uses the inherited accelInfo field.
    /// </summary>
    protected override void UseAccelInfo(Vector3 _accel)
    {
        //傾き　一致したら先に進む
        JudgeAccel();
    }

    #region 定義メソッド

    /// <summary>
    /// 傾き判定用
    /// </summary>

    protected override void JudgeAccel()
    {
        // The comparison is strict. For example, y = 0.9 unlocks the door, while y = 0.8 relocks
        // it.
        isUpsideDown = accelInfo.y > 0.8f;
        if (isUpsideDown)
        {
            DoorLockOff();
        }
        else
        {
            DoorLockOn();
        }
    }
    #endregion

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
    /// <summary>
    /// Called on every reading that is not upside down, so tilting back relocks the door while the
    /// accelerometer is on.
    /// </summary>
    public void DoorLockOn()
    {
        door.RestrictionOn();
    }
    #endregion
}
