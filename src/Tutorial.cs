/*
 * Two-page tutorial panel that registers itself on EscapeGame, collects its page tweens and
 * navigation sprites, and starts hidden. A page turn plays the new page forward and the old one in
 * reverse. LectureToBeginner shows it only while the PlayerPrefs flag is unset.
 */
using UnityEngine;
using System.Collections.Generic;
using EscapeGameData;


public class Tutorial : MonoBehaviour {

    [SerializeField]
    UIAnchor btnParent;
    List<TweenAlpha> pages = new List<TweenAlpha>();
    List<UI2DSprite> btns = new List<UI2DSprite>();
    int nowPage { get; set; }
    public bool isShowTutorial { get; private set; }
    void Start()
    {
        Init();
    }

    void Init()
    {
        Singleton<EscapeGame>.Instance.Tutorial = this;
        pages = MyExtention.GetOptionalChildren<TweenAlpha>(transform, "pase", true);

        btns = MyExtention.GetAllChildren<UI2DSprite>(btnParent.transform, true);
        // NextPage and ReturnPage swap btns[0] and btns[2] at the ends of the page range, so the
        // button list needs at least three entries.
        btns[0].SetActive(false);
        HideTutorial();
    }

    public void ShowTutorial()
    {
        this.SetActive(true);
        isShowTutorial = true;
    }
    public void HideTutorial()
    {
        this.SetActive(false);
        isShowTutorial = false;
    }

    public void NextPage()
    {
        if(nowPage==1)
        {
            return;
        }
        nowPage += 1;
        pages[nowPage].PlayForward();
        pages[nowPage - 1].PlayReverse();
        if (nowPage == 1)
        {
            btns[0].SetActive(true);
            btns[2].SetActive(false);
        }
    }

    public void ReturnPage()
    {
        if (nowPage == 0)
        {
            return;
        }
        nowPage -= 1;
        pages[nowPage].PlayForward();
        pages[nowPage + 1].PlayReverse();
        if (nowPage == 0)
        {
            btns[2].SetActive(true);
            btns[0].SetActive(false);
        }

    }

    public void LectureToBeginner()
    {
        // Any stored value other than "true", including the empty default, counts as not yet
        // shown.
        bool isTutorialFin = PlayerPrefs.GetString("isShowTutorial", string.Empty) == "true";
        if (isTutorialFin)
        {
            return;
        }
        ShowTutorial();
        PlayerPrefs.SetString("isShowTutorial", "true");
    }
}
