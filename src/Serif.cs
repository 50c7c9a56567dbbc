/*
 * Runs the dialogue text window and the two-sided character portraits. Start connects to the
 * EscapeGame singleton's managers and hooks ClassPerUpdate into the player update delegate, so
 * text can advance every frame. When the display mode is the typewriter mode, SetText saves the
 * line and its start time, and TextUpdate shows a growing prefix of it. SetViewState picks which
 * portrait and name plate slots appear and highlights the speaker. EnableUpSerif, DisableSerif and
 * TextWindowViewControler keep the EscapeGame window flags, the button states, the screen filter
 * and the text collider in step.
 */
using System.Collections.Generic;
using EscapeGameData;
using UnityEngine;

public class Serif : MonoBehaviour
{
    public GameObject words;

    // キャラの立ち絵を持つためのリストを作る
    [SerializeField]
    List<Character> character = new List<Character>();

	[SerializeField]
	List<NamePlate> namePlate = new List<NamePlate>();

   [SerializeField]
   UILabel wordsText;

   [SerializeField]
   GameTextData.TextDispMode textDispMode;

    /// <summary>
    /// Total seconds the current line takes to fully appear; ShowAllChar sets it to 0 to show the
    /// rest at once.
    /// </summary>
    float timeShowDisp;

    /// <summary>
    /// 1文字を表示させる為の時間(秒)
    /// </summary>
    [Range(0.001f, 0.3f)]
    [SerializeField]
    float intervalCharacterDisp;

   /// <summary>
   /// 文字送りモードかどうか
   /// </summary>
    bool isInterValMode;

    string[] characterNameList =
    {
            "garvilia, haibara","genta","mituhiko","ayumi","agasa",string.Empty
    };

	string[] nameList =
    {
            "コナン","灰原","元太","光彦","歩美","博士"
    };

    /// <summary>
    /// 台詞を鳴らす数秒前にはキャラが画面に映ってて欲しいのでそれ用のディレゲート
    /// </summary>
    public event System.Action onShowCharacter = delegate { };

	/// <summary>
	/// Raised at the end of DisableSerif once the window is actually closed; the empty default
	/// delegate lets it be called with no subscribers.
	/// </summary>
	public event System.Action onCloseTextWindow = delegate { };

    public UILabel WordsText
    {
        get
        {
            return wordsText;
        }
    }

	protected BtnManager BtnManager { get; set; }

    protected ItemManager ItemManager { get; set; }

	protected GameManager GameManager { get; set; }

	protected UIManager UIManager { get; private set; }

	public GameTextData.TextDispMode TextDispMode
	{
		get
		{
			return textDispMode;
		}
	}

	public GameTextData.HowCharaShow HowCharaShow { get; set; }

	public GameTextData.WhichShow WhichShow { get; set; }

	public GameTextData.CharaName Who { get; set; }

	public GameTextData.CharacterType CharaType { get; set; }

	public string CharaSerif { get; set; }

	/// <summary>
	/// Length of the current line, set only when a non-blank line is given in typewriter mode.
	/// </summary>
	int CharLength { get; set; }

	float TimeElapsed { get; set; }

	int NowDispCharNo { get; set; }

	/// <summary>
	/// Number of characters shown at the last label write, so the label is only rewritten when the
	/// count changes.
	/// </summary>
	int LastUpdateCharaNo { get;  set; }

	/// <summary>
	/// セリフの文字を全部出しきってるかどうか
	/// </summary>
    public bool IsCompleteDispText
    {
        get
        {
			// True once the full display time has passed since the line started; in instant mode
			// it depends only on the last timing values.
			return Time.time > TimeElapsed + timeShowDisp;
        }
    }

	bool IsInterValMode
	{
		get { return TextDispMode == GameTextData.TextDispMode.文字送り表示; }
	}

	public bool isOnSerif { get; private set; }

	void Awake()
	{
		Singleton<EscapeGame>.Instance.Serif = this;
	}

    void Start()
    {
        if (!MyExtention.IsNull<EscapeGame>(Singleton<EscapeGame>.Instance))
        {
			UIManager = Singleton<EscapeGame>.Instance.UIManager;
			BtnManager = Singleton<EscapeGame>.Instance.BtnManager;
            ItemManager = Singleton<EscapeGame>.Instance.ItemManager;
        }

        if (Singleton<GameManager>.Instance != null)
		{
			GameManager = Singleton<GameManager>.Instance;
		}

        // Update comes through the player action delegate, so text only advances while that
        // delegate is being called.
        Singleton<EscapeGame>.Instance.PlayerAction.updateDelegate += ClassPerUpdate;

        // The mode is cached once here; changing textDispMode later has no effect on SetText or
        // ClassPerUpdate.
        isInterValMode = IsInterValMode;

        // Sends the label's text from the scene through SetText, so in typewriter mode it starts
        // typing out from empty.
        SetText( WordsText.text );

        words.SetActive( false );
    }

