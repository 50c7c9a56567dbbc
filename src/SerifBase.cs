/*
 * Base MonoBehaviour for in-game dialogue: on Start it picks one stage text set from the shared
 * game data, indexes its titles, and then feeds lines into the Serif display. Short lines are
 * looked up by index or title and shown in one call. Multi-line conversations are copied into five
 * parallel lists and stepped through by the index serifCount. SetConversaion stores a display
 * callback and a counter callback and runs the first line; AdbanceText then either finishes typing
 * the current line or runs the next one. SerifCounter fires the start, per-line and end events
 * before ResetConversation clears all conversation state; several tap hooks here are overridden in
 * SerifSetting.
 */
using UnityEngine;
using System.Collections.Generic;

public class SerifBase : MonoBehaviour
{

	#region Enum

	/// <summary>
	/// Switch for the upper serif paths; a field of this type holds On, its first member, until
	/// code sets it otherwise.
	/// </summary>
	protected enum OnUpSerif
	{
		On,
		OFF,
	}

	protected enum IsEnableConversation
	{
		する,
		しない,
	}

	#endregion


	#region values

	/// <summary>
	/// Index into the parallel conversation lists of the line being shown; SerifCounter advances it
	/// and ResetConversation sets it back to 0.
	/// </summary>
	protected int serifCount;

    public System.Action startConverSationEvent;

	/// <summary>
	/// Callback that shows the next line; AdbanceText does nothing while it is null, which is the
	/// state after ResetConversation.
	/// </summary>
	public System.Action converSation;

	/// <summary>
	/// Run by StageConversation after each line is put on screen; when it is SerifCounter, it
	/// drives the count and ends the conversation.
	/// </summary>
	public System.Action conversationCounter;

	public System.Action serifEventAction;

    /// <summary>
    /// Run by SerifCounter once the last line has been counted, just before the conversation is
    /// reset.
    /// </summary>
    public System.Action serifEndEvent;

	//イベント用というかどのタイミングで何を発動させるか、みたいなやつ
	protected List<int> eventTiming = new List<int>();

    /// <summary>
    /// Maps a line index to an action that SerifCounter runs when that line is counted, which is
    /// after it has been displayed; ResetConversation empties it.
    /// </summary>
    public Dictionary<int, System.Action> eventDictionary = new Dictionary<int, System.Action>();

	protected Serif Serif{get; private set;}

    protected BtnManager BtnManager { get; private set; }

	protected ItemManager ItemManager { get; private set; }

	public GameData GameData{get; private set;}

	protected SerifText CommonSerifData{get; private set;}

    protected SerifText StageSerifData{get; private set;}

	protected int loadingNo {get; set;}

	/// <summary>
	/// Index of the last line of the loaded conversation (line count minus one); SerifCounter
	/// compares serifCount with it to detect the end.
	/// </summary>
	protected int serifLength{get; set;}

	/// <summary>
	/// serifList, charaList, faceTypeList, howShowList and whichShowList are parallel: entry i of
	/// each describes line i of the loaded conversation.
	/// </summary>
	protected List<string> serifList = new List<string>();

	protected List<GameTextData.CharaName> charaList = new List<GameTextData.CharaName>();

	protected List<GameTextData.CharacterType> faceTypeList = new List<GameTextData.CharacterType>();

	protected List<GameTextData.HowCharaShow> howShowList = new List<GameTextData.HowCharaShow>();

	protected List<GameTextData.WhichShow> whichShowList = new List<GameTextData.WhichShow>();

	protected GameTextData.CharaName loadingCharaInfo{get; set;}

	protected GameTextData.CharacterType loadingFaceInfo{get; set;}

    protected GameTextData.HowCharaShow LoadingHowCharaShow { get; set; }

    protected GameTextData.WhichShow LoadingWhichShow { get; set; }

	protected List<string> chooseWord {get; set;}

	protected int insertLength{get; set;}

    

    [SerializeField]
    protected IsEnableConversation 最初の会話を表示するか;

