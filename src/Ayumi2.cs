/*
 * Runs the vase, spike and plate puzzle. Each tap on the vase plays a shake and disables its
 * collider; VaseColliderOn re-enables it until the fifth shake, when the driver rolls out and is
 * freed 0.8 s later. With the driver in use, tapping a spike hides it and drops it from spiks.
 * When no spike of that layer is left, the plate with the same layer character is hidden. When
 * spiks is empty, the driver item is removed and the door is unlocked.
 */
using UnityEngine;
using EscapeGameData;
using System;
using System.Collections.Generic;

/// <summary>
/// ステージ２　歩美シーン
/// </summary>
public class Ayumi2 : GameManager
{
    [Flags]
    private enum StageFlag
    {
        none = 0
    }
    private StageFlag flag;

    [SerializeField]
    private SpriteRenderer vase;
    [SerializeField]
    private ItemZoomPoint driver;
    /// <summary>
    /// Start replaces both lists. spiks shrinks as spikes are removed and drives both the plate and
    /// the door checks.
    /// </summary>
    private List<SpriteRenderer> plats = new List<SpriteRenderer>();
    private List<SpriteRenderer> spiks = new List<SpriteRenderer>();
    //花瓶を揺らした回数　５回で次の工程に行けるようにする
    private int shakeCount;
    //傾斜装置
    [SerializeField]
    private Transform barrier;

    #region　プロパティ
    /// <summary>
    /// Serifクラスへのアクセス
    /// </summary>
    private SerifAyumi2 SerifAyumi2
    {
        get;
        set;
    }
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
        SerifAyumi2 = GetComponent<SerifAyumi2>();

        base.Start();

        // Fills plats and spiks from barrier using the plate and spike name prefixes, after base
        // start-up has run.
        GetPlateObject();
        GetSpikeObject();
    }

    /// <summary>
    /// プレート初期化
    /// </summary>
    private void GetPlateObject()
    {
        plats = barrier.GetOptionalChildren<SpriteRenderer>(
            "a_st2_plate_"
        );
    }

    /// <summary>
    /// スパイク初期化
    /// </summary>
    private void GetSpikeObject()
    {
        spiks = barrier.GetOptionalChildren<SpriteRenderer>(
            "a_st2_spike_"
            );
    }

    /// <summary>
    /// アップ画面でのタッチアクション
    /// </summary>
    /// <param name="_hit">タッチオブジェクト</param>
    protected override void TouchAction(Transform _hit)
    {
        //花瓶
        if (_hit.name == "a_st2_flower")
        {
            ShakeVase();
        }
        //スパイク
        else if (_hit.name.Contains("a_st2_spike_"))
        {
            RemoveSpike(_hit);
        }
    }

    /// <summary>
    /// カメラ距離を取った状態でのタッチアクション
    /// </summary>
    /// <param name="_hit"></param>
    public override void TouchAction2D(Transform _hit)
    {

    }

    #region 定義メソッド
    /// <summary>
    /// 花瓶をシェイク
    /// </summary>
    private void ShakeVase()
    {
        vase.PlayAnimator<SpriteRenderer>("花瓶揺らす");
        vase.ColliderOff<SpriteRenderer>();

        //花瓶タッチ回数チェック
        shakeCount++;

        // Only the fifth shake goes on to drop the driver; earlier shakes just count.
        if (shakeCount != 5) return;

        //５回タッチしたら 必要なドライバーを下に落とす
        driver.PlayAnimator<ItemZoomPoint>("ドライバーコロコロ");
        // Invoked by name after 0.8 s, so the driver is freed only after its roll animation has
        // had time to play.
        Invoke("DriverRestrictionOff", 0.8f);
    }

    /// <summary>
    /// ドライバーの制限を解く
    /// </summary>
    private void DriverRestrictionOff()
    {
        driver.UpRestrictionOff();
        driver.ItemGetRestrictionOff();
    }
    
    /// <summary>
    /// Shake終了時に呼び出す
    /// </summary>
    public void VaseColliderOn()
    {
        // Below five shakes the vase becomes tappable again. At five its collider stays off, so
        // the count cannot pass five through vase taps.
        if (shakeCount != 5)
        {
            vase.ColliderOn<SpriteRenderer>();
        }
    }

    /// <summary>
    /// スパイクを取る
    /// </summary>
    /// <param name="_hit"></param>
    private void RemoveSpike(Transform _hit)
    {
        if (!ItemManager.UseItemCheck("a_st2_driver", false)) return;

        // The spike is taken out of spiks before RemovePlate runs, so the layer check sees only
        // the spikes that remain.
        _hit.SetActive(false);
        var spikeName = _hit.name;
        var spike = spiks.SearchList(spikeName);
        spiks.Remove(spike);

        RemovePlate(_hit);
        DestroyDriver();
    }

    /// <summary>
    /// 落ちたスパイクに紐づいたプレートを削除
    /// </summary>
    /// <param name="_hit"></param>
    private void RemovePlate(Transform _hit)
    {
        //文字列を編集
        var SPIKE = "a_st2_spike_";
        // Example: "a_st2_spike_2b" becomes "2b" and then "2", so the layer is "a_st2_spike_2".
        // The name needs at least one character after the prefix, because Substring(0, 1) throws
        // on an empty rest.
        var lastCharacter = _hit.name.Replace(SPIKE, string.Empty).Substring(0, 1);
        var spikeName = SPIKE + lastCharacter;


        //文字列が一致で同じスパイクレイヤーにスパイクが格納されていたらリターン
        if (IsExistenceSpike(spikeName)) return;

        //一致するスパイクがなかった場合は以下を実行
        //Plateの文字列をスパイクと同じレイヤー名にする
        var PLATE = "a_st2_plate_";
        // The same layer character picks the plate. For example, layer "2" gives "a_st2_plate_2".
        var plateName = PLATE + lastCharacter;

        //スパイクレイヤーの文字列と、プレートリストの一部の文字列を照合して、
        //一致していたらそのプレートを返す　
        //一致していなかったらnullが返ってくる
        var plate = plats.SearchList(plateName);
        // This is reached only when no spike of the layer is left, so a plate is hidden only after
        // all of its spikes are gone.
        plate.Hide();
    }

    /// <summary>
    ///　スパイクの存在チェック
    /// </summary>
    /// <param name="_name">スパイク名</param>
    /// <returns>真　存在する 偽　存在しない</returns>
    private bool IsExistenceSpike(string _name)
    {
        //スパイクレイヤーの文字列と、スパイクリストの一部の文字列を照合して、
        //一致していたらそのスパイクを返す　
        //一致していなかったらnullが返ってくる
        var spike = spiks.ContainList(_name);
        // True while any remaining spike still matches the layer name.
        return spike != null;
    }

    /// <summary>
    /// ドライバーを消す
    /// </summary>
    private void DestroyDriver()
    {

        //スパイクの要素数が0なら
        if (spiks.Count == 0)
        {
            // This runs only once the last spike is gone; earlier removals keep the driver in use.
            ItemManager.UseItemViewDisable("a_st2_driver");
            DoorLockOff();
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
    private void DoorLockOff()
    {
        door.RestrictionOff();
    }
    #endregion

}