    #region Serif

	public void ClassPerUpdate()
	{
		if(isInterValMode)
		{
			// Example: a 20-character line at 0.05 s per character takes 1 s, so 0.5 s after the
			// start 10 characters are shown; the ratio is clamped to 1, so later updates keep the
			// full line.
			TextUpdate();
		}
	}

	public void SetText(string _text)
	{
        // The label is cleared first, so in typewriter mode the line starts empty and TextUpdate
        // fills it in.
        wordsText.text = string.Empty;
		CharaSerif = _text;

        if (isInterValMode)
		{
			// セリフのテキストが空じゃないとき
			var isNotBlank = _text != string.Empty | _text != string.Empty;
			// For blank text the length and timing stay as they were for the previous line.
			if (isNotBlank)
			{
				// 初期化処理
				CharLength = CharaSerif.Length;
				// Starts the timer from Time.time, for example 30 characters at 0.02 s each give
				// timeShowDisp 0.6 s.
				InitTextTimeAndCount();
			}
			return;
		}
		wordsText.text = CharaSerif;
	}

	void InitTextTimeAndCount()
	{
		// 全文字に対する表示時間
		timeShowDisp = CharLength * intervalCharacterDisp;
		// どれだけ時間が経ったか計測
		TimeElapsed = Time.time;

		// 表示されている最後の文字位置
		LastUpdateCharaNo = 0;
	}

    /// <summary>
    /// 文字送りでの表示が必要な場合に呼び出す
    /// </summary>
    void TextUpdate()
    {
        // 表示文字の総数との割合（0～1）
		NowDispCharNo = (int)(Mathf.Clamp01((Time.time - TimeElapsed) / timeShowDisp) * CharLength);

        // 直前の更新で加算された文字数と比較
        // 減っている時は処理しない、ゼロを指定した場合のエラーも防ぐ
		if (NowDispCharNo != LastUpdateCharaNo && NowDispCharNo >= 0)
        {
            // 前方から指定の数だけ文字を取得し、代入する
			WordsText.text = CharaSerif.Substring(0, NowDispCharNo);
            // Remembered so the next update only writes when the count has changed.
            LastUpdateCharaNo = NowDispCharNo;
        }
    }

    /// <summary>
    /// With zero duration, any time that has passed divides to positive infinity and clamps to 1,
    /// so the next TextUpdate shows the whole line and IsCompleteDispText becomes true.
    /// </summary>
    public void ShowAllChar()
    {
        timeShowDisp = 0.0f;
    }

    #endregion

    #region 立ち絵の表示とか
    public void SetViewState()
    {
        SetVisivbleCharacterState();

        // Fired after the portraits are set so listeners can react once the character is on
        // screen.
        onShowCharacter();
    }

    void SetVisivbleCharacterState()
    {
		if (HowCharaShow == GameTextData.HowCharaShow.両方)
		{
			ShowCharacterBoth();
		}
		else if (HowCharaShow == GameTextData.HowCharaShow.左のみ)
		{
			ShowCharacterLeftOnly();
		}
		else if (HowCharaShow == GameTextData.HowCharaShow.右のみ)
		{
			ShowCharacterRightOnly();
		}
		else if (HowCharaShow == GameTextData.HowCharaShow.非表示)
		{
			HideCharacterBoth();
		}

        // Runs after the visibility choice so the speaker's image, plate and highlight are applied
        // on the chosen side; nothing happens when portraits are hidden.
        LeftOrRight();
    }

    void ShowCharacterBoth()
    {
	    character.ForEach
            (t => t.ShowCharacter());

		namePlate.ForEach
            (t => t.ShowPlate());
    }

    void ShowCharacterLeftOnly()
    {
        // Index 0 is the left slot and index 1 the right, for both portraits and name plates.
        character[0].ShowCharacter();
        character[1].HideCharacter();

		namePlate[0].ShowPlate();
		namePlate[1].HidePlate();
    }

    void ShowCharacterRightOnly()
    {
        character[1].ShowCharacter();
        character[0].HideCharacter();

		namePlate[1].ShowPlate();
		namePlate[0].HidePlate();
    }

    void HideCharacterBoth()
    {
	    character.ForEach
            (t => t.HideCharacter()
            );

		namePlate.ForEach
            (t => t.HidePlate()
            );
    }

    void LeftOrRight()
    {
        if (HowCharaShow == GameTextData.HowCharaShow.非表示)
        {
            return;
        }

		if (WhichShow == GameTextData.WhichShow.左)
		{
			SetLeftCharacterImage();
		}
		else if (WhichShow == GameTextData.WhichShow.右)
		{
			SetRightCharacterImage();
		}
    }