    /// <summary>
    /// Set to OFF while a conversation runs and back to On when it ends; ZoomUpSerifs returns early
    /// while it is OFF.
    /// </summary>
    protected OnUpSerif setModeForGimmic;
    
    protected OnUpSerif setModeForItemUp;

	/// <summary>
	/// Title lists built by LoadSerifTag in the same order as their source arrays, so IndexOf on a
	/// title yields the array index the loaders need; with duplicate titles the first match wins.
	/// </summary>
	private List<string> commonSerifTag = new List<string>();

	private List<string> stageSerifTag = new List<string>();

    private List<string> conversationTag = new List<string>();

    #endregion


    #region MonoBehaviours

    protected virtual void OnEnable()
    {
        
    }

	/// <summary>
	/// Takes the display, button and item managers from the game singleton when it exists, then
	/// loads the text data; Serif must be set before any method here uses it.
	/// </summary>
	protected virtual void Start()
	{
		if (!MyExtention.IsNull(EscapeGameData.EscapeGame.Instance))
		{
			Serif = EscapeGameData.EscapeGame.Instance.Serif;
			BtnManager = EscapeGameData.EscapeGame.Instance.BtnManager;
			ItemManager = EscapeGameData.EscapeGame.Instance.ItemManager;
		}
		LoadSerifData();
	}

    #endregion

    #region --LoadSerifData--

	/// <summary>
	/// Chooses StageSerifData by a fixed priority: the charges-stage flag first, whatever the
	/// scene; then a scene named exactly Opening; then any scene whose name contains Ending;
	/// otherwise the current character's stage. Each branch ends in LoadSerifTag, which needs
	/// CommonSerifData to be assigned here first.
	/// </summary>
	protected virtual void LoadSerifData()
	{
		var sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		GameData = EscapeGameData.EscapeGame.Instance.GameData;
		CommonSerifData = GameData.SerifData.CommomSerif;

		if (EscapeGameData.EscapeGame.isChargesStage)
		{
			LoadChargesStageSerifData();
			return;
		}


		if (sceneName == "Opening")
		{
			LoadOpeningSerifData();
			return;
		}
         
		if (sceneName.Contains("Ending"))
		{
			LoadEndingSerifData();
			return;
		}

		LoadCharaStageSerifData();
	}

	private void LoadChargesStageSerifData()
	{
		// NowStageNo is 1-based, so stage 1 reads element 0.
		StageSerifData = GameData.SerifData.ChargesStageSerif[EscapeGameData.EscapeGame.NowStageNo - 1];
		LoadSerifTag();
    }

	private void LoadOpeningSerifData()
	{
		StageSerifData = GameData.SerifData.OutOfStageSerif[0];
		LoadSerifTag();
	}

	private void LoadEndingSerifData()
	{
		StageSerifData = GameData.SerifData.OutOfStageSerif[1];
		LoadSerifTag();
	}

	private void LoadCharaStageSerifData()
	{
		var stageSerif = GameData.SerifData.StageSerifPerChara;
		// A character name that matches none of the branches below leaves StageSerifData as it was
		// before LoadSerifTag runs.
		var nowChara = EscapeGameData.EscapeGame.WhoStage;
		var stageNumber = EscapeGameData.EscapeGame.NowStageNo - 1;
		if (nowChara == "Garvilia")
		{
			StageSerifData = stageSerif.GarviliaStageSerif.StagePerStorage[stageNumber];
		}
		else if (nowChara == "Ayumi")
		{
			StageSerifData = stageSerif.AyumiStageSerif.StagePerStorage[stageNumber];
		}
		else if (nowChara == "Genta")
		{
            StageSerifData = stageSerif.GentaStageSerif.StagePerStorage[stageNumber];
		}
		else if (nowChara == "Mituhiko")
		{
			StageSerifData = stageSerif.MituhikoStageSerif.StagePerStorage[stageNumber];
		}
		else if (nowChara == "Haibara")
		{
			StageSerifData = stageSerif.HaibaraStageSerif.StagePerStorage[stageNumber];
		}
		LoadSerifTag();
	}

