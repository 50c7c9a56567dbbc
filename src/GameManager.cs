/*
 * Base class for per-stage scene controllers. Start pulls the shared component references from the
 * EscapeGame singleton, then runs the stage hook, the banner ads and the BGM. Input arrives
 * through public entry points such as CommonTouchAction, CommonTouchAction2D, GetAccelerateInfo
 * and the tenkey methods, which do the common work and then call virtual hooks for subclasses to
 * override. Ad calls are gated on paid stage, purchase status, AdManager presence and scene name,
 * and resuming from pause can show an ad. StageClear locks input with filters, disabled buttons
 * and item-box protection, then saves.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using EscapeGameData;
using System;
/// <summary>
/// GameMangerの継承クラスの命名規則
/// oは問題管理.. o_`問題ナンバー` : e.g... o_001
/// iは比較処理... i_
/// mは問題管理  m_`数字` : e.g... m_`2`;
/// </summary>
public class GameManager : Singleton<GameManager>
{
    /// <summary>BtnManagerの参照を保持</summary>
    protected BtnManager BtnManager { get; private set; }
    /// <summary>/// Roomの参照を保持/// </summary>
    protected Room Room { get; private set; }
    /// <summary> SerifSettingの参照を保持 </summary>
    protected SerifSetting SerifSetting { get; private set; }
    /// <summary>Serifの参照を保持</summary>
    protected Serif Serif { get; private set; }
    /// <summary>ItemManagerの参照を保持</summary>
    protected ItemManager ItemManager { get; private set; }
    /// <summary>UIManagerの参照を保持</summary>
    protected UIManager UiManager { get; private set; }
    /// <summary>UpScreenの参照を保持</summary>
    protected UpScreen UpScreen { get; private set; }
    /// <summary>セーブ機能のマネージャ</summary>
    protected EscapeGameSave EscapeGameSave { get; private set; }
    /// <summary>
    /// These references are filled only in Start and only when EscapeGame.Instance is present;
    /// otherwise they stay null.
    /// </summary>
    protected PlayerAction PlayerAction { get; private set; }

    /// <summary>
    /// Kept in a field so UnMatcTenkey can stop and null it through EscapeGame.EndResetCoroutine.
    /// </summary>
    protected IEnumerator commonCoroutine;

    [SerializeField, Space(15f)]
    private AdShowMode adShowMode;
    /// <summary>
    /// Read from PlayerPrefs in Awake via SetClearPhaseType.
    /// </summary>
    private ClearPhaseType clearPhaseType;

    /// <summary>シーン移動用設定クラス</summary>
    [SerializeField]
    protected Door door;
    public Door Door => door;

    public Transform tapItemBgObject { get; set; }

    // scriptable Object to Object

    /// <summary>セリフ参照</summary>
    protected SerifText CommonSerifData { get; private set; }
    protected SerifText StageSerifData { get; private set; }
    protected List<SerifText> CharaSerifData { get; private set; }
    /// <summary>選択肢系セリフ参照</summary>
    protected List<string> ChooseTextData { get; private set; }
    protected List<ReactionText> ReactionTextData { get; private set; }

    /// <summary>
    /// Same pattern as in EscapeGame: it strips ASCII letters and underscores so only the remaining
    /// characters, such as a number, are left.
    /// </summary>
    protected Regex regex = new Regex("[A-Za-z_]");


    #region Awake系統

    /// <summary>アプリケーションが一時停止中かを示すフラグ</summary>
    public static bool isPouse { get; private set; }
    /// <summary>
    /// Pausing only sets isPouse. Resuming clears it and shows an ad unless the purchase is
    /// recorded, the stage is paid, or no AdManager exists. A resume without an earlier pause does
    /// nothing.
    /// </summary>
    protected virtual void OnApplicationPause(bool _is)
    {
        if (_is)
        {
            if (!isPouse) { isPouse = true; }
        }
        else if (isPouse)
        {
            isPouse = false;
            if (EscapeGame.isCharged) return;
            if (EscapeGame.isChargesStage) return;
            if (AdManager.Instance != null) { AdManager.Instance.GoodAdShow(); }
            return;
        }
    }
    /// <summary>
    /// Subclasses overriding Awake need to call the base version, or clearPhaseType is never read.
    /// </summary>
    protected virtual void Awake() => SetClearPhaseType();
    /// <summary>子クラスにてオーバラーゴをして使用するメソッド。</summary>
    protected virtual void OnEnable() { }
    #endregion

    #region 広告系統のメソッド
    private void SetClearPhaseType()
    {
        // Defaults to "popup" when the key is missing. Any value other than "popup" or "fade"
        // leaves clearPhaseType unchanged.
        var type = PlayerPrefs.GetString("show_joint_type", "popup");
        if (type == "popup") { clearPhaseType = ClearPhaseType.popUp; }
        else if (type == "fade") { clearPhaseType = ClearPhaseType.fade; }
    }
    #endregion
    #region Start関連

    /// <summary>各クラスの参照を取得する。</summary>
    protected virtual void Start()
    {
        // EscapeGame's SerifSetting is set from this GameObject's component first and read back at
        // the end. StagePerStart then runs after all references are set, so overrides can use
        // them.
        if (!EscapeGame.Instance.IsNull())
        {
            EscapeGame.Instance.SerifSetting = GetComponent<SerifSetting>();
            UiManager = EscapeGame.Instance.UIManager;
            BtnManager = EscapeGame.Instance.BtnManager;
            Serif = EscapeGame.Instance.Serif;
            ItemManager = EscapeGame.Instance.ItemManager;
            UpScreen = EscapeGame.Instance.UpScreen;
            PlayerAction = EscapeGame.Instance.PlayerAction;
            EscapeGameSave = EscapeGame.Instance.EscapeGameSave;
            SerifSetting = EscapeGame.Instance.SerifSetting;
        }
        StagePerStart();
        ShowGameAd();
        StartBGM();
    }
    /// <summary>
    /// Copies this scene's inspector ad mode to EscapeGame and subscribes banner switching to
    /// UpScreen's open and close events; each call adds the handlers again.
    /// </summary>
    private void SetAdShowMode()
    {
        EscapeGame.Instance.AdShowMode = adShowMode;
        UpScreen.onUp += ChangeForwardBottomBanner;
        UpScreen.onItemUp += ChangeForwardBottomBanner;
        UpScreen.onUpClose += ChangeReverseBottomBanner;
        UpScreen.onItemUpClose += ChangeReverseBottomBanner;
    }
    /// <summary>広告を表示するシーンか？</summary>
    private bool IsShowAdOnScene()
    {
        // Exact scene names Opening, Ending1 and Ending2 show no ads; every other scene does.
        var sceneList = new List<string>();
        sceneList.Add("Opening");
        sceneList.Add("Ending1");
        sceneList.Add("Ending2");
        var _scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        return !sceneList.Contains(_scene);
    }
    #region 広告表示系統

    public void ShowGameAd()
    {
        // When every guard passes but AdManager.IsAd is false, it calls BannerHide with an empty
        // name instead of showing the banners.
        if (EscapeGame.isChargesStage) return;
        if (AdManager.Instance.IsNull()) return;
        if (EscapeGame.isCharged) return;
        if (!IsShowAdOnScene()) return;
        if (AdManager.IsAd)
        {
            AdManager.Instance.BannerShow("下段バナー");
            AdManager.Instance.BannerShow("上段バナー");
        }
        else { AdManager.Instance.BannerHide(string.Empty); }
    }
    /// <summary>
    /// Hides the lower banner when a zoom or item view opens, using the same guards as ShowGameAd.
    /// </summary>
    public void ChangeForwardBottomBanner()
    {
        if (EscapeGame.isChargesStage) return;
        if (AdManager.Instance.IsNull()) return;
        if (EscapeGame.isCharged) return;
        if (!IsShowAdOnScene()) return;

        AdManager.Instance.BannerHide("下段バナー");
    }
    /// <summary>
    /// Runs when a zoom or item view closes: it shows "下段バナー" again and hides "下段バナーアップ".
    /// </summary>
    public void ChangeReverseBottomBanner()
    {
        if (EscapeGame.isChargesStage) return;
        if (AdManager.Instance.IsNull()) return;
        if (EscapeGame.isCharged) return;
        if (!IsShowAdOnScene()) return;
        AdManager.Instance.BannerShow("下段バナー");
        AdManager.Instance.BannerHide("下段バナーアップ");
    }


    /// <summary>
    /// Unlike the show methods, this checks only that AdManager exists, not the stage or purchase
    /// state.
    /// </summary>
    public void HideGameAd()
    {
        if (AdManager.Instance.IsNull()) return;
        AdManager.Instance.BannerHide(string.Empty);
    }
    /// <summary>
    /// Hides rectangle ads first, then banners through HideGameAd.
    /// </summary>
    public void HideAllAd()
    {
        if (AdManager.Instance == null) return;
        AdManager.Instance.RectangleHide(string.Empty);
        HideGameAd();
    }
    #endregion
    #region BGM関連の処理

    /// <summary>ステージに応じたBGMを再生するメソッド</summary>
    protected virtual void StartBGM()
    {
        // Paid stages play "play_fee" and every other scene plays "play_free"; subclasses can
        // override for stage-specific music.
        if (EscapeGame.isChargesStage)
        {
            AudioController.PlayMusic("play_fee");
            return;
        }
        AudioController.PlayMusic("play_free");
    }
    #endregion
    /// <summary>ステージ固有のスタート処理</summary>
    protected virtual void StagePerStart() { }
    #endregion


    /// <summary>ステージ固有の１フレーム前の機能を書く</summary>
    public virtual void ClassPerUpdate() { }

    /// <summary>ステージクリア演出が再生される時間の最小値</summary>
    public int minFadeTime { get; private set; }

    /// <summary>ステージクリア演出が再生される時間の最大値</summary>
    public int maxFadeTime { get; private set; }

    /// <summary>通常ステージクリアの演出</summary>
    protected void StageClear()
    {
        // Order: clear sound, fade shown, speech hidden, zoom screens closed, buttons disabled,
        // filters and the defence collider set, item box protected, and the save happens last.
        AudioController.Play("clear");

        if (!UiManager.Fade.ActiveSelf())
        {
            UiManager.Fade.gameObject.SetActive(true);
        }
        if (Serif.words.activeSelf)
        {
            Serif.words.SetActive(false);
        }

        UpScreen.HideAllUpScreen();
        BtnManager.DisableBtns();

        UiManager.AllFilterOn();
        UiManager.uIDefenceCollider.InVailCollider();

        ItemManager.EnableItemBoxProtect();

        EscapeGameSave.Save();
    }
    /// <summary>クリアすると暗くすることから明るくすることへ移行する演出</summary>
    private void LastStageClearAction()
    {
        // Saves first, then makes the fade sprite white and invisible, sets a 3 second duration,
        // and resets the tween before playing it in reverse.
        EscapeGameSave.Save();
        UiManager.AllFilterOn();
        UISprite _fade = UiManager.Fade.GetComponent<UISprite>();
        _fade.White();
        _fade.InVisible();
        UiManager.Fade.duration = 3f;
    
        UiManager.Fade.ResetToBeginning();
        UiManager.Fade.PlayReverse();


    }

    #region タップ系統メソッド
    //すべてのステージで共通して行う処理
    public void CommonTouchAction(Transform _hit)
    {
        // "Door" and "DoorsBack" are matched by exact GameObject name. In both cases the tap still
        // goes on to ZoomUpSerifs and the stage's TouchAction.
        if (_hit.name == "Door") { OpenDoor(); }
        else if (_hit.name == "DoorsBack") { StageClear(); }
        SerifSetting.ZoomUpSerifs(_hit.name);
        TouchAction(_hit);
    }
    /// <summary>ステージ固有のタップ処理</summary>
    protected virtual void TouchAction(Transform _hit) { }
    #endregion

    /// <summary>すべてのステージで加速度センサーによる干渉能力を取り扱う。</summary>
    public virtual void GetAccelerateInfo()
    {
        // The reading is stored in accelInfo and then passed to UseAccelInfo, which does nothing
        // in this base class.
        accelInfo = Input.acceleration;
        UseAccelInfo(accelInfo);
    }
    /// <summary>個別ステージで加速度センサーによる機能追加を設定する。</summary>
    /// <param name="_accel">センサーからわたってきた加速度情報（x,y,z)</param>
    protected virtual void UseAccelInfo(Vector3 _accel) { }
    /// <summary>
    /// 加速度判定処理
    /// 入力に対して、加速度センサーによる判定処理
    /// </summary>
    protected virtual void JudgeAccel() { }


    protected Vector3 accelInfo;


    /// <summary>タップのゲットメソッド</summary>
    public virtual void GetTouchInfo(Transform _hit) { }

    #region スワイプ処理系メソッド
    /// <summary>他のタップを何もしなかったときになにが起こるか</summary>
    public virtual void NothingTapFunction() { }
    /// <summary>
    /// Shared between GetSwipeInfo and the StartSwipe, Swiping and EndSwipe hooks, which read them
    /// after each phase.
    /// </summary>
    protected Touch playerTouch;
    protected Vector2 sartPos;
    protected Vector2 direction;
    protected Vector2 endPos;
    protected float judgeRange;
    protected bool judgeSwipe;
    protected int swipeCount;
    /// <summary>スワイプを検出するメソッド</summary>
    protected virtual void GetSwipeInfo()
    {
        Debug.Log(" move check is GetSwipeInfo");
        // Input.GetTouch(0) requires at least one active touch, so callers must check
        // Input.touchCount first.
        playerTouch = Input.GetTouch(0);
        switch (playerTouch.phase)
        {
            case TouchPhase.Began:
                sartPos = playerTouch.position;
                direction = Vector2.zero;
                StartSwipe();
                break;
            case TouchPhase.Moved:
                // Offset from the start point, for example start (100,200) and now (160,180) give
                // (60,-20). Stationary and Canceled phases match no case, so EndSwipe is not
                // called on a cancel.
                direction = playerTouch.position - sartPos;
                Swiping();
                break;
            case TouchPhase.Ended:
                endPos = playerTouch.position;
                Debug.Log("  endPos  =========== " + endPos);
                EndSwipe();
                break;
        }
    }
    protected virtual void StartSwipe() { }
    protected virtual void Swiping() { }
    protected virtual void EndSwipe() { }

    protected virtual void JudgeSwipe() { }
    #endregion

    /// <summary>正解時のチェック文字を表示するメソッド</summary>
    public virtual void AnswerCheckWord() { }

    #region テンキー系統メソッド
    /// <summary>テンキーで答えを打ったときに起こる処理</summary>
    public virtual void GetAnswerWithTenkey(bool _result) { }
    /// 判定したnumberとタグを比較し、答えが合っているかを比較する。
    public virtual void GetAnswerWithTenkey(string _tag, bool _result) { }
    /// テンキーで複数の答えがあった場合で一つづつチェックを行いたい場合に使用する。
    public virtual void GetOneAnswerResultForTenkey(bool _result) { }
    /// タグの比較を行い、合っていれば処理を実行。
    public virtual void ReceiveEventResult(string _tag, bool _result) { }
    /// 名前を保持し、通信を行う際にトリガとして使用する。三人称視点で出力する。
    public virtual void ReceiveName(string _tag, string _name) { }

    /// <summary>
    /// Blocks UI input with the filter, then lifts it after 1 second through CoroutineCommon.
    /// </summary>
    protected virtual void UnMatchAnswer()
    {
        UiManager.UIFilterOn();
        CoroutineCommon.CallWaitForSeconds(1f, () =>
        {
            UiManager.UIFilterOff();
        });
    }
    /// <summary>
    /// Saves the current speech text, shows a wrong-answer line while all input is filtered for 1
    /// second, then restores the old text. If commonCoroutine is set, it is then stopped and
    /// cleared.
    /// </summary>
    protected virtual IEnumerator UnMatcTenkey()
    {
        string pretext = Serif.WordsText.text;
        Serif.SetText("違うみたいだ...。");
        UiManager.AllFilterOn();
        yield return new WaitForSeconds(1f);
        UiManager.AllFilterOff();
        Serif.SetText(pretext);
        if (!commonCoroutine.IsNull()) EscapeGame.Instance.EndResetCoroutine(ref commonCoroutine);
    }

    #endregion
    #region マルチタップメソッド
    /// <summary>マルチタップのゲットメソッド</summary>
    public virtual void GetMultiTapInfo(Transform _hit, Touch _touch) { }
    #endregion

    #region 2Dタップ系統メソッド
    /// <summary>２Dタッチのゲットメソッド</summary>
    public void CommonTouchAction2D(Transform _2Dhit)
    {
        // Delegates straight to the stage hook with no common handling, unlike the 3D
        // CommonTouchAction.
        TouchAction2D(_2Dhit);
    }

    /// <summary>ステージ固有の2Dタッチ処理</summary>
    public virtual void TouchAction2D(Transform _hit) { }
    #endregion


    /// <summary>
    /// door is assigned in the inspector; subclasses can override this to add conditions before
    /// opening.
    /// </summary>
    protected virtual void OpenDoor() { door.Open(); }
}
