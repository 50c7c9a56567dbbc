/*
 * Scene-level UI hub registered on EscapeGame: Awake activates every listed object, and Start then
 * looks up menu, joint, colliders and hint by InActive index and hides them. It owns the screen
 * fade; defence colliders cover input until the opening fade ends. Every scene change runs a
 * reverse fade guarded by Screenchenge, so only the first request proceeds. It also toggles the
 * hint web view, the filters and the rectangle ad.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using EscapeGameData;


public class UIManager : MonoBehaviour {

    
    /// <summary>
    /// Each value becomes an index into inActivs through EscapeGame.GetIntEnum, so the serialized
    /// list must follow this order.
    /// </summary>
    public enum InActive
    {
        toolBar,
        joint,
        menu,
        menuCollider,
        wordsCollider,
        fadeAnime,
        defenceCollider,
        hint,
        tutrial
    }

    [SerializeField]
    List<GameObject> inActivs;
    public List<GameObject> InActivs
    {
        get { return inActivs; }
    }
    /// <summary>
    /// Covers switched by the filter methods: a tk2d sprite and an NGUI sprite, enabled together or
    /// separately.
    /// </summary>
    public tk2dSprite defenceCollier;
    public UISprite uIDefenceCollider;
    [SerializeField]
    UI2DSprite upScreenFilter;
    [SerializeField]
    UIAnchor topUI;
    [SerializeField]
    UIAnchor bottomUI;
    [NonSerialized]
    public GameObject menuCollider;
    [NonSerialized]
    public GameObject wordsCollider;
    [NonSerialized]
    [HideInInspector]
    public GameObject menu;
    [NonSerialized]
    [HideInInspector]
    public GameObject joint;
    [SerializeField]
    private List<UILabel> jointLabels = new List<UILabel>();
    [SerializeField]
    AdWebViewMenu hintView;
    GameObject hint;
    GameObject tutorial;


    bool Screenchenge { get; set; }
    Serif Serif { get; set; }


    [SerializeField]
    TweenAlpha fade;
    [SerializeField]
    UIPanel rectangleAd;
    public UIAnchor TopUI
    {
        get { return topUI ;}
    }
    public UIAnchor BottomUI
    {
        get { return bottomUI; }
    }
    public TweenAlpha Fade
    {
        get { return fade; }
    }
    public UIPanel RectangleAd
    {
        get { return rectangleAd;  }
    }
    /// <summary>
    /// Registration and activation happen before any Start, so the objects are active when Start
    /// looks them up and hides them.
    /// </summary>
    protected virtual void Awake()
    {
        Singleton<EscapeGame>.Instance.UIManager=this;
        Avtivation();
    }
    private void OnEnable()
    {
    }
    void Avtivation()
    {
        inActivs.ForEach(t =>
        {
            if (t != null)
            {
                if (!t.activeSelf)
                {
                    t.SetActive(true);
                }
            }
        });

        if (!fade.ActiveSelf())
        {
            fade.SetActive(true);
        }
    }
    /// <summary>
    /// Only the stage path also resolves tutorial and sets the stage label and the top and bottom
    /// bar offsets.
    /// </summary>
    protected virtual void Start()
    {
        if(EscapeGame.IsInStage)
        {
            InitOnStage();
        }
        else
        {
            InitUIOnly();
        }
    }
    protected virtual void PerUIStart()
    {
    }
    void HintOff()
    {
        hint.SetActive(false);
    }
    /// <summary>
    /// Input stays covered by AllFilterOn until UpScreen reports its init finished and the
    /// StartFadeOut tween ends in OnEndStartFadeOut.
    /// </summary>
    void InitOnStage()
    {
        EscapeGame.Instance.UpScreen.onFinishInit += StartFadeOut;
        AllFilterOn();
        Serif = EscapeGame.Instance.Serif;
        menu = inActivs[EscapeGame.GetIntEnum(InActive.menu)];
        joint = inActivs[EscapeGame.GetIntEnum(InActive.joint)];
        menuCollider = inActivs[EscapeGame.GetIntEnum(InActive.menuCollider)];
        wordsCollider = inActivs[EscapeGame.GetIntEnum(InActive.wordsCollider)];
        hint = inActivs[EscapeGame.GetIntEnum(InActive.hint)];
        tutorial = inActivs[EscapeGame.GetIntEnum(InActive.tutrial)];
        SetStageNo();
        SetTopUIPos();
        SetBottomUIPos();
    }
    void InitUIOnly()
    {
        if(EscapeGame.Instance.UpScreen!=null)
        {
            EscapeGame.Instance.UpScreen.onFinishInit += StartFadeOut;
        }
        AllFilterOn();
        Serif = EscapeGame.Instance.Serif;
        menu = inActivs[EscapeGame.GetIntEnum(InActive.menu)];
        joint = inActivs[EscapeGame.GetIntEnum(InActive.joint)];
        menuCollider = inActivs[EscapeGame.GetIntEnum(InActive.menuCollider)];
        wordsCollider = inActivs[EscapeGame.GetIntEnum(InActive.wordsCollider)];
        hint = inActivs[EscapeGame.GetIntEnum(InActive.hint)];
        menu.SetActive(false);
        joint.SetActive(false);
        menuCollider.SetActive(false);
        wordsCollider.SetActive(false);
        hint.SetActive(false);
        // With no UpScreen there is nothing to wait for, so the opening fade starts immediately.
        if(EscapeGame.Instance.UpScreen==null)
        {
            StartFadeOut();
        }
    }
    void SetTopUIPos()
    {
        // isCross holds when ads are off, on a charges stage, or when isCharged is set; then the
        // top bar keeps offset 0, otherwise y becomes -100 since removeHeight is 0.
        bool isCross =
            !AdManager.IsAd ||
            EscapeGame.isChargesStage ||
            EscapeGame.isCharged;

        if (isCross)
        {
            topUI.pixelOffset.y = 0;
        }
        else
        {
            int removeHeight = 0;
            topUI.pixelOffset.y = -( removeHeight + 100);
        }
    }

    void SetBottomUIPos()
    {
        bool isCross =
            !AdManager.IsAd ||
            EscapeGame.isChargesStage ||
            EscapeGame.isCharged;
        if (isCross)
        {
            bottomUI.pixelOffset.y = 0;
        }
        else
        {
            // The bottom bar is raised by the stored toolpos plus 100; with no saved value it is
            // 10 + 100 = 110.
            int toolLength = PlayerPrefs.GetInt("toolpos", 10);
            bottomUI.pixelOffset.y = toolLength + 100;
        }
    }
    
    public void StartFadeOut()
    {
        // SetOnFinished replaces the tween's finish callbacks, so only OnEndStartFadeOut runs when
        // the forward play ends.
        fade.SetOnFinished(OnEndStartFadeOut);
        fade.PlayForward();
    }

    void OnEndStartFadeOut()
    {
        AllFilterOff();
        // Detaching the handler stops a later play of the same tween from repeating this opening
        // cleanup.
        fade.RemoveOnFinished(new EventDelegate(OnEndStartFadeOut));
        if (onFinishFade != null)
            onFinishFade();
    }
    /// <summary>
    /// Raised after the opening fade completes and the filters are off.
    /// </summary>
    public Action onFinishFade;
    void SetStageNo()
    {

        if (EscapeGame.IsInStage == false)
        {
            menu.SetActive(false);
            joint.SetActive(false);
            return;
        }
        CharacterRoomStageNo();
        menu.SetActive(false);
        joint.SetActive(false);
    }
    void CharacterRoomStageNo()
    {
        // The stage number is zero-padded to two digits, e.g. 3 becomes "03", and every joint
        // label gets WhoStage_J, a space, "03" and "クリア".
        string strPage = string.Format("{0:D2}", EscapeGame.NowStageNo);
        string name =
        PublicMethod.StringBuild(EscapeGame.WhoStage_J, " ", strPage, "クリア");
        jointLabels.ForEach(t =>
        {
            t.text = name;
        });
    }
    public void ShowJoint()
    {
        joint.SetActive(true);
    }
    void HideJoint()
    {
        joint.SetActive(false);
    }
    string NextLoadSceneName { get; set; }
    public void Next_Secene()
    {

        // Screenchenge is set on the first transition and never cleared here, so further presses
        // during the fade are ignored.
        if (Screenchenge)
        {
            return;
        }
        Screenchenge = true;
        AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
        fade.SetActive(true);
        // The overlay is set to black at near-zero alpha before FadeOut plays the tween in
        // reverse.
        fade.GetComponent<UISprite>().color = new Color(0f, 0f, 0f, 0.01f);
        Singleton<GameManager>.Instance.HideAllAd();
        FadeOut(MoveScene);
    }

    /// <summary>
    /// Shared by every transition: it covers input, zeroes the delay so the tween starts at once,
    /// and the given callback loads the scene when the reverse play ends.
    /// </summary>
    void FadeOut(EventDelegate.Callback _onFinish)
    {
        AllFilterOn();
        if (!fade.ActiveSelf())
        {
            fade.SetActive(true);
        }
        fade.delay = 0;
        fade.SetOnFinished(_onFinish);
        fade.PlayReverse();
    }
    void MoveScene()
    {
        // A non-Charges stage 6 goes to StageSelect, or to Ending1 once IsAllClaerFreeRoom; the
        // last Charges stage goes to Ending2. Any other stage loads WhoStage, "_" and the next
        // number, e.g. A at stage 2 loads "A_3".
        bool isFreeRoomLastStage = EscapeGame.WhoStage != "Charges" && EscapeGame.NowStageNo == 6;
        bool isChargesLastStage = EscapeGame.WhoStage == "Charges" & EscapeGame.NowStageNo == Constans.MaxStageNum;
        if (isFreeRoomLastStage && ! EscapeGame.IsAllClaerFreeRoom)
        {
            NextLoadSceneName = "StageSelect";
        }
        else if (isFreeRoomLastStage && EscapeGame.IsAllClaerFreeRoom)
        {
            NextLoadSceneName = "Ending1";
        }
        else if(isChargesLastStage)
        {
            NextLoadSceneName = "Ending2";
        }
        else
        {
            NextLoadSceneName = PublicMethod.StringBuild(
                EscapeGame.WhoStage, "_", (EscapeGame.NowStageNo + 1));
        }

        SceneManager.LoadScene(NextLoadSceneName);
    }
    public void Retry_Secene()
    {
        if (Screenchenge)
        {
            return;
        }
        Screenchenge = true;
        AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
        fade.SetActive(true);
        fade.GetComponent<UISprite>().color = new Color(0f, 0f, 0f, 0.01f);
        Singleton<GameManager>.Instance.HideAllAd();
        FadeOut(ReStart);
    }
    void ReStart()
    {
        SceneManager.LoadScene(EscapeGame.SceneName);
    }
    public void GoToHome()
    {
        if (Screenchenge)
        {
            return;
        }
        Screenchenge = true;
        // SelectSecene reads NextLoadSceneName, so it has to be set before FadeOut.
        NextLoadSceneName = "Title";
        Singleton<GameManager>.Instance.HideAllAd();
        FadeOut(SelectSecene);
        AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
    }

    public void GoToSelect()
    {
        if (Screenchenge)
        {
            return;
        }
        Screenchenge = true;
        NextLoadSceneName = "StageSelect";
        Singleton<GameManager>.Instance.HideAllAd();
        FadeOut(SelectSecene);
        AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
    }
    void SelectSecene()
    {
        SceneManager.LoadScene(NextLoadSceneName);
    }
    //=============================================
    public bool isViewHint { get; private set; }
    public void ShowHint()
    {
        HintView(true);
    }
    public void HideHint()
    {
        HintView(false);
    }
    /// <summary>
    /// Showing activates the hint object before turning the web view on; hiding turns the view off
    /// before deactivating the object, so the view is switched while the object is active.
    /// </summary>
    void HintView(bool IconView)
    {

        if(IconView)
        {

            if (!hint.activeSelf)
            {
                hint.SetActive(true);
            }
            hintView.SetVisibilityOn();
            isViewHint = IconView;

        }
        else
        {
            hintView.SetVisibilityOff();
            isViewHint = IconView;
            if (hint.activeSelf)
            {
                hint.SetActive(false);
            }
        }

    }
    //===============================================
    public void UpScreenFilterOn()
    {
        upScreenFilter.VailCollider();
    }
    public void UpScreenFilterOff()
    {
        upScreenFilter.InVailCollider();
    }
    //===============================================
    /// <summary>
    /// アウトラインや透明化カバー
    /// </summary> 
    public void AllFilterOn()
    {
        if(!defenceCollier.ActiveSelf())
        {
            defenceCollier.SetActive(true);
        }
        if (!uIDefenceCollider.ActiveSelf())
        {
            uIDefenceCollider.SetActive(true);
        }
        defenceCollier.VailCollider();
        uIDefenceCollider.VailCollider();
    }
    public void AllFilterOff()
    {
        defenceCollier.InVailCollider();
        uIDefenceCollider.InVailCollider();
        if (defenceCollier.ActiveSelf())
        {
            defenceCollier.SetActive(false);
        }
        if (uIDefenceCollider.ActiveSelf())
        {
            uIDefenceCollider.SetActive(false);
        }
    }
    //===============================================
    /// <summary>
    /// UIの透明化フィルター
    /// </summary>
    public void UIFilterOn()
    {
        if (!uIDefenceCollider.ActiveSelf())
        {
            uIDefenceCollider.SetActive(true);
        }
        uIDefenceCollider.VailCollider();
    }
    public void UIFilterOff()
    {
        uIDefenceCollider.InVailCollider();
        if (uIDefenceCollider.ActiveSelf())
        {
            uIDefenceCollider.SetActive(false);
        }
    }
    //===============================================
    /// <summary>
    /// 一部のコリジョンのみを狙ったもの
    /// </summary>
    public void FilterOn()
    {
        if (!defenceCollier.ActiveSelf())
        {
            defenceCollier.SetActive(true);
        }
        defenceCollier.VailCollider();
    }
    public void FilterOff()
    {
        defenceCollier.InVailCollider();
        if (defenceCollier.ActiveSelf())
        {
            defenceCollier.SetActive(false);
        }
    }

    ///一定時間Input無効
    public void OneTimeFilter(float _time)
    {
        AllFilterOn();
        Invoke("AllFilterOff", _time);
    }

    public void ShowRectangle()
    {
        // Returns early when ads are off, in 上下バナーのみ mode, on a charges stage, or when Charging is
        // "true"; only otherwise is the panel activated and the ad requested.
        if (! AdManager.IsAd)
        {
            return;
        }
        if (Singleton<EscapeGame>.Instance.AdShowMode == AdShowMode.上下バナーのみ)
        {
            return;
           
        }
        if (EscapeGame.isChargesStage)
        {
            return;
           
        }
        bool isCross = EscapeGame.isChargesStage|  PlayerPrefs.GetString("Charging", string.Empty) == "true";
        if (isCross)
        {
            return;
        }
        Debug.Log("move check !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! ");
        RectangleAd.SetActive(true);

        Singleton<AdManager>.Instance.RectangleShow("レクタングル");
    }
    public void HideRectangle()
    {

        // Only ads-off and 上下バナーのみ skip hiding, so on charges stages the panel is still
        // deactivated and RectangleHide is called.
        if (!AdManager.IsAd)
        {
            return;
        }
        if (Singleton<EscapeGame>.Instance.AdShowMode == AdShowMode.上下バナーのみ)
        {
            return;

        }
        RectangleAd.SetActive(false);
        Singleton<AdManager>.Instance.RectangleHide("レクタングル");
    }
}