	/// <summary>
	/// Appends titles to the three tag lists without clearing them first.
	/// </summary>
	private void LoadSerifTag()
	{
		for (int i = 0; i < CommonSerifData.ShortTextData.Length; i++)
		{
			commonSerifTag.Add(CommonSerifData.ShortTextData[i].TextTitle);
		}

		for (int i = 0; i < StageSerifData.ShortTextData.Length; i++)
		{
			stageSerifTag.Add(StageSerifData.ShortTextData[i].TextTitle);
		}

		for (int i = 0; i < StageSerifData.Conversation.Length; i++)
		{
			conversationTag.Add(StageSerifData.Conversation[i].SerifTitle);
		}
	}

	#endregion


	#region --Set serif when an event occurs--

	public virtual void SetCharactorsSerif(Transform _hit)
	{
		
	}

    protected virtual void ShihoSerif()
    {
        
    }

	public virtual void RoomPointSerif(string _point)
	{
        Serif.EnableUpSerif(string.Empty);
	}

	public virtual void CallTapPointSerif(string _objectName)
	{
		
	}

    protected virtual void TestFunction()
    {
        Serif.EnableUpSerif("test");
    }
    #endregion

    #region --GimmickUpSerifMethods--

    /// <summary>
    /// Entry point for a zoomed gimmick: returns while setModeForGimmic is OFF or a conversation is
    /// running, and otherwise hands the name to PerGimmicUpSerif.
    /// </summary>
    public virtual void ZoomUpSerifs(string _name)
    {
        if (setModeForGimmic == OnUpSerif.OFF)
        {
            return;
        }

        if (EscapeGameData.EscapeGame.IsConversation)
        {
            return;
        }

        PerGimmicUpSerif(_name);
    }

	/// <summary>
	/// The base version does nothing beyond its guard checks.
	/// </summary>
	protected virtual void PerGimmicUpSerif(string _name)
	{
        if (setModeForItemUp == OnUpSerif.OFF)
        {
            return;
        }

        if (EscapeGameData.EscapeGame.IsConversation)
        {
            return;
        }
	}
	#endregion

	#region --ItemUpSerifMethods--

    /// <summary>
    /// Returns while setModeForItemUp is OFF or a conversation is running; otherwise passes the
    /// name to PerStageItemUpSerif, which repeats the same two checks.
    /// </summary>
    public virtual void ItemUpSerifs(string _name)
    {
        if (setModeForItemUp == OnUpSerif.OFF)
        {
            return;
        }

        if (EscapeGameData.EscapeGame.IsConversation)
        {
            return;
        }

        PerStageItemUpSerif(_name);
    }


	protected virtual void PerStageItemUpSerif(string _name)
	{
        if (setModeForItemUp == OnUpSerif.OFF)
        {
            return;
        }

        if (EscapeGameData.EscapeGame.IsConversation)
        {
            return;
        }
	}
	#endregion


	#region --ConverSationMethods--


	/// <summary>
	/// Advance input: a press while a line is still being typed shows it in full, and the next
	/// press calls converSation for the following line. Nothing happens when no conversation is
	/// set.
	/// </summary>
	public void AdbanceText()
	{
		if (converSation != null)
		{
			if (!Serif.IsCompleteDispText)
			{
                Serif.ShowAllChar();
			}
			else
			{

                converSation();
			}
		}
	}

	/// <summary>
	/// Shows line serifCount from the parallel lists: the display state first through
	/// SendSerifInfo, then the text, then the counter callback. With an empty conversation the
	/// lists are empty, and reading index 0 throws ArgumentOutOfRangeException.
	/// </summary>
	public virtual void StageConversation()
	{
		
        
		var serif = serifList[serifCount];
        var who = charaList[serifCount];
		var faceType = faceTypeList[serifCount];
        var howShow = howShowList[serifCount];
        var whichShow = whichShowList[serifCount];
        SendSerifInfo(howShow, whichShow, who, faceType);
        Serif.SetText(serif);
		if (conversationCounter != null)
        {
			conversationCounter();
        }
	}


