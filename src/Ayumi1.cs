/*
 * Runs the umbrella puzzle. Tapping a closed umbrella only records its "open" bit in flag. Tapping
 * a "SetUmbrella_" spot while the matching open umbrella item is in use hides that item, shows the
 * placed umbrella and sets its "set" bit. After both set bits are on, the UI filters go on, rain
 * and room shadow start at 0.8 s, and the fire fade starts at 1.5 s. When the fade ends, the fire
 * collider and the door restriction are switched off, and half a second later the fire-out line
 * plays and the rain effect is reversed.
 */
using EscapeGameData;
using System;
using UnityEngine;

/// <summary>
/// ステージ１　歩美シーン
/// </summary>
public class Ayumi1 : GameManager
{
    //フラグ管理
    #region enum
    [Flags]
    private enum StageFlag
    {
        /// <summary>
        /// Each member is its own bit, so several states can be held at once; for example, both
        /// umbrellas set gives 4 | 8 = 12.
        /// </summary>
        none = 0,
        //青色の傘を開いた
        isOpenBlueUmbrella = 1 << 0,
        //赤色の傘を開いた
        isOpenRedUmbrella = 1 << 1,
        //青色の傘をセットした
        isSetBlueUmbrella = 1 << 2,
        //赤色の傘をセットした
        isSetRedUmbrella = 1 << 3
    }
    #endregion
    //フレーグ
    private StageFlag flag;

    //雨のパーティクル
    [SerializeField]
    private ParticleSystem rain;
    //部屋の影
    [SerializeField]
    private TweenAlpha roomShadow;
    //火
    [SerializeField]
    private tk2dSprite fire;

    #region プロパティ
    /// <summary>
    /// 雨傘セットしたら真を返す
    /// </summary>
    private bool IsSetUmbrella
    {
        get
        {
            // True only when both set bits are present. For example, flag 5 (blue open and set)
            // gives false, and adding the red set bit (13) gives true.
            var result =
                flag.HasFlag(StageFlag.isSetBlueUmbrella) & flag.HasFlag(StageFlag.isSetRedUmbrella);
            return result;
        }
    }

    /// <summary>
    /// Serifクラスへのプロパティ
    /// </summary>
    private SerifAyumi1 SerifAyumi1
    {
        get;
        set;
    }
    #endregion

    #region  登録したボタンとパース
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
        // Assigned before base.Start() runs, so the global instance already points at this stage
        // during base start-up.
        EscapeGame.Instance.GameManager = this;

        //セリフマネージャーにアクセス
        SerifAyumi1 = GetComponent<SerifAyumi1>();

