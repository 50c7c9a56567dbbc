/*
 * Drives the stage-select screen: a paged scroll view of rooms, a per-room stage-select window and
 * a purchase window. Awake finds the centering component and page list, and Start registers with
 * the EscapeGame singleton and unlocks the paid room if PlayerPrefs says it was bought. A room
 * button press runs CallSelectWindow, which turns the button's object name into a StageName stored
 * in stageName. Button and clear-mark states are then read from PlayerPrefs keys of the form
 * Room_n holding "Clear". GoToStage and GoToHome later read the same stageName to build a scene
 * name, fade out and load it.
 */
using System.Collections.Generic;
using System.Linq;
using EscapeGameData;
using UnityEngine;

public class SelectManager: Singleton<SelectManager>
{
    [SerializeField]
    private UIScrollView scrollview;

    /// <summary>
    /// Taken from the scroll view's first child in Awake; its onFinished event keeps nowPageNo and
    /// the pager dots in step after a drag or CenterOn.
    /// </summary>
    UICenterOnChild center;

    [SerializeField]
    private TweenAlpha fade;

    [SerializeField]
    private UIPanel chargingWindow;

    [SerializeField]
    private UILabel priceLabel;

    [SerializeField]
    private GameObject selectWindow;

    [SerializeField]
    private UILabel selectWindowLabel;

    [SerializeField]
    private GameObject characterStageSelectBtnsParent;

    [SerializeField]
    private GameObject mainSelectBtnsParent;

    /// <summary>
    /// Pages sorted by object name, so with names Page0 to Page4, pages[n] is the page whose name
    /// GetPageNo parses as n.
    /// </summary>
    List<Transform> pages = new List<Transform>();

    /// <summary>
    /// 各キャラルーム
    /// </summary>
    [SerializeField]
    private UI2DSprite selectStageLockMark;

    [SerializeField]
    private List<UI2DSprite> selectStageBtn = new List<UI2DSprite>();

    [SerializeField]
    private List<UI2DSprite> selectClearMark = new List<UI2DSprite>();

    [SerializeField]
    private List<UI2DSprite> commomBtn = new List<UI2DSprite>();

    [SerializeField]
    private List<UILabel> commonBtnLabel = new List<UILabel>();

    [SerializeField]
    private List<UI2DSprite> commoClearMark = new List<UI2DSprite>();

    /// <summary>
    /// メインルーム
    /// </summary>
    [SerializeField]
    private List<UI2DSprite> mainSelectBtn = new List<UI2DSprite>();

    [SerializeField]
    private List<UI2DSprite> mainClearMark = new List<UI2DSprite>();

    [SerializeField]
    private List<UI2DSprite> mainLockMark = new List<UI2DSprite>();

    [SerializeField]
    private Transform mainRoomPabelsParent;

    [SerializeField]
    private List<UILabel> mainRoomLabel = new List<UILabel>();

    [SerializeField]
    private UILabel pagerLabel;

    StageName stageName;

    /// <summary>
    /// Maps each room to the prefix of its PlayerPrefs keys; Charges picks the main-room button set
    /// in SetBtnStatePerCharacter.
    /// </summary>
    Dictionary<StageName, string> stageDisctionary = new Dictionary<StageName, string>()
        {
			{ StageName.Garvilia,"Garvilia" },
			{StageName.Haibara,"Haibara"},	
			{StageName.Genta,"Genta"},
			{StageName.Mituhiko,"Mituhiko"},
			{StageName.Ayumi,"Ayumi"},
			{StageName.Charges,"Charges"},
        };

    /// <summary>
    /// Indexed by the StageName ordinal, so the order must match the enum: Garvilia is 0 and the
    /// window title, and Charges is 5 and the main-room title.
    /// </summary>
    string[] labeltextData =
     {
        "コナンの部屋","灰原の部屋","元太の部屋","光彦の部屋","歩美の部屋","メインルーム"
     };

    /// <summary>
    /// Current page index, written by GetNowPageNo and read by SetPager and LeftScroll.
    /// </summary>
    int nowPageNo;

    void Awake()
    {
        // The handlers run in the order added, so the page number is updated before SetPager draws
        // the dots.
        center = scrollview.transform.GetChild(0).GetComponent<UICenterOnChild>();
        pages = center.transform.Cast<Transform>().OrderBy(t => t.name).ToList();

        center.onFinished += GetNowPageNo;
        center.onFinished += SetPager;
    }

    void GetLabels()
    {
        // Rebuilds the label list from every UILabel under the main-room panel parent, replacing
        // whatever was serialized.
        mainRoomLabel = mainRoomPabelsParent.GetAllChildren<UILabel>(true);
    }

