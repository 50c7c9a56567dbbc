/*
 * Runs the rope-and-hoop puzzle. Tapping one of the two items while the other is in use removes
 * the one in use and turns the tapped one into "a_st5_ropexhoop_1", which is then shown alone in
 * the item zoom screen. Using that item on the hook shows the ropexHoop object and sets the
 * dolphin animator's SetRing bool. A correct ten-key answer lifts the door restriction and sets
 * openDoorFlag; before that, door taps only play the locked sound. The first opening tween moves
 * the dolphin down and scales the room water.
 */
using EscapeGameData;
using System;
using UnityEngine;

/// <summary>
/// ステージ５　歩美シーン
/// </summary>
public class Ayumi5 : GameManager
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

    /// <summary>
    /// Stays false until DoorLockOff runs, and OpenDoor checks it.
    /// </summary>
    private bool openDoorFlag;

    #region プロパティ
    /// <summary>
    /// Serifクラスへのアクセス
    /// </summary>
    private SerifAyumi5 SerifAyumi5
    {
        get;
        set;
    }

    /// <summary>
    /// 今のいるかはローカルポジション
    /// </summary>
    Vector3 dolphinPosition
    {
        // Read fresh on every access, so it returns wherever the dolphin is at that moment.
        get
        {
            //イルカの今のポジション
            return dolphin.transform.localPosition;
        }
    }
    #endregion

    [SerializeField]
    private GameObject ropexHoop;
    [SerializeField]
    private Animator dolphin;
    [SerializeField]
    private TweenScale roomWater;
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
        SerifAyumi5 = GetComponent<SerifAyumi5>();

        base.Start();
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
        //とってきたロープとフックを組み合わせる
        if (_hit.name == "a_st5_hook")
        {
            SetRopexHoop();
        }
    }

    /// <summary>
    /// カメラ距離を取った状態でのタッチアクション
    /// </summary>
    /// <param name="_hit"></param>
    public override void TouchAction2D(Transform _hit)
    {
        //ロープをタッチされたら
        if (_hit.name == "ItemRope")
        {
            // Rope tapped while the hoop is in use: the hoop is removed and the rope becomes the
            // combined item.
            ConbinationHoop();
        }
        else if (_hit.name == "ItemHoop")
        {
            // The mirror case: hoop tapped while the rope is in use. Both orders end in the same
            // item state.
            ConbinationRope();
        }
    }

    /// <summary>
    /// リングをとってきた状態でロープをタッチした挙動
    /// </summary>
    private void ConbinationHoop()
    {

        //_hitオブジェクトがアイテム使用中ではないなら返す
        if (!ItemManager.UseItemCheck("a_st5_hoop", false)) return;

        //リングを消す
        ItemManager.UseItemViewDisable("a_st5_hoop");
        //ロープの状態を変更
        ItemManager.ChangeItemState("a_st5_rope", "a_st5_ropexhoop_1");
        // Both combination paths finish here, so the combined item is shown the same way whichever
        // order was used.
        UpRopexHoop();
    }

    /// <summary>
    /// ロープをとってきた状態でリングをタッチした挙動
    /// </summary>
    private void ConbinationRope()
    {

        //_hitオブジェクトがアイテム使用中ではないなら返す
        if (!ItemManager.UseItemCheck("a_st5_rope", false)) return;

        //ロープを消す
        ItemManager.UseItemViewDisable("a_st5_rope");
        //リングの状態を変更
        ItemManager.ChangeItemState("a_st5_hoop", "a_st5_ropexhoop_1");
        UpRopexHoop();
    }

    /// <summary>
    /// アップ画面を閉じる 画像が飛ばない予防
    /// </summary>
    private void UpRopexHoop()
    {
        // All zoom screens are hidden before the combined item is shown, so only the new item's
        // screen is open.
        UpScreen.HideAllUpScreen();
        UpScreen.ShowItemUpScreen("a_st5_ropexhoop_1");
    }

    /// <summary>
    /// ロープの輪っかをセットする
    /// </summary>
    private void SetRopexHoop()
    {
        //アイテムの状態がa_st5_ropexhoop_1でなかったら返す
        if(!ItemManager.UseItemCheck("a_st5_ropexhoop_1", false))return;

        //アップのオブジェクトを削除
        ItemManager.UseItemViewDisable("a_st5_ropexhoop_1");
        // The item is removed from view and then the ropexHoop object is shown in the scene, so
        // the combined item is used up only once it is placed on the hook.
        ropexHoop.SetActive(true);
        DolphinFlagOn();
    }

    /// <summary>
    /// イルカの状態を変更
    /// </summary>
    private void DolphinFlagOn()
    {
        // The animator bool is set here; nothing in this class sets it back.
        dolphin.SetBool("SetRing", true);
    }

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
        SerifAyumi5.MatchSerif();
        DoorLockOff();
    }

    /// <summary>
    /// テンキーの答えが間違っていた場合
    /// </summary>
    private void CaseUnMatch()
    {
        SerifAyumi5.UnMatchSerif();
        UnMatchAnswer();
    }
    /// <summary>
    /// ドアをタッチしたとき
    /// </summary>
    protected override void OpenDoor()
    {
        // Without a correct answer the door only plays its locked sound.
        if (openDoorFlag)
        {
            //開いた後のタップでは何もしない
            if (door.IsOpenDoor) return;
            // Taps after the door reports open return before this, so the water and dolphin effect
            // starts once.
            base.OpenDoor();
            FlowRoomWater();
        }
        else
        {
            door.NotOpenDoorSE();
        }
    }

    /// <summary>
    /// イルカが流れるアニメーションを再生
    /// </summary>
    private void FlowRoomWater()
    {
        // The animator is stopped first, and the tween is built from the dolphin's current local
        // position. For example, a dolphin at (0.5, 1.2, 0) moves to (0.5, -2.974, 0).
        dolphin.Stop();
        var dolphinMover = dolphin.GetComponent<TweenPosition>();
        dolphinMover.from = dolphinPosition;
        dolphinMover.to = new Vector3(dolphinPosition.x, -2.974f, dolphinPosition.z);
        dolphinMover.PlayForward();
        roomWater.PlayForward();
    }

    /// <summary>
    /// ドア開いたあとゲーム終わる間で水が落とす時間にに消える
    /// </summary>
    public void FadeOutRoomWater()
    {
        // This plays the alpha tween on the same object whose scale tween FlowRoomWater starts.
        roomWater.GetComponent<TweenAlpha>().PlayForward();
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
        // The flag is set together with lifting the restriction, so OpenDoor plays the opening
        // effect from then on.
        openDoorFlag = true;
    }
    #endregion
}
