/*
 * Routes taps on the on-screen buttons (the action button, menu button, zoom-close buttons and
 * room arrows) to the text, zoom and room systems, and keeps the action button's visibility and
 * label in step with the static EscapeGame flags. Awake registers this instance with the
 * EscapeGame singleton and reads tuning values from PlayerPrefs. Start then caches the other
 * managers from that singleton, so handlers that use the cached properties need Start to have run
 * first. Opening the menu hides and locks the buttons. Closing it unlocks them, may show an
 * interstitial ad, and recomputes the action button through BtnSetter.
 */
using UnityEngine;
using System;

using EscapeGameData;

public class BtnManager : MonoBehaviour {
	
	// ======================================================================
	#region	MonoBehaviourのメソッド
	
	#region プロパティ
	
	[SerializeField] UI2DSprite	btnMenu;
	[SerializeField] UIAnchor	bottomUi;
	[SerializeField] UI2DSprite uiActionBtn;
	[SerializeField] UILabel	uiActionBtnLabel;
	/// <summary>
	/// Percent chance of an interstitial when the menu closes, read from "inter_rate_menu". It is
	/// compared with Random.Range(0, 100), so 30 shows an ad on rolls 0–29, about 30% of closes,
	/// and 0 turns interstitials off.
	/// </summary>
	int adShowRate = 0;

	Serif		Serif 		{ get; set; }
	UIManager	UIManager 		{ get; set; }
	ItemManager ItemManager 	{ get; set; }
	GameManager GameManager 	{ get; set; }
	UpScreen	UpScreen		{ get; set; }
	
	public UI2DSprite BtnMenu{
		get{ return btnMenu; }
	}
	
	public UI2DSprite UIActionBtn{
		get{ return uiActionBtn; }
	}
	
	public UILabel UIActionBtnLabel{
		get{ return uiActionBtnLabel; }
	}
	
	/// <summary>
	/// True only while a plain zoom view is the topmost layer, with no item zoom, text window or
	/// conversation over it.
	/// </summary>
	private static bool IsHideUpScreenState{
		get{
			bool isHideUpScreenState = EscapeGame.IsUpNow & !EscapeGame.IsItemUpNow & !EscapeGame.IsShowTextWindow & !EscapeGame.IsConversation;
			return isHideUpScreenState;
		}
	}

	/// <summary>
	/// True while an item zoom is open and no text window or conversation covers it.
	/// </summary>
	private static bool IsHideItemUpState{
		get{
			bool isHideItemUpState = EscapeGame.IsItemUpNow & !EscapeGame.IsShowTextWindow & !EscapeGame.IsConversation;
			return isHideItemUpState;
		}
	}

	/// <summary>
	/// A running conversation is excluded so that OnPressUIActionBtn advances the conversation
	/// instead of closing the window.
	/// </summary>
	private static bool IsHideTextWindowState{
		get{
			bool isHideTextWindowState = EscapeGame.IsShowTextWindow & !EscapeGame.IsConversation;
			return isHideTextWindowState;
		}
	}

	#endregion プロパティ

	#region イベントメソッド

	void Awake(){
		// Registering in Awake lets other objects reach this manager through the singleton from
		// their own Start.
		Singleton<EscapeGame>.Instance.BtnManager = this;
		adShowRate = PlayerPrefs.GetInt( "inter_rate_menu", 0 );
		// The action button's height comes from "bottom_btn_size" and falls back to 65 when the
		// key is absent.
		SetBottomUIButtonSize();
	}

	void Start(){
		// If this check fails, the cached properties stay null, and every handler that reads them
		// depends on them being set here.
		if( !Singleton<EscapeGame>.Instance.IsNull() ){
			Serif = Singleton<EscapeGame>.Instance.Serif;
			ItemManager = Singleton<EscapeGame>.Instance.ItemManager;
			UIManager = Singleton<EscapeGame>.Instance.UIManager;
			UpScreen = Singleton<EscapeGame>.Instance.UpScreen;
			GameManager = Singleton<EscapeGame>.Instance.GameManager;
		}
		// The button starts hidden until BtnSetter sees a zoom, text window or conversation.
		this.HideUIActionBtn();
	}

	void SetBottomUIButtonSize(){
		int height = PlayerPrefs.GetInt( "bottom_btn_size", 65 );
		uiActionBtn.height = height;
	}

	#endregion イベントメソッド

	#region メソッド

	public void ShowUIActionBtn(){
		if( !uiActionBtn.ActiveSelf() ){
			uiActionBtn.SetActive( true );
		}
	}
	
	public void HideUIActionBtn(){
		if( uiActionBtn.ActiveSelf() ){
			uiActionBtn.SetActive( false );
		}
	}
	