    void Start()
    {
        if (Singleton<EscapeGame>.Instance != null)
  
         {
            // Hands this instance to the game singleton, then refreshes price info before
            // SetPriceLabel copies EscapeGame.Price below.
            Singleton<EscapeGame>.Instance.SelectManager = this;
            Singleton<EscapeGame>.Instance.GetPriceInfo();
        }

        // The fade object is turned on first, because PlayForward only shows anything on an active
        // object.
        if (!fade.ActiveSelf())
        {
            fade.SetActive(true);
        }

        fade.PlayForward();
        CaseOnChargesState();
        SetMainRoomLabel();
        SetPriceLabel();
        AudioController.StopMusic();
    }

    void SetPriceLabel()
    {
        priceLabel.text = EscapeGame.Price;
    }


    /// <summary>
    /// Marks every stage as cleared: slots 1 to 6 for each name in EscapeGame.SceneTypeName, and
    /// Charges_1 up to Charges_MaxStageNum.
    /// </summary>
    static void SetAllClearFlag()
    {
        List<string> strList = new List<string>();
        strList.AddRange(EscapeGame.SceneTypeName);
        strList.ForEach
            (t =>
            {
                for (int i = 1; i <= 6; i++)
                {
                    string key = PublicMethod.StringBuild(t, "_", i);
                    PlayerPrefs.SetString(key, "Clear");
                }
            }
            );

        for (int j = 1; j <= Constans.MaxStageNum; j++)
        {
            string key = PublicMethod.StringBuild("Charges_", j);
            PlayerPrefs.SetString(key, "Clear");
        }
    }

    void CaseOnChargesState()
    {
        // Only the exact string "true" counts as bought; a missing key reads as empty and leaves
        // the room locked.
        var isCharging = PlayerPrefs.GetString("Charging", string.Empty) == "true";
        if (!isCharging)
        {
            return;
        }

        ReleaseChargingRoom();
    }

    public void ReleaseChargingRoom()
    {
        // The sixth stage button gets alpha 1/255, so it is almost invisible but stays active;
        // after that every lock mark is hidden.
        selectStageBtn[5].color = new Color(1, 1, 1, 1f / 255f);
        AllHideLockMark();
    }

    void SetMainRoomLabel()
    {
        // Each label shows the text left after removing the prefix and suffix from its own name,
        // for example MainSelectBtn_3Label gives "3".
        mainRoomLabel.ForEach
            (t =>
                {
                    string str = t.name;
                    str = str.Replace("MainSelectBtn_", string.Empty);
                    str = str.Replace("Label", string.Empty);
                    t.text = str;
                }
            );
    }

    public void RightScroll()
    {
        nowPageNo = GetPageNo();

        int num = 0;
        num = nowPageNo + 1;
        // labeltextData has 6 entries, so the limit is 5 and the last page you can reach is 4;
        // from page 4 the method returns without moving.
        if (num >= labeltextData.Length - 1)
        {
            return;
        }

        center.CenterOn(pages[num]);
        // At this point nowPageNo still holds the page read before the move, and the onFinished
        // handlers redraw the dots once centering ends.
        SetPager();
    }

    public void LeftScroll()
    {
        GetNowPageNo();

        int num = 0;
        num = nowPageNo - 1;
        // Page 0 is the first page, so moving left from it gives -1 and nothing happens.
        if (num <= -1)
        {
            return;
        }

        center.CenterOn(pages[num]);
        SetPager();
    }

    void GetNowPageNo()
    {
        nowPageNo = GetPageNo();
    }

    int GetPageNo()
    {
        string str = center.centeredObject.name;
        str = str.Replace("Page", string.Empty);
        // Reads the number from the centered page's name, for example "Page3" gives 3; a name that
        // is not Page plus an integer makes int.Parse throw.
        return int.Parse(str);
    }

    void SetPager()
    {
        string currentMark = "●";
        string otherMarks = "◯◯◯◯";
        // Puts the filled dot in front of the hollow dot at nowPageNo, for example page 2 gives
        // ◯◯●◯◯, five marks in total.
        pagerLabel.text = otherMarks.Insert(nowPageNo, currentMark);
    }


    public void OnPushMainRoom()
    {
        // Only a charged (bought) state opens the main room's stage list; otherwise the purchase
        // window opens instead.
        if (EscapeGame.IsCharged())
        {
            CallSelectWindow();
        }
        else
        {
            ShowChargingWindow();
        }
        return;
    }