	/// <summary>
	/// Counts the line just shown. Example with three lines (serifLength 2): at 0 it switches
	/// gimmick serifs off, runs the start event, calls EnableUpSerif with an empty string, enables
	/// the advance button, runs event 0 and moves to 1. At 1 it runs event 1 and moves to 2. At 2
	/// it runs event 2 and the end event, restores gimmick serifs, disables the button and resets
	/// serifCount to 0.
	/// </summary>
	public virtual void SerifCounter()
	{
		if (serifCount == 0)
		{
			setModeForGimmic = OnUpSerif.OFF;
            if (!MyExtention.IsNull(startConverSationEvent))
            {
                startConverSationEvent();
            }
			Serif.EnableUpSerif(string.Empty);
            Serif.EnabledAdbanceBtn();
		}

		// Keyed by the index of the line already on screen, so an action registered at key n runs
		// after line n is shown; a key mapped to null is skipped.
		if (eventDictionary.ContainsKey(serifCount) && !MyExtention.IsNull(eventDictionary[serifCount]))
		{
			eventDictionary[serifCount]();

		}

        // Reached at the last index; returning here skips the increment, since ResetConversation
        // has already put serifCount back to 0.
        if (serifCount == serifLength)
		{
            if (!MyExtention.IsNull(serifEndEvent))
            {
                serifEndEvent();
            }
			setModeForGimmic = OnUpSerif.On;
            Serif.DisabledAdbanceBtn();
			ResetConversation();
			return;
		}
        serifCount ++;
    }

	/// <summary>
	/// Starts a conversation: stores the display, counter and event callbacks and shows the first
	/// line at once. A null display callback returns before anything is stored. The counter may be
	/// null because StageConversation checks it. Lines must be loaded first, since the first call
	/// reads them immediately.
	/// </summary>
	public void SetConversaion(System.Action _serif, System.Action _counter, System.Action _event = null)
	{
        if (MyExtention.IsNull(_serif))
        {
            return;
        }
		converSation = _serif;
		conversationCounter = _counter;
		serifEventAction = _event;

        converSation();
    }

	/// <summary>
	/// Returns every conversation field to its idle state, including the start and end events and
	/// the event dictionary, so each new conversation has to register these again.
	/// </summary>
	protected void ResetConversation()
	{
		serifCount = 0;
		converSation = null;
		conversationCounter = null;
        startConverSationEvent = null;
        serifEventAction = null;
        serifEndEvent = null;
		eventTiming.Clear();
		serifList.Clear();
		charaList.Clear();
		faceTypeList.Clear();
		howShowList.Clear();
		whichShowList.Clear();
		eventDictionary.Clear();
	}
	#endregion

    #region --Load values--
    /// <summary>
    /// Records which entry and character are being loaded; the character defaults to
    /// CharaName.none.
    /// </summary>
    protected void SetLoadDataPlace(int _no, GameTextData.CharaName _name = GameTextData.CharaName.none)
	{
		loadingNo = _no;
		loadingCharaInfo = _name;
	}

	/// <summary>
	/// Copies conversation _no into the parallel lists and sets serifLength to its last index, so a
	/// single line gives 0. Entries are appended and only ResetConversation empties the lists, so
	/// the lists are expected to be empty here for index i to match serifCount i.
	/// </summary>
	public void LoadStageConversationSerif(int _no)
	{
		loadingNo = _no;

		var conversation = StageSerifData.Conversation[_no];

		serifLength = conversation.longText.Count - 1;

        for (var i = 0; i < conversation.longText.Count; i++)
        {
            serifList.Add(conversation.longText[i].Serif);
			charaList.Add(conversation.longText[i].Chara);
			faceTypeList.Add(conversation.longText[i].Face);
            howShowList.Add(conversation.longText[i].HowCharaShow);
            whichShowList.Add(conversation.longText[i].WhichShow);
        }
	}