	void SetCharacterImageOnCharge()
	{
        SetLeftCharacterImage();
        SetRightCharacterImage();
    }

    void SetLeftCharacterImage()
    {
        character[0].CharacterDifine = Who;
		// A none speaker still gets assigned to the left portrait, but its name plate and
		// highlight are left unchanged.
		if (Who == GameTextData.CharaName.none)
		{
			return;
		}
		SetLeftNamePlate();

		SetWhiteLeft();
		SetGrayRight();
    }

    void SetRightCharacterImage()
    {
        character[1].CharacterDifine = Who;
		SetRightNamePlate();

		SetWhiteRight();
		SetGrayLeft();
    }

    void SetGrayLeft()
    {
        // Tinting is skipped for inactive portraits, so a hidden side stays untouched.
        if (character[0].ActiveSelf())
        {
            character[0].Gray();
        }
    }

    void SetGrayRight()
    {
        if (character[1].ActiveSelf())
        {
            character[1].Gray();
        }
    }

    void SetWhiteLeft()
    {
        if (character[0].ActiveSelf())
		{
			character[0].White();
		}
    }

    void SetWhiteRight()
    {
        if (character[1].ActiveSelf())
        {
            character[1].White();
        }
    }

    void SetLeftNamePlate()
    {
		// The CharaName ordinal indexes nameList directly, so the enum order must match the names
		// listed.
		int num = (int)Who;
		namePlate[0].ShowPlate();
		namePlate[0].NameText = nameList[num];
		namePlate[1].HidePlate();
	}

	void SetRightNamePlate()
	{
		int num = (int)Who;
		namePlate[1].ShowPlate();
		namePlate[1].NameText = nameList[num];
		namePlate[0].HidePlate();
    }

    #endregion

	#region テキストウィンドウの制御
	/// <summary>
	/// WindowSettingから呼び出す
	/// </summary>
	/// <param name="_text"></param>
	public void EnableUpSerif(string _text = "")
    {
		// Sets the text-window flag first, because BtnSetter called from ShowTextWindow reads the
		// EscapeGame state.
		EscapeGame.TextWindowOn();

        // 全てのボタン無効化
        BtnManager.DisableBtns();

        // ウィンドウの無効化を解除
        UIManager.wordsCollider.VailCollider();

        ShowTextWindow();

		// もし受け渡されたテキストが空文字じゃなかったら、それに変更する
		if (_text == string.Empty)
        {
            // With the default empty argument the window reopens with the text it already had.
            return;
        }

        SetText( _text );
    }

    bool IsCheckTextWindowViewState()
    {
        // Uses | instead of ||, so both flags are always read; the window stays up while either
        // one is true.
        var isPopupWindow = EscapeGame.IsConversation | EscapeGame.IsShowTextWindow;
        return isPopupWindow;
    }

    public void TextWindowViewControler()
    {
        if (IsCheckTextWindowViewState())
        {
            ShowTextWindow();
        }
        else if (words.activeSelf)
        {
            HideTextWindow();
        }
    }

    void ShowTextWindow()
    {
		UIManager.UpScreenFilterOn();
		if (!words.activeSelf)
        {
            words.SetActive(true);
        }

        // Buttons are recomputed after every show or hide so they match the new window state.
        BtnManager.BtnSetter();
    }

    void HideTextWindow()
    {
		UIManager.UpScreenFilterOff();
		if (words.activeSelf)
        {
            words.SetActive(false);
        }

        BtnManager.BtnSetter();
    }
		
	public void AdbanceText()
	{
		Singleton<EscapeGame>.Instance.SerifSetting.AdbanceText();
	}

	public void EnabledAdbanceBtn()
	{
		// While a conversation is advancing, the item box is protected and buttons are refreshed
		// under the conversation flag.
		ItemManager.EnableItemBoxProtect();
		EscapeGame.ConversationOn();
		BtnManager.BtnSetter();
	}

	public void DisabledAdbanceBtn()
	{
		ItemManager.DisableItemBoxProtect();
		EscapeGame.ConversationOff();
        BtnManager.BtnSetter();
	}

	/// <summary>
	/// テキスト閉じるとき実行
	/// </summary>
	public void DisableSerif()
	{
	    // Returns at once if the window is already flagged closed, so repeated calls neither hide
	    // it again nor raise onCloseTextWindow.
	    var isNotShow = !EscapeGame.IsShowTextWindow;
        if (isNotShow)
        {
            return;
        }

        EscapeGame.TextWindowOff();

		// ウィンドウを閉じてほしいのでシーン上フィルターとウィンドウを隠す
		HideTextWindow();

		// 背景で選択としてオブジェクトをサーチしない様に、呼応してしまうからコライダー切る
		UIManager.wordsCollider.InVailCollider();

		onCloseTextWindow();
	}

	#endregion
}