    public void CallSelectWindow()
     {
         Debug.Log( "move now CallSelectWindow" );
         // The room comes from the name of the pressed trigger object, for example
         // ShowHaibaraRoomWindow becomes Haibara and ShowMainRoomWindow becomes Main.
         string name = UIEventTrigger.current.name;
         string roomName = name.Replace("Show", string.Empty).Replace("Window", string.Empty).Replace("Room", string.Empty);
         SetFlag(roomName);
         // ウィンドウ表示
         ShowSelectWindow();

         // stageName must be set by SetFlag before this line, because the title, the choice of
         // button set and the button states all read it.
         SetSelectWindowLabel(stageName);
          if (stageName == StageName.Charges)
         {
             ShowMainSelectStageBtns();
         }
         else
         {
             ShowCharacterSelectStageBtns();
         }

         SetBtnStatePerCharacter();
         return;
     }

     void SetFlag(string _name)
     {
         // A name that matches none of these leaves stageName as it was, so the window shows the
         // previously chosen room.
         if (_name == "Garvilia")
         {
             stageName = StageName.Garvilia;
         }
         else if (_name == "Haibara")
         {
             stageName = StageName.Haibara;
         }
         else if (_name == "Genta")
         {
             stageName = StageName.Genta;
         }
         else if (_name == "Mituhiko")
         {
             stageName = StageName.Mituhiko;
         }
         else if (_name == "Ayumi")
         {
             stageName = StageName.Ayumi;
         }
         else if (_name == "Main")
         {
             stageName = StageName.Charges;
         }
     }

     void ShowSelectWindow()
     {
         if (!selectWindow.activeSelf)
        {
            selectWindow.SetActive(true);
        }
     }

     public void HideSelectWindow()
     {
         if (selectWindow.activeSelf)
         {
             selectWindow.SetActive(false);
         }
     }

    void ShowCharacterSelectStageBtns()
    {
        // The character and main button groups are never shown together; showing one hides the
        // other.
        if (mainSelectBtnsParent.activeSelf)
        {
            HideMainSelectStageBtns();
        }

        if (!characterStageSelectBtnsParent.activeSelf)
        {
            characterStageSelectBtnsParent.SetActive(true);
        }
    }

    void HideCharacterSelectStageBtns()
    {
        if (characterStageSelectBtnsParent.activeSelf)
        {
            characterStageSelectBtnsParent.SetActive(false);
        }
    }

    void ShowMainSelectStageBtns()
    {
        if (characterStageSelectBtnsParent.activeSelf)
            {
                HideCharacterSelectStageBtns();
            }

        if (!mainSelectBtnsParent.activeSelf)
        {
            mainSelectBtnsParent.SetActive(true);
        }
    }

    void HideMainSelectStageBtns()
    {
        if (mainSelectBtnsParent.activeSelf)
        {
            mainSelectBtnsParent.SetActive(false);
        }
    }

    void SetSelectWindowLabel(StageName _key)
    {
        selectWindowLabel.text = labeltextData[(int)_key];
    }

    void SetBtnStatePerCharacter()
    {
        string strFlag = stageDisctionary[stageName];
        if (strFlag == "Charges")
        {
            SetChargesRoomBtnState( strFlag );
            SetChargesRoomClearMark();
        }
        else
        {
            SetCommonBtnState( strFlag );
            SetCommonClearMark();
        }
    }

       void SetCommonBtnState( string _flagStrig )
       {
           // Starts at 1, so element 0 is never changed here; button i is enabled and its label
           // turned white when key Room_i is "Clear", for example Genta_2 cleared enables
           // commomBtn[2].
           for (int i = 1; i < 6; i++)
           {
               string key = PublicMethod.StringBuild( _flagStrig, "_", i);
               bool flag = PlayerPrefs.GetString(key, string.Empty) == "Clear";

               if (flag)
               {
                   commomBtn[i].Vaild();
                   commonBtnLabel[i].White();
               }
               else
               {
                   commomBtn[i].Invaild();
                   commonBtnLabel[i].Gray();
               }
           }
       }

        void SetChargesRoomBtnState( string _flagStrig )
        {
            // The same rule as SetCommonBtnState applied to the main-room lists, for i from 1 to
            // MaxStageNum - 1.
            for (int i = 1; i < Constans.MaxStageNum; i++)
            {
                string key = PublicMethod.StringBuild( _flagStrig, "_", i );
                bool flag = PlayerPrefs.GetString(key, string.Empty) == "Clear";

                if (flag)
                {
                    mainSelectBtn[i].Vaild();
                    mainRoomLabel[i].White();
                }
                else
                {
                    mainSelectBtn[i].Invaild();
                    mainRoomLabel[i].Gray();
                }
		    }
        }