	/// <summary>
	/// Same as the index overload, but gets the index from the conversation titles collected by
	/// LoadSerifTag.
	/// </summary>
	public void LoadStageConversationSerif(string _tag)
	{
		loadingNo = conversationTag.IndexOf(_tag);

		Debug.Log("loadingNo is =========================== " + loadingNo);

		var conversation = StageSerifData.Conversation[loadingNo];

		serifLength = conversation.longText.Count - 1;

		for (var i = 0; i < conversation.longText.Count; i++)
		{
			serifList.Add(conversation.longText[i].Serif);
			charaList.Add(conversation.longText[i].Chara);
			faceTypeList.Add(conversation.longText[i].Face);
			howShowList.Add(conversation.longText[i].HowCharaShow);
			whichShowList.Add(conversation.longText[i].WhichShow);
		}
	}

	/// <summary>
	/// Shows one common short line at once: reads its text and display fields at the same index,
	/// sets the display state, then the text.
	/// </summary>
	public void LoadSetCommonShortSerif(int _no)
	{
		var serif = LoadCommomSerif(_no);
		var who = LoadCommomSerifChara(_no);
		var faceType = LoadCommomSerifFace(_no);
        var howShow = LoadCommonSerifHowShow(_no);
        var whichShow = LoadCommonSerifWhichShow(_no);

        SendSerifInfo(howShow, whichShow, who, faceType);
        Serif.SetText(serif);
	}

	/// <summary>
	/// Stage counterpart of LoadSetCommonShortSerif(int), reading StageSerifData instead.
	/// </summary>
	public void LoadSetStageShortSerif(int _no)
	{
		var serif = LoadStageSerif(_no);
		var who = LoadStageSerifChara(_no);
		var faceType = LoadStageSerifFace(_no);

		var howShow = LoadStageSerifHowShow(_no);
		var whichShow = LoadStageSerifWhichShow(_no);

		SendSerifInfo(howShow, whichShow, who, faceType);
		Serif.SetText(serif);
	}

	/// <summary>
	/// Looks the title up in commonSerifTag, whose order matches ShortTextData, then follows the
	/// same steps as the index overload.
	/// </summary>
	public void LoadSetCommonShortSerif(string _tag)
	{
		var targetNumber = commonSerifTag.IndexOf(_tag);

		var serif = LoadCommomSerif(targetNumber);
        var who = LoadCommomSerifChara(targetNumber);
        var faceType = LoadCommomSerifFace(targetNumber);

        var howShow = LoadCommonSerifHowShow(targetNumber);
        var whichShow = LoadCommonSerifWhichShow(targetNumber);

        SendSerifInfo(howShow, whichShow, who, faceType);
        Serif.SetText(serif);
	}

	public void LoadSetStageShortSerif(string _tag)
	{
		var targetNumber = stageSerifTag.IndexOf(_tag);

		var serif = LoadStageSerif(targetNumber);
		var who = LoadStageSerifChara(targetNumber);
		var faceType = LoadStageSerifFace(targetNumber);

		var howShow = LoadStageSerifHowShow(targetNumber);
		var whichShow = LoadStageSerifWhichShow(targetNumber);

		SendSerifInfo(howShow, whichShow, who, faceType);
		Serif.SetText(serif);
	}

	#endregion

    #region --ShortMethod--

    /// <summary>
    /// Copies all four display fields into Serif before calling SetViewState, so the view is
    /// rebuilt from a complete set; the face defaults to Type1.
    /// </summary>
    public void SendSerifInfo(GameTextData.HowCharaShow _how, GameTextData.WhichShow _which, GameTextData.CharaName _name, GameTextData.CharacterType _faceType = GameTextData.CharacterType.Type1)
    {
        Serif.HowCharaShow = _how;
        Serif.WhichShow = _which;
        Serif.Who = _name;
        Serif.CharaType = _faceType;
        Serif.SetViewState();
    }

