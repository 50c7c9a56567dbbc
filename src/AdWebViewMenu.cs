/*
 * Shows a stage hint page in an embedded web view. Start stops early when no EscapeGame instance
 * exists or play is outside a stage. Otherwise it creates the WebViewObject, derives a top margin
 * from this object's screen position, and calls HintInit once with the combined stage number from
 * RevisedStageNo. SetVisibilityOn and SetVisibilityOff then toggle that same web view and run the
 * optional onShow and onHide coroutines. Both need Start to have created the web view, which
 * happens only in a stage.
 */
using UnityEngine;
using System;
using System.Collections;

public class AdWebViewMenu : MonoBehaviour
{
    private UIManager uiManager;

    // webviewの値
    private WebViewObject webViewObject;

    // Uicameraを代入
    [SerializeField]
    private UICamera uicamera;

    // ヒントウィンドウ
    private GameObject hint;

    [SerializeField]
    private UI2DSprite hitBase;

    // ヒントを表示する座標
    private int marginTop;

    // オンになった時のイベント
    public Func<IEnumerator> onShow;

    // オフになった時のイベント
    public Func<IEnumerator> onHide;

    // 二回以上開かない
    private bool isInit;

    // 広告の条件
    private bool isAd
    {
        get;
        set;
    }
    private static Action<string> ng;

    // ゲーム中か
    public bool IsInStage
    {
        get;
        private set;
    }


    /// <summary>
    /// ヒントのURL
    /// 正解条件のURL
    /// </summary>
    private string hintUrl
    {
        get;
        set;
    }

    void Start()
    {
        if (Singleton<EscapeGameData.EscapeGame>.Instance != null)
        {
            IsInStage = EscapeGameData.EscapeGame.IsInStage;
        }
        else
        {
            // ゲームの無い場面：ヒントは無い
            return;
        }

        uiManager = Singleton<EscapeGameData.EscapeGame>.Instance.UIManager;
        // The hint GameObject comes from the UIManager's InActivs array, indexed by the integer of
        // UIManager.InActive.hint.
        hint = uiManager.InActivs[EscapeGameData.EscapeGame.GetIntEnum(UIManager.InActive.hint)];

        // ゲーム外だったらヒントを表示しない
        if (!IsInStage)
        {
            hint.SetActive(false);
            return;
        }
        isAd = AdManager.IsAd;
        // The web view is added at runtime, so it exists only on the in-stage path; its callback
        // just logs each message sent from page script.
        webViewObject = gameObject.AddComponent<WebViewObject>();

        if (webViewObject != null)
        {
            webViewObject.Init(msg =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            });
        }

        float displayHeight = Screen.height;
        // Screen y counts up from the bottom, so the difference is the pixel distance from the top
        // edge down to this object; for example, a height of 1920 and a y of 1500 give a marginTop
        // of 420.
        float deviceHeight = uicamera.GetComponent<Camera>().WorldToScreenPoint(this.transform.position).y;
        // ヒントを表示する座標
        marginTop = Mathf.CeilToInt(displayHeight - deviceHeight);

        HintInit(RevisedStageNo());
    }

    /// <summary>
    /// ステージ番号
    /// </summary>
    private int stageNumber
    {
        get;
        set;
    }

    /// <summary>
    /// ヒントの中身の設定と表示朔除
    /// </summary>
    /// <param name="_stNo">ステージ番号</param>
    public void HintInit(int _stNo)
    {
        // isInit lets the page load happen at most once, even if HintInit is called again with
        // another stage number; later calls only hide the hint object.
        if (webViewObject != null && !isInit)
        {
            string adenable;
            if (AdManager.IsAd)
            {
                adenable = "adon";
            }
            else
            {
                adenable = "adoff";
            }
            // A stored Charging value of "true" forces adoff even when ads are enabled.
            if (PlayerPrefs.GetString("Charging", string.Empty) == "true")
            {
                adenable = "adoff";
            }
            // The query carries the OS, the stage number and the ad flag; for example, stage 15
            // with ads on ends in &stage=15&adenable=adon.
            string url = PublicMethod.StringBuild(ServerExamination.MiladexURL, "hint.php", "?os=", Constans.OS, "&stage=", _stNo, "&adenable=", adenable);
            webViewObject.LoadURLWithData(url);
            isInit = true;
            webViewObject.SetMargins(0, marginTop, 0, 0);
        }
        // The hint object is hidden on every call, whether or not a page was loaded.
        hint.SetActive(false);
    }

    /// <summary>
    /// ステージ番号
    /// </summary>
    private int RevisedStageNo()
    {
        string whoStage = EscapeGameData.EscapeGame.WhoStage;
        int revised_stageNo = 0;
        // Each WhoStage name adds a fixed offset, and an unknown name keeps 0; for example,
        // "Genta" with NowStageNo 3 returns 12 + 3 = 15.
        if (whoStage == "Garvilia") { revised_stageNo = 0; }
        else if (whoStage == "Haibara") { revised_stageNo = 6; }
        else if (whoStage == "Genta") { revised_stageNo = 12; }
        else if (whoStage == "Mituhiko") { revised_stageNo = 18; }
        else if (whoStage == "Ayumi") { revised_stageNo = 24; }
        else if (whoStage == "Charges") { revised_stageNo = 30; }
        int stageNo = EscapeGameData.EscapeGame.NowStageNo + revised_stageNo;
        return stageNo;
    }

    /// <summary>
    ///  WebViewヒントを開く  
    /// </summary>
    public void SetVisibilityOn()
    {
        // This uses the isAd value cached in Start, so the rectangle ad is hidden only if ads were
        // on when the stage began and an AdManager instance exists.
        if (isAd && Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.RectangleHide("レクタングル");
        }
        webViewObject.SetVisibility(true);
        // Margins are reapplied each time the view is shown, using the value computed in Start.
        webViewObject.SetMargins(0, marginTop, 0, 0);
        if (onShow != null)
        {
            StartCoroutine(OnShowEventStart());
        }
    }

    /// <summary>
    ///  WebViewヒントを閉じる
    /// </summary>
    public void SetVisibilityOff()
    {
        webViewObject.SetVisibility(false);
        if (onHide != null)
        {
            StartCoroutine(OnHideEventStart());
        }
    }

    private IEnumerator OnShowEventStart()
    {
        // Running the callback's enumerator as a nested coroutine makes this wrapper finish only
        // when onShow's coroutine does.
        yield return StartCoroutine(onShow());
    }

    private IEnumerator OnHideEventStart()
    {
        yield return StartCoroutine(onHide());
    }

}