        /// <summary>
        /// 各ステージ情報
        /// </summary>
        void SetCommonClearMark()
        {
            // Unlike the buttons, mark i stands for stage i+1: mark 0 shows when stage 1 is
            // cleared.
            for (int i = 0; i < commoClearMark.Count; i++)
            {
                int stageNo = i + 1;
                string strKey = PublicMethod.StringBuild( stageName, "_", stageNo );
                bool isClear = PlayerPrefs.GetString(strKey, string.Empty) == "Clear";
                if (isClear)
                {
                    commoClearMark[i].Show();
                    continue;
                }

                commoClearMark[i].Hide();
            }
        }

        void SetChargesRoomClearMark()
        {
            for (int i = 0; i < mainClearMark.Count; i++)
            {
                int stageNo = i + 1;
                string str = PublicMethod.StringBuild( stageName, "_", stageNo );
                bool flag = PlayerPrefs.GetString(str, string.Empty) == "Clear";
                if (flag)
                {
                    mainClearMark[i].Show();
                    continue;
                }

                mainClearMark[i].Hide();
            }
        }

		/// <summary>
		/// Set after the first scene change starts, so later presses of stage or home buttons
		/// during the fade are ignored.
		/// </summary>
		bool isMoveScene { get; set; }

		public void GoToStage()
		{
			if (isMoveScene)
			{
				return;
			}

			string name = UIEventTrigger.current.name;
			// The button name gives the stage number, for example MainSelectBtn3 becomes Main3 and
			// then 3, which is appended to the room name to form a scene name such as Charges3.
			string arg = name.Replace("SelectBtn", string.Empty).Replace("Main", string.Empty);
			string sceneName = PublicMethod.StringBuild(stageName.ToString(), arg);
			StartCoroutine(MyEffect.AlphaFade(fade.GetComponent<UISprite>(), 0.8f, 255f, delegate()
				{
					Application.LoadLevel(sceneName);
				}));
			isMoveScene = true;
		}

		public void GoToHome()
		{
			if (isMoveScene)
			{
				return;
			}

			string name = "Title";
			StartCoroutine(MyEffect.AlphaFade(fade.GetComponent<UISprite>(), 0.8f, 255f, delegate()
				{
					Application.LoadLevel(name);
				}));
			// Plays the button sound only on the way home; GoToStage plays none.
			AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
			isMoveScene = true;
		}

        void AllHideLockMark()
        {
            // Clears the room lock on the select page and every main-room lock mark.
            selectStageLockMark.SetActive(false);
            mainLockMark.ForEach
               (t =>
                   {
                       t.SetActive(false);
                   }
               );
        }

        /// <summary>
        /// An editor context-menu helper that fills the main-room lists by finding objects named
        /// MainSelectBtn_n, MainClearMark n and MainLockMark n for n from 1 to MaxStageNum.
        /// </summary>
        [ContextMenu("SelectInit")]
        void Init()
        {
            string strHead = "MainSelectBtn_";

            string strHeadClearMark = "MainClearMark";
            string strHeadLockMark = "MainLockMark";

            for (int i = 0; i < Constans.MaxStageNum; i++)
            {
                UI2DSprite imgButton = null;
                imgButton = GameObject.Find(strHead + (i + 1)).GetComponent<UI2DSprite>();
                // Contains skips objects already listed, so running the command again adds no
                // duplicates.
                if (!mainSelectBtn.Contains(imgButton))
                {
                    mainSelectBtn.Add(imgButton);
                }

                imgButton = GameObject.Find(strHeadClearMark + (i + 1)).GetComponent<UI2DSprite>();
                if (!mainClearMark.Contains(imgButton))
                {
                    mainClearMark.Add(imgButton);
                }

                imgButton = GameObject.Find(strHeadLockMark + (i + 1)).GetComponent<UI2DSprite>();
                if (!mainLockMark.Contains(imgButton))
                {
                    mainLockMark.Add(imgButton);
                }
            }
        }

        public void ShowChargingWindow()
        {
            // Price info is refreshed on every opening, but only when the game singleton exists;
            // otherwise the label keeps its last text.
            if (Singleton<EscapeGame>.Instance != null)
            {
                Singleton<EscapeGame>.Instance.GetPriceInfo();
                SetPriceLabel();
            }
            chargingWindow.SetActive(true);
        }

        public void HideChargingWindow()
        {
            chargingWindow.SetActive(false);
        }


		/// <summary>
		/// The ordinals are used as indexes into labeltextData, and Charges (5) is the main room.
		/// </summary>
		enum StageName
		{
			Garvilia,
			Haibara,
			Genta,
			Mituhiko,
			Ayumi,
			Charges
		}

}