	protected string LoadCommomSerif(int _no)
    {
        return CommonSerifData.ShortTextData[_no].Serif;
    }

    protected GameTextData.CharaName LoadCommomSerifChara(int _no)
    {
        return CommonSerifData.ShortTextData[_no].Chara;
    }

    protected GameTextData.CharacterType LoadCommomSerifFace(int _no)
    {
        return CommonSerifData.ShortTextData[_no].Face;
    }

    protected GameTextData.HowCharaShow LoadCommonSerifHowShow(int _no)
    {
        return CommonSerifData.ShortTextData[_no].HowCharaShow;
    }

    protected GameTextData.WhichShow LoadCommonSerifWhichShow(int _no)
    {
        return CommonSerifData.ShortTextData[_no].WhichShow;
    }


    /// <summary>
    /// Conversation readers take the conversation index first and the line index within that
    /// conversation second.
    /// </summary>
    protected string LoadCommonConversation(int _oneNo, int _twoNo)
    {
        return CommonSerifData.Conversation[_oneNo].longText[_twoNo].Serif;
    }

    protected GameTextData.CharaName LoadCommonConversationChara(int _oneNo, int _twoNo)
    {
        return CommonSerifData.Conversation[_oneNo].longText[_twoNo].Chara;
    }

    protected GameTextData.CharacterType LoadCommonConversationFace(int _oneNo, int _twoNo)
    {
        return CommonSerifData.Conversation[_oneNo].longText[_twoNo].Face;
    }

    protected GameTextData.HowCharaShow LoadCommonConversationHowShow(int _oneNo, int _twoNo)
    {
        return CommonSerifData.Conversation[_oneNo].longText[_twoNo].HowCharaShow;
    }

    protected GameTextData.WhichShow LoadCommonConversationWhichShow(int _oneNo, int _twoNo)
    {
        return CommonSerifData.Conversation[_oneNo].longText[_twoNo].WhichShow;
    }

    /// <summary>
    /// Stage readers mirror the common ones but read StageSerifData, which depends on the stage
    /// chosen in LoadSerifData.
    /// </summary>
    protected string LoadStageSerif(int _no)
    {
        return StageSerifData.ShortTextData[_no].Serif;
    }

    protected GameTextData.CharaName LoadStageSerifChara(int _no)
    {
        return StageSerifData.ShortTextData[_no].Chara;
    }

    protected GameTextData.CharacterType LoadStageSerifFace(int _no)
    {
        return StageSerifData.ShortTextData[_no].Face;
    }

    protected GameTextData.HowCharaShow LoadStageSerifHowShow(int _no)
    {
        return StageSerifData.ShortTextData[_no].HowCharaShow;
    }

    protected GameTextData.WhichShow LoadStageSerifWhichShow(int _no)
    {
        return StageSerifData.ShortTextData[_no].WhichShow;
    }

    protected string LoadStageConversation(int _oneNo, int _twoNo)
    {
        return StageSerifData.Conversation[_oneNo].longText[_twoNo].Serif;
    }

    protected GameTextData.CharaName LoadStageConversationChara(int _oneNo, int _twoNo)
    {
        return StageSerifData.Conversation[_oneNo].longText[_twoNo].Chara;
    }

    protected GameTextData.CharacterType LoadStageConversationFace(int _oneNo, int _twoNo)
    {
        return StageSerifData.Conversation[_oneNo].longText[_twoNo].Face;
    }

    protected GameTextData.HowCharaShow LoadStageConversationHowShow(int _oneNo, int _twoNo)
    {
        return StageSerifData.Conversation[_oneNo].longText[_twoNo].HowCharaShow;
    }

    protected GameTextData.WhichShow LoadStageConversationWhichShow(int _oneNo, int _twoNo)
    {
        return StageSerifData.Conversation[_oneNo].longText[_twoNo].WhichShow;
    }
    #endregion

}