	/// <summary>
	/// Checks layers from the top down and acts only on the first match. Example: an item zoom with
	/// a text window over it closes the text window on the first press and the item zoom on the
	/// second.
	/// </summary>
	public void OnPressUIActionBtn(){
		if( EscapeGame.IsConversation ){
			Singleton<EscapeGame>.Instance.SerifSetting.AdbanceText();
			return;
		}
		if( IsHideTextWindowState ){
			Serif.DisableSerif();
			return;
		}
		if( IsHideItemUpState ){
			UpScreen.HideItemUp();
			return;
		}
		if( IsHideUpScreenState ){
			UpScreen.HideUpScreen();
			return;
		}
	}
	
	/// <summary>
	/// While text is still revealing, a press only completes it; a later press closes any zoom and
	/// the text window, then refreshes the buttons.
	/// </summary>
	public void OnPressWordsClose(){
		if( !Serif.IsCompleteDispText ){
			Serif.ShowAllChar();	
			return;
		}
		EscapeGame.ZoomOutAdSetting();
		this.CloseUpGimmic();
		Serif.DisableSerif();
		BtnSetter();
	}
	
	private void CloseUpGimmic(){
		bool isUpGimmic = EscapeGame.IsUpNow | EscapeGame.IsItemUpNow;
		if (isUpGimmic){
			Singleton<EscapeGame>.Instance.UpScreen.HideAllUpScreen();
		}
	}
	
	public void OnPressZoomCloseBtn(){
		if( !Singleton<EscapeGame>.Instance.IsNull() ){
			Singleton<EscapeGame>.Instance.UIManager.OneTimeFilter(0.2f);
			Singleton<EscapeGame>.Instance.UpScreen.HideUpScreen();
		}	
	}
	
	public void OnPressItemZoomCloseBtn(){
		if( !Singleton<EscapeGame>.Instance.IsNull() ){
			Singleton<EscapeGame>.Instance.UIManager.OneTimeFilter(0.2f);
			Singleton<EscapeGame>.Instance.UpScreen.HideItemUp();
		}	
	}

	public void OnPressLeftArrow(){
		if( !Singleton<EscapeGame>.Instance.Room.IsNull() ){
			Singleton<EscapeGame>.Instance.Room.ArrowMove( "Left" );
		}
	}
	
	public void OnPressRightArrow(){
		if( !Singleton<EscapeGame>.Instance.Room.IsNull() ){
			Singleton<EscapeGame>.Instance.Room.ArrowMove( "Right" );
		}
	}


	/// <summary>
	/// Shows the action button when a zoom, item zoom, text window or conversation is active, and
	/// hides it when none is, then refreshes its label.
	/// </summary>
	public void BtnSetter(){
		string nowSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		bool						 isEnableBtnInRoomScene = !EscapeGame.IsInStage & ( nowSceneName != "Opening" | !nowSceneName.Contains( "Ending" ) );
		bool 						 isUpGimmic = EscapeGame.IsUpNow;
		bool						 isItemUpGimmic = EscapeGame.IsItemUpNow;
		bool 						 isShowTextWindow = EscapeGame.IsShowTextWindow | EscapeGame.IsConversation;
		bool 						 isHideBtns = !isUpGimmic & !isItemUpGimmic & !EscapeGame.IsShowTextWindow & !EscapeGame.IsConversation;
		
		if( isUpGimmic || isItemUpGimmic || isShowTextWindow ){
			this.ShowUIActionBtn();
		}else if( isHideBtns ){
			this.HideUIActionBtn();
		}
		UpdateUIActionBtnLabel();
	}

	/// <summary>
	/// Label priority is zoom or item zoom first, then conversation, then text window; with none
	/// active the label becomes empty.
	/// </summary>
	public void UpdateUIActionBtnLabel(){
		string uiActionBtnLabelTitle = string.Empty;
		if( EscapeGame.IsUpNow | EscapeGame.IsItemUpNow ){
			uiActionBtnLabelTitle = "閉じる";
		}else if( EscapeGame.IsConversation ){
			uiActionBtnLabelTitle = "タップ";
		}else if( EscapeGame.IsShowTextWindow ){
			uiActionBtnLabelTitle = "閉じる";
		}
		uiActionBtnLabel.text = uiActionBtnLabelTitle;
	}

	public void DisableBtns(){
		if( uiActionBtn.ActiveSelf() ){
			uiActionBtn.SetActive( false );
		}
	}
	
	static bool IsShowStateZoomCloseBtn(){
		return EscapeGame.IsUpNow;
	}
	