        base.Start();
    }
    #endregion

    /// <summary>
    /// アップ画面でのタッチアクション
    /// </summary>
    /// <param name="_hit">タッチオブジェクト</param>
    protected override void TouchAction(Transform _hit)
    {
        // タッチされたアップ画面のオブジェクトの名前が以下の場合
        if (_hit.name.Contains("SetUmbrella_"))
        {
            // Which colour is meant is decided inside SetUmbrella from "Blue" or "Red" in the same
            // name.
            SetUmbrella(_hit);
        }
    }

    /// <summary>
    /// カメラ距離を取った状態でのタッチアクション
    /// </summary>
    /// <param name="_hit"></param>
    public override void TouchAction2D(Transform _hit)
    {
        // アップ画面に表示するオブジェクトの名前が下記の場合
        if (_hit.name == "umbrella_red_close")
        {
            // Opening only records the open bit in flag; nothing in this class reads the open
            // bits.
            OpenRedUmbrella();
        }
        else if (_hit.name == "umbrella_blue_close")
        {
            OpenBlueUmbrella();
        }
    }

    /// <summary>
    /// 赤色の傘を開く
    /// </summary>
    private void OpenRedUmbrella()
    {
        // Setting the bit again would change nothing, because OR is idempotent; the early return
        // just skips the write.
        if (flag.HasFlag(StageFlag.isOpenRedUmbrella)) return;
        flag |= StageFlag.isOpenRedUmbrella;
    }

    /// <summary>
    /// 青色の傘を開く
    /// </summary>
    private void OpenBlueUmbrella()
    {
        if (flag.HasFlag(StageFlag.isOpenBlueUmbrella)) return;
        flag |= StageFlag.isOpenBlueUmbrella;
    }

    /// <summary>
    /// 傘セット
    /// </summary>
    /// <param name="_hit"></param>
    private void SetUmbrella(Transform _hit)
    {
        // Blue is tested first, so a name containing both words counts as blue, and a name with
        // neither word does nothing.
        if (_hit.name.Contains("Blue"))
        {
            SetBlueUmbrella(_hit);
        }
        else if (_hit.name.Contains("Red"))
        {
            SetRedUmbrella(_hit);
        }
    }

    /// <summary>
    /// 青色の傘をセット
    /// </summary>
    /// <param name="_hit"></param>
    private void SetBlueUmbrella(Transform _hit)
    {
        // Placement needs the open blue umbrella item to be in use; otherwise the tap changes
        // nothing.
        if (!ItemManager.UseItemCheck("a_st1_umbrella_blue_open", false)) return;
        ItemManager.UseItemViewDisable("a_st1_umbrella_blue_open");
        _hit.GetComponent<SpriteRenderer>().Show();
        flag |= StageFlag.isSetBlueUmbrella;
        // Called after every placement, but it returns at once until the other colour is also set.
        StartRainAnime();
    }

    /// <summary>
    /// 赤色の傘をセット
    /// </summary>
    private void SetRedUmbrella(Transform _hit)
    {
        if (!ItemManager.UseItemCheck("a_st1_umbrella_red_open", false)) return;
        ItemManager.UseItemViewDisable("a_st1_umbrella_red_open");
        _hit.GetComponent<SpriteRenderer>().Show();
        flag |= StageFlag.isSetRedUmbrella;
        StartRainAnime();
    }

    /// <summary>
    /// 雨傘セット完了したら雨アニメーションスタート
    /// </summary>
    private void StartRainAnime()
    {
        // Blocks the sequence until both umbrellas are placed, so it runs only once both set bits
        // are on.
        if (!IsSetUmbrella) return;

        // The filters turned on here are turned off again by EndRain once the fire-out line has
        // started.
        EscapeGame.Instance.UIManager.AllFilterOn();

        // Both delays are counted from this same call, so the fire fade starts 0.7 s after the
        // rain appears.
        CoroutineCommon.CallWaitForSeconds(0.8f, () =>
        {
            ParticleOn();
            roomShadow.PlayForward();
        });

        CoroutineCommon.CallWaitForSeconds(1.5f, () =>
        {
            FadeOutFire();
        });
    }

    /// <summary>
    /// 背後に濃い雨アニメ設定
    /// </summary>
    private void ParticleOn()
    {
        rain.Emission(true);
    }

    /// <summary>
    /// パーティクル雨オフ
    /// </summary>
    private void ParticleOff()
    {
        rain.EmissionOff();
    }

    /// <summary>
    /// 火を消す
    /// </summary>
    private void FadeOutFire()
    {
        // The callback runs after the fade coroutine finishes, so the door is unlocked only once
        // the fire has fully faded.
        var coroutine = MyEffect.AlphaFade_tk2d<tk2dSprite>(fire, 1.5f, 0f, () =>
         {
             fire.ColliderOff<tk2dSprite>();
             DoorLockOff();
             door.GetComponent<TapSerifPoint>().SerifSwitchOff();
             // Invoke looks up the method by its name string, so renaming ShowSerif stops this
             // call without a compile error.
             Invoke("ShowSerif", .5f);
         });
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// 火が消えた時の台詞を再生
    /// </summary>
    private void ShowSerif()
    {
        SerifAyumi1.FireOffSerif();
        // The rain is ended right after the fire-out line is requested.
        EndRain();
    }

    /// <summary>
    /// 雨の演出を終了
    /// </summary>
    private void EndRain()
    {
        ParticleOff();
        // The duration is set before reversing, so fading the shadow back always takes 1.2 s
        // whatever the forward duration was.
        roomShadow.duration = 1.2f;
        roomShadow.PlayReverse();
        // This pairs with AllFilterOn in StartRainAnime and gives input back after the effect.
        UiManager.AllFilterOff();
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
    private void DoorLockOff()
    {
        door.RestrictionOff();
    }
    #endregion

}
