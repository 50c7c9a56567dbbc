/*
 * Picks an ad network for each slot from stored preference strings, then creates one child
 * GameObject for each configured ad and keys it by its setting name, so later Show and Hide calls
 * can reach one ad by tag or all of them with an empty tag. Init is the entry point: it reads the
 * on/off switch and the mode strings, reads the per-network parameter blocks from the serialized
 * AdSetting, and only then builds the views, because every build step reads those fields. For
 * rectangles and icons drawn over the screen, margins are first computed from the render boxes of
 * AdSpriteBase children, then handed to the views as they are created. Full-screen ads record
 * their readiness in isinterinit, and the static IsExclusion flag lets one opt-out cancel the next
 * full-screen show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NendUnityPlugin;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;

/// <summary>
/// The dictionaries below hold the created views. Each is filled during Init, and afterwards only
/// the Show and Hide methods read it.
/// </summary>
public class AdManager : Singleton<AdManager>
{
	/// <summary>
	/// Keys are the setting entry names, which are the tags that Show and Hide compare against.
	/// When two entries share a name, only the first view is stored; the later one is still created
	/// as a child but cannot be reached by tag.
	/// </summary>
	private Dictionary<string, NendAdBanner> nendbanner_list = new Dictionary<string, NendAdBanner>();
	/// <summary>
	/// Nend rectangles are also NendAdBanner components. They are kept apart from banners so that
	/// RectangleShow and BannerShow act on separate sets.
	/// </summary>
	private Dictionary<string, NendAdBanner> nendrectangle_list = new Dictionary<string, NendAdBanner>();
	private Dictionary<string, NendAdIcon> nendicon_list = new Dictionary<string, NendAdIcon>();

	private Dictionary<string, ImobileAdBanner> imobilebanner_list = new Dictionary<string, ImobileAdBanner>();
	private Dictionary<string, ImobileAdBanner> imobilerectangle_list = new Dictionary<string, ImobileAdBanner>();

	private Dictionary<string, AdWebViewBanner> webviewbanner_list = new Dictionary<string, AdWebViewBanner>();
	private Dictionary<string, AdWebViewBanner> webviewrectangle_list = new Dictionary<string, AdWebViewBanner>();
	private Dictionary<string, AdWebViewIcon> webviewicon_list = new Dictionary<string, AdWebViewIcon>();

	/// <summary>
	/// AdSettingLoad reads the Nend, Imobile, WebView and Appp blocks from this asset, so it must
	/// be assigned before Init runs.
	/// </summary>
	[SerializeField] private AdSetting setting;

	/// <summary>
	/// Assigned only in AdSettingLoad. Every Init and Create method reads these fields, so they are
	/// unset until that call.
	/// </summary>
	private AdSetting.Nend nenddata;
	private AdSetting.Imobile imobiledata;
	private AdSetting.WebView webviewdata;

	#region Flags

	/// <summary>
	/// インタースティシャル広告の初期化フラグ
	/// </summary>
	[Flags]
	enum InterFlag : int
	{
		/// <summary>
		/// The values are powers of two, so several readiness bits combine in one value. For
		/// example, Nend and GoodAd both ready gives 1 | 8 = 9.
		/// </summary>
		Nend = 1,
		Imobile = 2,
		ImobilePop = 4,
		GoodAd = 8,
	}
	/// <summary>
	/// Holds the readiness bits for full-screen ads. Load callbacks or init methods set them, and
	/// each Show method tests its own bit; nothing in this class clears them.
	/// </summary>
	[EnumFlags]
	private InterFlag isinterinit;


	#endregion

	public AdSetting AdSettings { get { return setting; } }
	public Camera AdCamera { get; private set; }
	public tk2dCamera Camera2D { get; private set; }

	/// <summary>
	/// Static, so it can be read without the instance. Each Init sets it from the adenable
	/// preference.
	/// </summary>
	public static bool IsAd { get; private set; } 

	public AdType.AdBannerType BannerType { get; private set; }
	public AdType.AdBannerType TopBannerType { get; private set; }
	public AdType.AdRectangleType RectangleType { get; private set; }
	/// <summary>
	/// A static one-shot skip. MoreAppShow sets it, and the next Nend, GoodAd or i-mobile
	/// full-screen show that reaches its check clears it and returns without showing anything.
	/// </summary>
	public static bool IsExclusion { get; set; }

	public AdType.AdIconType IconType { get; private set; }

	public AdType.AdWallType WallType { get; private set; }

	/// <summary>
	/// Holds the key pair passed to NendAdInterstitial.Load. NendInterstitialShow reuses spotID, so
	/// both methods depend on what init stored here.
	/// </summary>
	struct InterID
	{
		public string apiKey;
		public string spotID;
	}

	/// <summary>
	/// Stops Awake from running Init again when Init was already called directly.
	/// </summary>
	private bool isinit = false;
	private InterID interid;
	/// <summary>
	/// Actions that the GoodAd movie and failure handlers invoke. Any action left null is skipped.
	/// </summary>
	public GoodAdCallBack goodAdCallBack;
	//Appp用
	private AdSetting.ApppInfo apppdata;

	//Imobile
	#region Imobile

	ImobileAdFullScreen inter;
	ImobileAdFullScreen textpop;

	ImobileAdFullScreen wall;
	/// <summary>
	/// ImobileWallShow returns early until ImobileWallInit has created the wall object.
	/// </summary>
	private bool wallinit = false;

	#endregion

	public AdType.AdInterstitialType InterstitialType { get; private set; }
	public AdType.AdMovieType MovieType { get; private set; }



	/// <summary>
	/// Unity calls this once when the component loads. It skips the work if Init has already run.
	/// </summary>
	void Awake()
	{
		if (!isinit)
		{
			Init();
		}
	}

	/// <summary>
	/// 各種設定値の読み込み
	/// </summary>
	private void AdSettingLoad()
	{
		//　バナー広告の種類の取得
		string bannermodecode = PlayerPrefs.GetString("bannermode", "nend");
		// Each type check maps a preference string to an enum with a default case. A missing or
		// unknown value therefore still leaves a valid type set.
		BottomBannerTypeCheck(bannermodecode);

		// バナー広告の種類の取得
		string bannermode = PlayerPrefs.GetString("topbannermode", "nend");
		TopBannerTypeCheck(bannermode);

		//　レクタングル広告の種類の取得
		string rectanglemode = PlayerPrefs.GetString("rectanglemode", "nend");
		RectangleTypeCheck(rectanglemode);

		//インタースティシャル広告の種類の取得
		string[] interstitialmode = PlayerPrefs.GetString("interstitialmode", "nend").Split(',');
		// Falls back to nend alone when the preference is missing.
		InterstitialTypeCheck(interstitialmode);

		//アイコン広告の種類の取得
		string iconmode = PlayerPrefs.GetString("iconadmode", "nend");
		IconTypeCheck(iconmode);

		//ウォール広告の種類の取得
		string wallmode = PlayerPrefs.GetString("wallmode", "appp");
		WallTypeCheck(wallmode);
		Debug.Log("WallType->" + WallType);


		// The parameter blocks are read after the type checks. The checks do not use them, but
		// AdInit and NendBannerInit do.
		nenddata = AdSettings.NendParams;
		imobiledata = AdSettings.ImobileParams;
		webviewdata = AdSettings.WebViewParams;
		apppdata = AdSettings.Appp;
	}

	/// <summary>
	/// 広告情報の初期化
	/// </summary>
	private void AdInit()
	{
		//バナー広告の初期化処理

		if (BannerType == AdType.AdBannerType.Nend) NendBannerInit();
		else if (BannerType == AdType.AdBannerType.WebView) WebViewBannerInit();
		else if (BannerType == AdType.AdBannerType.Imobile) ImobileBannerInit();

		//レクタングル広告の初期化処理
		if (RectangleType == AdType.AdRectangleType.Nend) NendRectangleInit();
		else if (RectangleType == AdType.AdRectangleType.WebView) WebViewRectangleInit();
		else if (RectangleType == AdType.AdRectangleType.Imobile) ImobileRectangleInit();

		//インタースティシャル広告の初期化処理
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.Nend)) NendInterstitialInit();
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.GoodAd)) GoodAdInit();
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.Imobile)) ImobileInterstitialInit();
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.ImobileText)) ImobileTextPopupInit();

		//アイコン広告の初期化
		if (IconType == AdType.AdIconType.Nend) NendIconInit();
		else if (IconType == AdType.AdIconType.WebView) WebViewIconInit();

		//ウォール広告の初期化
		if (WallType == AdType.AdWallType.Imobile) ImobileWallInit();
	}

	#region TypeCheck

	/// <summary>
	/// 下部バナー広告の種類のチェック
	/// </summary>
	private void BottomBannerTypeCheck(string bannermode)
	{
		switch (bannermode)
		{
			case "nend":
				BannerType = AdType.AdBannerType.Nend;
				break;
			case "webview":
				BannerType = AdType.AdBannerType.WebView;
				break;
			case "imobile":
				BannerType = AdType.AdBannerType.Imobile;
				break;
			default:
				BannerType = AdType.AdBannerType.Nend;
				break;
		}
		Debug.Log("BannerType->"+BannerType);
	}

	/// <summary>
	/// 上部広告の種類のチェック
	/// </summary>
	private void TopBannerTypeCheck(string bannermode)
	{
		switch (bannermode)
		{
			case "nend":
				TopBannerType = AdType.AdBannerType.Nend;
				break;
			case "webview":
				TopBannerType = AdType.AdBannerType.WebView;
				break;
			case "imobile":
				TopBannerType = AdType.AdBannerType.Imobile;
				break;
			default:
				TopBannerType = AdType.AdBannerType.Nend;
				break;
		}
		Debug.Log("TopBannerType->" + TopBannerType);
	}

	/// <summary>
	/// レクタングル広告の種類のチェック
	/// </summary>
	private void RectangleTypeCheck(string rectanglemode)
	{
		switch (rectanglemode)
		{
			case "nend":
				RectangleType = AdType.AdRectangleType.Nend;
				break;
			case "webview":
				RectangleType = AdType.AdRectangleType.WebView;
				break;
			case "imobile":
				RectangleType = AdType.AdRectangleType.Imobile;
				break;
			default:
				RectangleType = AdType.AdRectangleType.Nend;
				break;
		}
		Debug.Log("RectangleType->"+RectangleType);
	}

	/// <summary>
	/// インタースティシャル広告の種類のチェック
	/// </summary>
	private void InterstitialTypeCheck(string[] interstitialmode)
	{
		// Reset to no flags, so a repeated load rebuilds the set instead of adding to the previous
		// one.
		InterstitialType = 0;

		// Tokens are matched exactly and unknown ones are ignored. For example, "nend,goodad" sets
		// Nend | GoodAd, while " goodad" with a leading space sets nothing for that token.
		for (int n = 0; n < interstitialmode.Length; n++)
		{
			if (interstitialmode[n] == "nend") InterstitialType |= AdType.AdInterstitialType.Nend;
			if (interstitialmode[n] == "goodad") InterstitialType |= AdType.AdInterstitialType.GoodAd;
			if (interstitialmode[n] == "imobile") InterstitialType |= AdType.AdInterstitialType.Imobile;
			if (interstitialmode[n] == "imobiletext") InterstitialType |= AdType.AdInterstitialType.ImobileText;
			if (interstitialmode[n] == "adlib") InterstitialType |= AdType.AdInterstitialType.AdLib;
		}
		Debug.Log("InterstitialType->" + InterstitialType);
	}

	/// <summary>
	/// アイコン広告の種類のチェック
	/// </summary>
	private void IconTypeCheck(string iconmode)
	{
		switch (iconmode)
		{
			case "nend":
				IconType = AdType.AdIconType.Nend;
				break;
			case "webview":
				IconType = AdType.AdIconType.WebView;
				break;
			case "imobile":
				IconType = AdType.AdIconType.Imobile;
				break;
			// Unlike the other slots, an unknown icon mode falls back to WebView rather than Nend.
			default:
				IconType = AdType.AdIconType.WebView;
				break;
		}
	}

	/// <summary>
	/// WALL広告の種類のチェック
	/// </summary>
	private void WallTypeCheck(string wallmode)
	{
		// Both app and appp select the App wall, and any unknown value falls back to App as well.
		switch (wallmode)
		{
			case "app":
				WallType = AdType.AdWallType.App;
				break;
			case "appp":
				WallType = AdType.AdWallType.App;
				break;
			case "imobile":
				WallType = AdType.AdWallType.Imobile;
				break;
			default:
				WallType = AdType.AdWallType.App;
				break;
		}
	}


	#endregion

	#region Show/Hide

	/// <summary>
	/// Forwards to the network chosen at load time. An empty tag shows every banner of that
	/// network, a name shows only the entry with that key, and an unknown name shows nothing.
	/// </summary>
	public void BannerShow(string tag = "")
	{
		if (BannerType == AdType.AdBannerType.Nend) NendBannerShow(tag);
		else if (BannerType == AdType.AdBannerType.WebView) WebViewBannerShow(tag);
		else if (BannerType == AdType.AdBannerType.Imobile) ImobileBannerShow(tag);
	}

	/// <summary>
	/// Uses the same tag matching as BannerShow, but hides the matching banners.
	/// </summary>
	public void BannerHide(string tag = "")
	{
		if (BannerType == AdType.AdBannerType.Nend) NendBannerHide(tag);
		else if (BannerType == AdType.AdBannerType.WebView) WebViewBannerHide(tag);
		else if (BannerType == AdType.AdBannerType.Imobile) ImobileBannerHide(tag);
	}

	/// <summary>
	/// Rectangles are matched against their own dictionaries, so a banner tag has no effect here.
	/// </summary>
	public void RectangleShow(string tag = "")
	{
		if (RectangleType == AdType.AdRectangleType.Nend) NendRectangleShow(tag);
		else if (RectangleType == AdType.AdRectangleType.WebView) WebViewRectangleShow(tag);
		else if (RectangleType == AdType.AdRectangleType.Imobile) ImobileRectangleShow(tag);
	}

	public void RectangleHide(string tag = "")
	{
		if (RectangleType == AdType.AdRectangleType.Nend) NendRectangleHide(tag);
		else if (RectangleType == AdType.AdRectangleType.WebView) WebViewRectangleHide(tag);
		else if (RectangleType == AdType.AdRectangleType.Imobile) ImobileRectangleHide(tag);
	}

	/// <summary>
	/// Each network checks its own readiness and IsExclusion. Imobile and ImobileText exclude each
	/// other here: with both flags set, neither i-mobile ad shows. The first show that reaches
	/// IsExclusion clears it. Trace with Nend | Imobile set and IsExclusion true: the Nend call
	/// spends the flag and returns, then the i-mobile interstitial shows if it is ready.
	/// </summary>
	public void InterstitialShow()
	{
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.Nend)) NendInterstitialShow();
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.Imobile) && !InterstitialType.HasFlag(AdType.AdInterstitialType.ImobileText))  ImobileInterstitialShow();
		if (!InterstitialType.HasFlag(AdType.AdInterstitialType.Imobile) && InterstitialType.HasFlag(AdType.AdInterstitialType.ImobileText))  ImobileTextPopupShow();
	}

	/// <summary>
	/// Only GoodAd is handled here. GoodAdShow applies its own readiness and IsExclusion checks.
	/// </summary>
	public void FullScreenAdShow()
	{
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.GoodAd)) { GoodAdShow(); }
	}

	/// <summary>
	/// With no arguments it passes an empty tag, which shows every icon. Otherwise each tag is
	/// shown in turn, and an empty string among them also shows all icons. Imobile icon mode has no
	/// branch, so nothing happens for it.
	/// </summary>
	public void IconShow(params string[] tag)
	{
		if (IconType == AdType.AdIconType.Nend)
		{
			if (tag.Length == 0) NendIconShow(string.Empty);
			for (int n = 0; n < tag.Length; n++)
			{
				NendIconShow(tag[n]);
			}
		}
		else if (IconType == AdType.AdIconType.WebView)
		{
			if (tag.Length == 0) WebViewIconShow(string.Empty);
			for (int n = 0; n < tag.Length; n++)
			{
				WebViewIconShow(tag[n]);
			}
		}
	}

	/// <summary>
	/// Uses the same argument handling as IconShow, but hides the icons.
	/// </summary>
	public void IconHide(params string[] tag)
	{
		if (IconType == AdType.AdIconType.Nend)
		{
			if (tag.Length == 0) NendIconHide(string.Empty);
			for (int n = 0; n < tag.Length; n++)
			{
				NendIconHide(tag[n]);
			}
		}
		else if (IconType == AdType.AdIconType.WebView)
		{
			if (tag.Length == 0) WebViewIconHide(string.Empty);
			for (int n = 0; n < tag.Length; n++)
			{
				WebViewIconHide(tag[n]);
			}
		}
	}


	/// <summary>
	/// Sets IsExclusion before the wall opens, so the next interstitial or GoodAd show is skipped
	/// once.
	/// </summary>
	public void MoreAppShow()
	{
		IsExclusion = true;
		Debug.Log("AdManager->MoreAppShow");
		if (WallType == AdType.AdWallType.App) ApppWallShow();
		else if (WallType == AdType.AdWallType.Imobile) ImobileWallShow();
	}

	/// <summary>
	/// Passes the end callback to the i-mobile movie path only when MovieType selects it.
	/// </summary>
	public void MovieShow(Action endaction)
	{
		if (MovieType == AdType.AdMovieType.Imobile) ImobileMovieShow(endaction);
	}

	#endregion

	/// <summary>
	/// 広告初期化処理
	/// </summary>
	public void Init()
	{
		// Set first, so Awake will not repeat initialization even if a later step throws.
		isinit = true;

		// Ads are on when the preference is missing or equals adon; any other stored value turns
		// them off.
		IsAd = PlayerPrefs.GetString("adenable", "adon") == "adon";
		Debug.Log("IsAd---->"+IsAd);

		// A tk2dCamera must be on this object or a child. Its Camera is used by every margin
		// calculation through WorldToScreenPoint. If none is found, Camera2D is null and the next
		// line throws.
		Camera2D = GetComponentInChildren<tk2dCamera>();
		AdCamera = Camera2D.GetComponent<Camera>();

		// Must come before AdInit and NendBannerInit, because they read the type and settings
		// fields this call assigns.
		AdSettingLoad();

		if (IsAd)
		{
			AdInit();
		}
		else
		{
			// With ads off, the banner type is forced to Nend and Nend banners are still created,
			// so BannerShow and BannerHide keep working on them.
			BannerType = AdType.AdBannerType.Nend;
			NendBannerInit();
		}

	}

	#region Nend

	/// <summary>
	/// ネンド　バナー初期化
	/// </summary>
	private void NendBannerInit()
	{
		// Creates one child per configured banner, named NendAdBanner00, NendAdBanner01 and so on.
		// The log handlers are wired before the view is stored by its entry name.
		if (nenddata.BannersList.Count > 0)
		{
			for (int n = 0; n < nenddata.BannersList.Count; n++)
			{
				GameObject banner = new GameObject();
				banner.name = "NendAdBanner" + n.ToString("d2");
				banner.transform.parent = this.transform;
				banner.transform.position = Vector3.zero;
				NendAdBanner baner = banner.AddComponent<NendAdBanner>();
				baner.SetParams(nenddata.BannersList[n].パラメータ);
				baner.AdLoaded += OnFinishLoadBannerAd;
				baner.AdReceived += OnReceiveBannerAd;
				baner.AdFailedToReceive += OnFailToReceiveBannerAd;
				baner.AdClicked += OnClickBannerAd;
				baner.AdBacked += OnDismissScreen;
				if(!nendbanner_list.ContainsKey(nenddata.BannersList[n].name)) nendbanner_list.Add(nenddata.BannersList[n].name, baner);
			}
			Debug.Log("Nend------->Banner Init/" + nendbanner_list.Count);
		}
	}

	/// <summary>
	/// Log-only handlers; none of them change any state in this class.
	/// </summary>
	public void OnFinishLoadBannerAd(object sender, EventArgs args)
	{
		Debug.Log("バナー広告のロードが完了しました。");
	}

	public void OnClickBannerAd(object sender, EventArgs args)
	{
		Debug.Log("バナー広告がクリックされました。");
	}

	public void OnReceiveBannerAd(object sender, EventArgs args)
	{
		Debug.Log("バナー広告の受信に成功しました。");
	}

	public void OnFailToReceiveBannerAd(object sender, NendAdErrorEventArgs args)
	{
		Debug.Log("バナー広告の受信に失敗しました。" + "エラーメッセージ: " + args.Message);
	}

	public void OnDismissScreen(object sender, EventArgs args)
	{
		Debug.Log("バナー広告が画面上に復帰しました。");
	}

	/// <summary>
	/// 初期化処理（レクタングル）
	/// </summary>
	private void NendRectangleInit()
	{
		// Margins are adjusted before creation so that NendRectangleCreate passes them in through
		// SetParams. When the list is empty, neither step runs.
		if (nenddata.RectangleList.Count > 0)
		{
			Transform parent = transform;
			for (int n = 0; n < nenddata.RectangleList.Count; n++)
			{
				var rect = nenddata.RectangleList[n];
				// Only entries whose GetBitGravity value is 64 or more are fitted to a sprite; the
				// others keep their configured margins.
				if (MyExtention.GetBitGravity(rect.パラメータ.gravity) >= 64)
				{
					// Children are visited in name order. If several AdSpriteBase objects carry
					// the same basetag, the last one by name sets the margins.
					var children = parent.Cast<Transform>().OrderBy(t => t.name);
					foreach (var t in children)
					{
						AdSpriteBase baseobj = t.GetComponent<AdSpriteBase>();
						if (baseobj != null)
						{
							var objlist = baseobj.BaseObjList;

							// Fitting also requires adjustSize to be on and the 300x250 size. The
							// i < 1 bound means only the first object in BaseObjList is used.
							if (baseobj.basetag == rect.name && rect.パラメータ.adjustSize && rect.パラメータ.size == NendBannerParam.BannerSize.SIZE_300x250)
							{
								for (int i = 0; i < objlist.Count && i < 1; i++)
								{
									var renderbox = objlist[i].RenderBox;

									// Each edge is projected on its own through a point on an axis
									// and truncated to whole pixels before scaling. Left and
									// bottom are measured from the left and bottom screen edges,
									// top and right from the top and right edges. Example on
									// 1080x1920 with box edges at x 240..840 and y 500..1000 and
									// DpiRatio 0.5: left 120, top 460, right 120, bottom 250.
									float x = (int)AdCamera.WorldToScreenPoint(Vector3.right * renderbox.min.x).x * DeviceInfo.DpiRatio;
									float y = (Screen.height - (int)AdCamera.WorldToScreenPoint(Vector3.up * renderbox.max.y).y) * DeviceInfo.DpiRatio;
									float z = (Screen.width - (int)AdCamera.WorldToScreenPoint(Vector3.right * renderbox.max.x).x) * DeviceInfo.DpiRatio;
									float w = (int)AdCamera.WorldToScreenPoint(Vector3.up * renderbox.min.y).y * DeviceInfo.DpiRatio;

									rect.パラメータ.margin.left = x;
									rect.パラメータ.margin.top = y;
									rect.パラメータ.margin.right = z;
									rect.パラメータ.margin.bottom = w;
								}
							}
						}
					}
				}
			}

			NendRectangleCreate();
		}
	}

	/// <summary>
	/// Builds every entry, fitted or not, named NendAdRectangle00 onward. Margins must already be
	/// final here, because they go in through SetParams.
	/// </summary>
	void NendRectangleCreate()
	{
		for (int n = 0; n < nenddata.RectangleList.Count; n++)
		{
			var rect = nenddata.RectangleList[n];
			GameObject banner = new GameObject();
			banner.name = "NendAdRectangle" + n.ToString("d2");
			banner.transform.parent = this.transform;
			banner.transform.position = Vector3.zero;
			NendAdBanner baner = banner.AddComponent<NendAdBanner>();
			baner.SetParams(rect.パラメータ);
			baner.AdLoaded += OnFinishLoadRectangleAd;
			baner.AdReceived += OnReceiveRectangleAd;
			baner.AdFailedToReceive += OnFailToReceiveRectangleAd;
			baner.AdClicked += OnClickRectangleAd;
			baner.AdBacked += OnRectangleDismissScreen;
			if (!nendrectangle_list.ContainsKey(rect.name)) nendrectangle_list.Add(rect.name, baner);
		}
		Debug.Log("Nend------->Rectangle Init/" + nendrectangle_list.Count);
	}

	public void OnFinishLoadRectangleAd(object sender, EventArgs args)
	{
		Debug.Log("レクタングル広告のロードが完了しました。");
	}

	public void OnClickRectangleAd(object sender, EventArgs args)
	{
		Debug.Log("レクタングル広告がクリックされました。");
	}

	public void OnReceiveRectangleAd(object sender, EventArgs args)
	{
		Debug.Log("レクタングル広告の受信に成功しました。");
	}

	public void OnFailToReceiveRectangleAd(object sender, NendAdErrorEventArgs args)
	{
		Debug.Log("レクタングル広告の受信に失敗しました。" + "エラーメッセージ: " + args.Message);
	}

	public void OnRectangleDismissScreen(object sender, EventArgs args)
	{
		Debug.Log("レクタングル広告が画面上に復帰しました。");
	}

	/// <summary>
	/// バナー表示
	/// </summary>
	public void NendBannerShow(string tag = "")
	{
		// A null or empty tag matches every entry; any other tag matches only the exact key. All
		// Show and Hide methods below use this same rule.
		foreach (var banner in nendbanner_list)
		{
			if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
		}
	}

	/// <summary>
	/// バナー非表示
	/// </summary>
	public void NendBannerHide(string tag = "")
	{
		foreach (var banner in nendbanner_list)
		{
			if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
		}
	}

	/// <summary>
	/// レクタングル表示
	/// </summary>
	public void NendRectangleShow(string tag = "")
	{
		foreach (var banner in nendrectangle_list)
		{
			if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
		}
	}

	/// <summary>
	/// レクタングル非表示
	/// </summary>
	public void NendRectangleHide(string tag = "")
	{
		foreach (var banner in nendrectangle_list)
		{
			if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
		}
	}

	/// <summary>
	/// Nendアイコン初期化処理
	/// </summary>
	private void NendIconInit()
	{
		// Returns before any work when the list is empty or its first entry has no icon slots, so
		// no icon views are created in either case.
		if (!NendIconCheck(nenddata.IconsList)) return;

		float dprratio = DeviceInfo.DpiRatio;
		Transform parent = transform;
		if (nenddata.IconsList.Count > 0)
		{
			for (int n = 0; n < nenddata.IconsList.Count; n++)
			{
				var icon = nenddata.IconsList[n];

				// The child list is rebuilt for every icon entry. Pointinit runs on each
				// AdSpriteBase before its BaseObjList is read, so it runs once per entry.
				var children = parent.Cast<Transform>().OrderBy(t => t.name);

				foreach (var t in children)
				{
					AdSpriteBase baseobj = t.GetComponent<AdSpriteBase>();
					if (baseobj != null)
					{
						baseobj.Pointinit(AdCamera);
						var objlist = baseobj.BaseObjList;

						if (baseobj.basetag == icon.name)
						{
							// Fills at most six slots. The count is also limited by the configured
							// icon slots and by the sprites found; extra slots keep their
							// configured values.
							for (int i = 0; i < icon.パラメータ.icon.Length && i < objlist.Count && i < 6; i++)
							{
								var renderbox = objlist[i].RenderBox;

								// Unlike the rectangle path, right here is the box's right edge
								// measured from the left, so size is the width in scaled pixels.
								// Example: edges at x 240 and 400 with ratio 0.5 give left 120,
								// right 200, size 80.
								float x = (int)AdCamera.WorldToScreenPoint(Vector3.right * renderbox.min.x).x * dprratio;
								float y = (Screen.height - (int)AdCamera.WorldToScreenPoint(Vector3.up * renderbox.max.y).y) * dprratio;
								float z = (int)AdCamera.WorldToScreenPoint(Vector3.right * renderbox.max.x).x * dprratio;
								float w = (int)AdCamera.WorldToScreenPoint(Vector3.up * renderbox.min.y).y * dprratio;

								icon.パラメータ.icon[i].margin.left = x;
								icon.パラメータ.icon[i].margin.top = y;
								icon.パラメータ.icon[i].margin.right = z;
								icon.パラメータ.icon[i].margin.bottom = w;
								icon.パラメータ.icon[i].size = (int)(z - x);
							}
						}
					}
				}
			}
			NendIconCreate();
		}
	}

	/// <summary>
	/// Nendアイコン生成
	/// </summary>
	void NendIconCreate()
	{
		// Each view is registered in the dictionary before its handlers are wired. An entry whose
		// name is already stored is created but not stored.
		for (int n = 0; n < nenddata.IconsList.Count; n++)
		{
			var icon = nenddata.IconsList[n];
			GameObject banner = new GameObject();
			banner.name = "NendAdIcon" + n.ToString("d2");
			banner.transform.parent = this.transform;
			banner.transform.position = Vector3.zero;
			NendAdIcon nendicon = banner.AddComponent<NendAdIcon>();
			nendicon.SetParams(icon.パラメータ);
			if (!nendicon_list.ContainsKey(icon.name))	nendicon_list.Add(icon.name, nendicon);
			nendicon.AdLoaded += OnFinishLoadIconAd;
			nendicon.AdReceived += OnReceiveIconAd;
			nendicon.AdFailedToReceive += OnFailToReceiveIconAd;
			nendicon.AdClicked += OnClickIconAd;
		}
		Debug.Log("Nend------->Icon Init/"+nendicon_list.Count);
	}

	public void OnFinishLoadIconAd(object sender, EventArgs args)
	{
		Debug.Log("アイコン広告のロードが完了しました。");
	}

	public void OnClickIconAd(object sender, EventArgs args)
	{
		Debug.Log("アイコン広告がクリックされました。");
	}

	public void OnReceiveIconAd(object sender, EventArgs args)
	{
		Debug.Log("アイコン広告の受信に成功しました。");
	}

	public void OnFailToReceiveIconAd(object sender, NendAdErrorEventArgs args)
	{
		Debug.Log("アイコン広告の受信に失敗しました。" + "エラーメッセージ: " + args.Message);
	}

	/// <summary>
	/// アイコンパラメータのチェック
	/// </summary>
	bool NendIconCheck(List<AdSetting.Nend.IconList> icondata)
	{
		// Only the first entry's icon array is checked. An empty list returns false silently,
		// while a first entry with no icons logs a warning.
		if (icondata.Count == 0) return false;
		if (icondata[0].パラメータ.icon.Length == 0)
		{
			Debug.LogWarning("AdManager------->Nendアイコンのパラメータで不足しているデータがあります！");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Nendアイコン表示処理
	/// </summary>
	void NendIconShow(string tag = "")
	{
		foreach (var icon in nendicon_list)
		{
			if (icon.Key == tag || string.IsNullOrEmpty(tag)) icon.Value.Show();
		}
	}
	void NendIconHide(string tag = "")
	{
		foreach (var icon in nendicon_list)
		{
			if (icon.Key == tag || string.IsNullOrEmpty(tag)) icon.Value.Hide();
		}
	}

	/// <summary>
	/// Nendインタースティシャル初期化
	/// </summary>
	void NendInterstitialInit()
	{
		// Normal mode uses the fixed key pair below. Any other mode takes the Android account
		// values, converting the spotID to a string.
		var inter = nenddata.Interstitial;
		if (inter.mode == NendInterParam.Mode.normal)
		{
			interid.apiKey = "YOUR_NEND_API_KEY";
			interid.spotID = "YOUR_NEND_SPOT_ID";
		}
		else
		{
			interid.apiKey = inter.account.android.apiKey;
			interid.spotID = inter.account.android.spotID.ToString();
		}
		// Load starts the request. Readiness is set later, only when OnFinishLoadInterstitialAd
		// receives SUCCESS; until then a show logs a warning and returns.
		NendAdInterstitial.Instance.Load(interid.apiKey, interid.spotID);
		Debug.Log("NendInter->spotID->" + interid.spotID);

		// ロード完了イベントを受け取るイベントハンドラを設定
		NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAd;

		// 表示完了イベントを受け取るイベントハンドラを設定
		NendAdInterstitial.Instance.AdShown += OnShowInterstitialAd;

		// クリック完了イベントを受け取るイベントハンドラを設定
		NendAdInterstitial.Instance.AdClicked += OnClickInterstitialAd;
	}

	/// <summary>
	/// Nendインタースティシャル表示
	/// </summary>
	public void NendInterstitialShow()
	{
		// IsExclusion is checked before readiness, so an opt-out is used up even when no Nend ad
		// has loaded.
		if (IsExclusion)
		{
			IsExclusion = false;
			return;
		}

		if (!isinterinit.HasFlag(InterFlag.Nend))
		{
			Debug.LogWarning("AdManager----->NendInter Init Err");
			return;
		}

		Debug.Log("NendInter->spotID->" + interid.spotID);
		NendAdInterstitial.Instance.Show(interid.spotID);
	}

	//Nendインタースティシャル

	public void OnFinishLoadInterstitialAd(object sender, NendAdInterstitialLoadEventArgs args)
	{
		// Only SUCCESS marks Nend ready. The listed failure codes log a warning and leave the flag
		// unset, and any other code does nothing.
		switch (args.StatusCode)
		{
			case NendAdInterstitialStatusCode.SUCCESS:
				isinterinit |= InterFlag.Nend;
				Debug.Log("インタースティシャル広告のロード完了イベントを受け取りました。");
				break;
			case NendAdInterstitialStatusCode.INVALID_RESPONSE_TYPE:
				Debug.LogWarning("不正なインタースティシャル広告タイプです。");
				break;
			case NendAdInterstitialStatusCode.FAILED_AD_REQUEST:
				Debug.LogWarning("インタースティシャル広告の抽選リクエストに失敗しました。");
				break;
			case NendAdInterstitialStatusCode.FAILED_AD_DOWNLOAD:
				Debug.LogWarning("インタースティシャル広告のロードに失敗しました。");
				break;
		}
	}

	public void OnClickInterstitialAd(object sender, NendAdInterstitialClickEventArgs args)
	{
		Debug.Log("インタースティシャル広告のクリックイベントを受け取りました。");
		NendAdInterstitialClickType type = args.ClickType;
	}

	public void OnShowInterstitialAd(object sender, NendAdInterstitialShowEventArgs args)
	{
		Debug.Log("インタースティシャル広告の表示イベントを受け取りました。");
		NendAdInterstitialShowResult result = args.ShowResult;
	}

	#endregion

	#region WebView

	/// <summary>
	/// WebViewバナー初期化
	/// </summary>
	private void WebViewBannerInit()
	{
		// Each entry configures its own view through BannerInit; banners are not fitted to
		// sprites.
		if (webviewdata.BannersList.Count > 0)
		{
			for (int n = 0; n < webviewdata.BannersList.Count; n++)
			{
				var param = webviewdata.BannersList[n];

				GameObject banner = new GameObject();
				banner.name = "WebViewAdBanner" + n.ToString("d2");
				banner.transform.parent = this.transform;
				banner.transform.position = Vector3.zero;
				AdWebViewBanner baner = banner.AddComponent<AdWebViewBanner>();
				baner.BannerInit(param);
				if(!webviewbanner_list.ContainsKey(param.name)) webviewbanner_list.Add(param.name,baner);
			}
			Debug.Log("WebView------->Banner Init/" + webviewbanner_list.Count);
		}
	}

	/// <summary>
	/// WebViewレクタングル初期化
	/// </summary>
	private void WebViewRectangleInit()
	{
		if (webviewdata.RectangleList.Count > 0)
		{
			Transform parent = transform;
			for (int n = 0; n < webviewdata.RectangleList.Count; n++)
			{
				var rect = webviewdata.RectangleList[n];
				// Margins stay 0,0,0,0 for gravities other than CUSTOM and CENTER, and for a
				// CUSTOM entry with no matching sprite.
				int l = 0;
				int t = 0;
				int r = 0;
				int b = 0;
				// Here WebDpiRatio scales the projected coordinate inside CeilToInt, and top and
				// right are then subtracted from the unscaled screen size.
				if (rect.gravity == AdSetting.WebView.Gravity.CUSTOM)
				{
					var children = parent.Cast<Transform>().OrderBy(tee => tee.name);
					foreach (var tr in children)
					{
						AdSpriteBase baseobj = tr.GetComponent<AdSpriteBase>();
						if (baseobj != null)
						{
							var objlist = baseobj.BaseObjList;
							if (baseobj.basetag == rect.name)
							{
								for (int i = 0; i < objlist.Count && i < 1; i++)
								{
									var renderbox = objlist[i].RenderBox;

									// Example on 1080x1920 with ratio 1 and box edges at x
									// 240..840 and y 500..1000: l 240, t 920, r 240, b 500.
									l = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * renderbox.min.x).x * DeviceInfo.WebDpiRatio);
									t = Screen.height - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * renderbox.max.y).y * DeviceInfo.WebDpiRatio);
									r = Screen.width - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * renderbox.max.x).x * DeviceInfo.WebDpiRatio);
									b = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * renderbox.min.y).y * DeviceInfo.WebDpiRatio);
								}
							}
						}
					}
				}
				else if (rect.gravity == AdSetting.WebView.Gravity.CENTER)
				{
					// Centers a 300x250 area scaled by WebDpiRatio; Screen.width / 2 and
					// Screen.height / 2 use integer division. Example on 1080x1920 with ratio 1: l
					// 390, t 835, r 390, b 835.
					l = Mathf.CeilToInt(Screen.width / 2 - 150f * DeviceInfo.WebDpiRatio);
					t = Screen.height - Mathf.CeilToInt(Screen.height / 2 + 125f * DeviceInfo.WebDpiRatio);
					r = Screen.width - Mathf.CeilToInt(Screen.width / 2 + 150f * DeviceInfo.WebDpiRatio);
					b = Mathf.CeilToInt(Screen.height / 2 - 125f * DeviceInfo.WebDpiRatio);
				}
				// The margins are applied to the entry before WebViewRectangleCreate passes it to
				// RectangleInit.
				rect.margin.SetMargin(l, t, r, b);
			}

			WebViewRectangleCreate();
		}
	}

	void WebViewRectangleCreate()
	{
		for (int n = 0; n < webviewdata.RectangleList.Count; n++)
		{
			var param = webviewdata.RectangleList[n];
			GameObject banner = new GameObject();
			banner.name = "WebViewAdRectangle" + n.ToString("d2");
			banner.transform.parent = this.transform;
			banner.transform.position = Vector3.zero;
			AdWebViewBanner baner = banner.AddComponent<AdWebViewBanner>();
			baner.RectangleInit(param);
			if (!webviewrectangle_list.ContainsKey(param.name)) webviewrectangle_list.Add(param.name, baner);
		}
		Debug.Log("WebView------->Rectangle Init/" + webviewrectangle_list.Count);
	}


	/// <summary>
	/// バナー表示
	/// </summary>
	public void WebViewBannerShow(string tag = "")
	{
		foreach (var banner in webviewbanner_list)
		{
			if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
		}
	}

	/// <summary>
	/// バナー非表示
	/// </summary>
	public void WebViewBannerHide(string tag = "")
	{
		foreach (var banner in webviewbanner_list)
		{
			if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
		}
	}

	/// <summary>
	/// レクタングル表示
	/// </summary>
	public void WebViewRectangleShow(string tag = "")
	{
		foreach (var banner in webviewrectangle_list)
		{
			if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
		}
	}

	/// <summary>
	/// レクタングル非表示
	/// </summary>
	public void WebViewRectangleHide(string tag = "")
	{
		foreach (var banner in webviewrectangle_list)
		{
			if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
		}
	}

	/// <summary>
	/// Works like the CUSTOM rectangle case but with no DPI scaling. Only the first sprite of each
	/// matching object is used, and an entry with no match keeps its configured margins.
	/// </summary>
	private void WebViewIconInit()
	{
		Transform parent = transform;
		if (webviewdata.IconList.Count > 0)
		{
			for (int n = 0; n < webviewdata.IconList.Count; n++)
			{
				var icon = webviewdata.IconList[n];
				var children = parent.Cast<Transform>().OrderBy(t => t.name);
				foreach (var t in children)
				{
					AdSpriteBase baseobj = t.GetComponent<AdSpriteBase>();
					if (baseobj != null)
					{
						baseobj.Pointinit(AdCamera);
						var objlist = baseobj.BaseObjList;

						if (baseobj.basetag == icon.name)
						{
							for (int i = 0; i < objlist.Count && i < 1; i++)
							{
								var renderbox = objlist[i].RenderBox;

								int x = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * renderbox.min.x).x);
								int y = Screen.height - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * renderbox.max.y).y);
								int z = Screen.width - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * renderbox.max.x).x);
								int w = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * renderbox.min.y).y);
								// Order is left, top, right, bottom. Top and right are distances
								// from the top and right screen edges.
								icon.margin.SetMargin(x, y, z, w);
							}
						}
					}
				}
			}
			WebViewIconCreate();
		}
	}

	/// <summary>
	/// WebViewアイコン生成
	/// </summary>
	void WebViewIconCreate()
	{
		// Names the views WebViewAdIcon00 onward. An entry whose name is already stored is created
		// but not stored.
		for (int n = 0; n < webviewdata.IconList.Count; n++)
		{
			var param = webviewdata.IconList[n];
			GameObject banner = new GameObject();
			banner.name = "WebViewAdIcon" + n.ToString("d2");
			banner.transform.parent = this.transform;
			banner.transform.position = Vector3.zero;
			AdWebViewIcon icon = banner.AddComponent<AdWebViewIcon>();
			icon.Init(param);
			if (!webviewicon_list.ContainsKey(param.name)) webviewicon_list.Add(param.name, icon);
		}
		Debug.Log("WebView------->Icon Init/" + webviewicon_list.Count);
	}

	/// <summary>
	/// WebViewアイコン表示処理
	/// </summary>
	public void WebViewIconShow(string tag = "")
	{
		foreach (var banner in webviewicon_list)
		{
			if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
		}
	}

	/// <summary>
	/// WebViewアイコン非表示処理
	/// </summary>
	public void WebViewIconHide(string tag = "")
	{
		foreach (var banner in webviewicon_list)
		{
			if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
		}
	}
	#endregion






	#region Goodad

	/// <summary>
	/// Marks GoodAd ready right after GoodAdPlugin.Init, without waiting for any load result. The
	/// plugin is given this GameObject.
	/// </summary>
	void GoodAdInit()
	{
		GoodAdPlugin.Init(gameObject);
		isinterinit |= InterFlag.GoodAd;
	}

	public void GoodAdShow()
	{
		// Readiness is checked before IsExclusion. An opt-out therefore survives while GoodAd is
		// not initialized and is spent on the first show that gets past this check.
		if (!isinterinit.HasFlag(InterFlag.GoodAd))
		{
			Debug.Log("GoodAdShow------>Not Init Err");
			return;
		}

		if (IsExclusion)
		{
			IsExclusion = false;
			return;
		}
		
		GoodAdPlugin.GoodAdShow();
	}

	void PlayGoodAdMovie()
	{
		// Pauses all audio only when an AudioController instance exists, then runs the optional
		// playmovie action. EndedGoodAdMovie mirrors this with unpause and endedmovie.
		if (SingletonMonoBehaviour<AudioController>.Instance != null) AudioController.PauseAll(0);
		if (goodAdCallBack.playmovie != null) goodAdCallBack.playmovie();
	}

	void EndedGoodAdMovie()
	{
		if (SingletonMonoBehaviour<AudioController>.Instance != null) AudioController.UnpauseAll(0);
		if (goodAdCallBack.endedmovie != null) goodAdCallBack.endedmovie();
	}

	void ReturnNoAd()
	{
		Debug.Log("GoodAd広告の取得に失敗しました");
		// Runs the failedad action only when one is set.
		if (goodAdCallBack.failedad != null) goodAdCallBack.failedad();
	}

	/// <summary>
	/// This is a value type, so a copy of goodAdCallBack does not change the field. Set the actions
	/// on the field itself or assign a whole struct.
	/// </summary>
	public struct GoodAdCallBack
	{
		public Action playmovie;
		public Action endedmovie;
		public Action failedad;
	}
	#endregion


	#region Appp

	void ApppInit()
	{

	}

	void ApppWallShow()
	{
	}

	#endregion

	#region Imobile

	private void ImobileBannerInit()
	{
		if (imobiledata.BannersList.Count > 0)
		{
			for (int n = 0; n < imobiledata.BannersList.Count; n++)
			{
				// The component is added first, so the name and transform set next apply to its
				// new GameObject.
				ImobileAdBanner banner = new GameObject().AddComponent<ImobileAdBanner>();
				banner.name = "ImobileAdBanner" + n.ToString("d2");
				banner.transform.parent = this.transform;
				banner.transform.position = Vector3.zero;
				// Passes both the network block and the entry, so SetParams receives both sets of
				// values.
				banner.SetParams(imobiledata, imobiledata.BannersList[n]);
				if (!imobilebanner_list.ContainsKey(imobiledata.BannersList[n].name)) imobilebanner_list.Add(imobiledata.BannersList[n].name, banner);
			}
			Debug.Log("Imobile------->Banner Init/" + imobilebanner_list.Count);
		}
	}

	public void ImobileBannerShow(string tag = "")
	{
		foreach (var key in imobilebanner_list)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}

	public void ImobileBannerHide(string tag = "")
	{
		foreach (var key in imobilebanner_list)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}

	private void ImobileRectangleInit()
	{
		if (imobiledata.RectangleList.Count > 0)
		{
			ImobileRectangleCreate();
		}
	}

	/// <summary>
	/// Creates one view per rectangle entry, named ImobileAdRectangle00 onward. A name already in
	/// the dictionary is not stored again.
	/// </summary>
	void ImobileRectangleCreate()
	{
		for (int n = 0; n < imobiledata.RectangleList.Count; n++)
		{
			var rect = imobiledata.RectangleList[n];
			ImobileAdBanner banner = new GameObject().AddComponent<ImobileAdBanner>();
			banner.name = "ImobileAdRectangle" + n.ToString("d2");
			banner.transform.parent = this.transform;
			banner.transform.position = Vector3.zero;
			banner.SetParams(imobiledata, rect);
			if (!imobilerectangle_list.ContainsKey(rect.name)) imobilerectangle_list.Add(rect.name, banner);
		}
		Debug.Log("Imobile------->Rectangle Init/" + imobilerectangle_list.Count);
	}

	public void ImobileRectangleShow(string tag = "")
	{
		foreach (var key in imobilerectangle_list)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}

	public void ImobileRectangleHide(string tag = "")
	{
		foreach (var key in imobilerectangle_list)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}

	public void ImobileMovieShow(Action endaction)
	{
	}

	public void ImobileInterstitialInit()
	{
		// Each call creates a new child and replaces the reference in inter.
		inter = new GameObject().AddComponent<ImobileAdFullScreen>();
		inter.name = "ImobileInterstitial";
		inter.transform.parent = this.transform;
		inter.SetParams(ImobileAdFullScreen.Type.Interstitial, imobiledata);
		// Readiness is set as soon as the object is configured, with no load callback involved.
		isinterinit |= InterFlag.Imobile;

	}

	public void ImobileInterstitialShow()
	{
		// Readiness is checked before IsExclusion, as in GoodAdShow, so the opt-out is kept until
		// an initialized show reaches it.
		if (!isinterinit.HasFlag(InterFlag.Imobile))
		{
			return;
		}

		if (IsExclusion)
		{
			IsExclusion = false;
			return;
		}

		inter.Show();
	}

	public void ImobileWallInit()
	{
		wall = new GameObject().AddComponent<ImobileAdFullScreen>();
		wall.name = "ImobileWal";
		wall.transform.parent = this.transform;
		wall.SetParams(ImobileAdFullScreen.Type.Wall, imobiledata);
		// Sets wallinit, which ImobileWallShow requires before it shows anything.
		wallinit = true;

	}

	public void ImobileWallShow()
	{
		// The wall does not test IsExclusion, so the flag that MoreAppShow sets just before this
		// call stays pending.
		if (!wallinit)
		{
			return;
		}

		wall.Show();
	}


	public void ImobileTextPopupInit()
	{
		textpop = new GameObject().AddComponent<ImobileAdFullScreen>();
		textpop.name = "ImobileTextPopup";
		textpop.transform.parent = this.transform;
		textpop.SetParams(ImobileAdFullScreen.Type.TextPopup, imobiledata);
		// Sets the ImobilePop bit that ImobileTextPopupShow tests before showing.
		isinterinit |= InterFlag.ImobilePop;

	}

	public void ImobileTextPopupShow()
	{
		if (!isinterinit.HasFlag(InterFlag.ImobilePop))
		{
			return;
		}

		// Same order as ImobileInterstitialShow: readiness first, then the one-shot opt-out.
		if (IsExclusion)
		{
			IsExclusion = false;
			return;
		}

		textpop.Show();
	}


	#endregion

}