	static bool IsShowStateItemZoomCloseBtn(){
		if( EscapeGame.IsConversation ){ return false; }
		return EscapeGame.IsItemUpNow;
	}
	
	static bool IsShowStateWordCloseBtn(){
		bool isShowState = Singleton<EscapeGame>.Instance.Serif.isOnSerif & !EscapeGame.IsUpNow & !EscapeGame.IsItemUpNow;
		return isShowState;
	}
	
	public void OnOpenMenu(){
		MenuDisp( true );
		Singleton<EscapeGame>.Instance.Effet.BlurSwitch( true );
		EscapeGame.MenuOn();
	}
	
	public void OnCloseMenu(){
		MenuDisp( false );
		Singleton<EscapeGame>.Instance.Effet.BlurSwitch( false );
		EscapeGame.MenuOff();
	}

	public bool isEnableMenu{
		get;
		private set;
	}

	/// <summary>
	/// Returns without an ad for charged players, banner-only mode (AdShowMode.上下バナーのみ), charged
	/// stages, a missing AdManager, or a rate of 0; otherwise it rolls against adShowRate.
	/// </summary>
	private void ShowInterstitialAd(){
		if( EscapeGame.isCharged ){ return; }
		if( Singleton<EscapeGame>.Instance.AdShowMode == AdShowMode.上下バナーのみ ){ return; }
		if( EscapeGame.isChargesStage ){ return; }
		if( Singleton<AdManager>.Instance.IsNull() ){ return; }

		if( adShowRate == 0 ){ return; }
		int randomInt = UnityEngine.Random.Range( 0, 100 );
		if( randomInt < adShowRate ){
			Singleton<AdManager>.Instance.NendInterstitialShow();
		}
	}

	/// <summary>
	/// Both branches set isEnableMenu, toggle the menu collider and object, and play the button
	/// sound. Opening hides the banner, hides the action button, enables the defence collider and
	/// locks the menu button. Closing shows the game ad, restores filters, may show an interstitial
	/// and recomputes the action button.
	/// </summary>
	private void MenuDisp(bool _disp){
		UIManager.menuCollider.GetComponent<Collider>().enabled = _disp;	
		UIManager.menu.SetActive(_disp);
		AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
		
		if(_disp){	//----Openの場合
			isEnableMenu = _disp;
			if ( AdManager.IsAd & !EscapeGame.isChargesStage ){
				Singleton<AdManager>.Instance.BannerHide(string.Empty);
			}
			this.DisableBtns();
			Serif.TextWindowViewControler();
			if( !Singleton<EscapeGame>.Instance.UIManager.IsNull() ){
				Singleton<EscapeGame>.Instance.UIManager.defenceCollier.VailCollider();
			}
			btnMenu.InVailCollider();
		}else{		//----Close時
			isEnableMenu = _disp;
			this.GameManager.ShowGameAd();
			// The menu button's collider returns after 0.2 seconds; Invoke finds the method by its
			// string name, so renaming EnableMenuBtn stops this call.
			Invoke ("EnableMenuBtn", 0.2f);
			SetStateWithCloseMenu();

			Serif.TextWindowViewControler();
			ShowInterstitialAd();
			BtnSetter();
		}
	}

	/// <summary>
	/// The filter is kept while a zoom or item zoom is still open, so closing the menu over a zoom
	/// leaves that view's dimming in place.
	/// </summary>
	private void SetStateWithCloseMenu(){
		bool isUpGimmicNow = EscapeGame.IsUpNow | EscapeGame.IsItemUpNow;
		if( !isUpGimmicNow ){
			Singleton<EscapeGame>.Instance.UIManager.FilterOff();
		}
	}

	private void EnableMenuBtn(){
		btnMenu.VailCollider();
	}

	/// <summary>
	/// Acts only while the action button is active, so a hidden button is left untouched.
	/// </summary>
	public void InVaildBtns(){
		if( uiActionBtn.ActiveSelf() ){ 
			uiActionBtn.Invaild();
		}
	}
	
	public void VaildBtns(){
		if( uiActionBtn.ActiveSelf() ){ 
			this.uiActionBtn.Vaild();
		}
	}
	
	/// <summary>
	/// Locks the action button, the item box and the menu button together; VailUIBtns undoes all
	/// three.
	/// </summary>
	public void InVailUIBtns(){
		this.InVaildBtns();
		this.ItemManager.EnableItemBoxProtect();
		this.btnMenu.Invaild();
	}
	
	public void VailUIBtns(){
		this.VaildBtns();
		this.ItemManager.DisableItemBoxProtect();
		this.btnMenu.Vaild();
	}
	
	#endregion メソッド
	
	#endregion MonoBehaviourのメソッド
}
