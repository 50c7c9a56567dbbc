/*
 * Shows an ad page from the game server in a native web view laid over the game, adding it to this
 * GameObject on first use. BannerInit loads the header or footer page and computes margins that
 * centre a strip 320 by 50 scaled units wide. RectangleInit loads the rectangle page and uses the
 * configured margins unchanged. Both reuse one WebViewObject, and visibility goes through
 * IsWebView, which Show and Hide set.
 */
using UnityEngine;
using System;

public class AdWebViewBanner : MonoBehaviour {

	private WebViewObject webviewobj;

	private bool iswebview;
	/// <summary>
	/// The flag is stored even when there is no web view yet, but it only reaches the native view
	/// when one exists.
	/// </summary>
	public bool IsWebView{
		get{return iswebview;}
		set{
			iswebview = value;
			Debug.Log ("WebView------>"+ gameObject.name + (iswebview ? "/On" : "/Off"));
			if(webviewobj!=null){
				webviewobj.SetVisibility (iswebview);
			}
		}
	}

	public void BannerInit(AdSetting.WebView.BannerList param){
		AdSetting.WebView.Margin mergin = param.margin;
		String url = string.Empty;
		if (webviewobj == null) {
			webviewobj = gameObject.AddComponent<WebViewObject> ();
			webviewobj.Init ((string msg) => {
				Debug.Log (string.Format ("CallFromJS[{0}]", msg));
			});
		}

		// The footer page is the default, and Gravity.TOP swaps in the header page. Only the edge
		// margin facing inward and the left and right margins are overwritten; the remaining
		// margin comes from param.margin.
		url = PublicMethod.StringBuild(ServerExamination.BaseURL,"webview/banner/footer.php","?os=",Constans.OS,"&aid=",Constans.aid,"&type=",param.TypeToString);
		//bannerアンカー位置
		if (param.gravity == AdSetting.WebView.Gravity.TOP) {
			url = PublicMethod.StringBuild(ServerExamination.BaseURL,"webview/banner/header.php","?os=",Constans.OS,"&aid=",Constans.aid,"&type=",param.TypeToString);
			// Example at 1080x1920 with WebDpiRatio 3: the strip is 150 px high, so Bottom = 1920
			// - 150 = 1770, and the view fills the top 150 px.
			mergin.Bottom = Screen.height - Mathf.CeilToInt (50 * DeviceInfo.WebDpiRatio);
		} else if (param.gravity == AdSetting.WebView.Gravity.CENTER) {
			// Same example: Top = 1920 - ceil(960 + 75) = 885 and Bottom = ceil(960 - 75) = 885,
			// which gives a 150 px strip around mid-screen.
			mergin.Top = Screen.height - Mathf.CeilToInt (Screen.height / 2 + (25 * DeviceInfo.WebDpiRatio));
			mergin.Bottom = Mathf.CeilToInt (Screen.height / 2 - (25 * DeviceInfo.WebDpiRatio));
		} else {
			mergin.Top = Screen.height - Mathf.CeilToInt (50 * DeviceInfo.WebDpiRatio);
		}
		// Screen.width/2 is integer division. Example at width 1080 with ratio 3: Left = ceil(540
		// - 480) = 60 and Right = 1080 - ceil(540 + 480) = 60, which leaves a centred 960 px
		// strip.
		mergin.Left = Mathf.CeilToInt (Screen.width/2 - (160 * DeviceInfo.WebDpiRatio));
		mergin.Right = Screen.width - Mathf.CeilToInt (Screen.width/2 + (160 * DeviceInfo.WebDpiRatio));

		webviewobj.LoadURLWithData(url);
		Debug.Log("WebViewURL->" + url);
		String debugmsg = PublicMethod.StringBuild("AdWebViewBanner-->RectangleInit ",mergin.ToString());
		Debug.Log (debugmsg);
		webviewobj.SetMargins (mergin.Left,mergin.Top,mergin.Right,mergin.Bottom);
		if (param.automaticDisplay) {
			IsWebView = true;
		}
	}

	public void RectangleInit(AdSetting.WebView.BannerList param){

		String url = string.Empty;
		url = PublicMethod.StringBuild(ServerExamination.BaseURL,"webview/banner/rectangle.php","?os=",Constans.OS,"&aid=",Constans.aid,"&type=",param.TypeToString);

		if (webviewobj == null) {
			webviewobj = gameObject.AddComponent<WebViewObject> ();
			webviewobj.Init ((string msg) => {
				Debug.Log (string.Format ("CallFromJS[{0}]", msg));
			});
		}
		webviewobj.LoadURLWithData (url);
		AdSetting.WebView.Margin mergin = param.margin;
		String debugmsg = PublicMethod.StringBuild("AdWebViewBanner-->RectangleInit ",mergin.ToString());
		Debug.Log (debugmsg);
		// Margins are applied as configured; unlike BannerInit, nothing here is derived from the
		// screen size.
		webviewobj.SetMargins (mergin.Left,mergin.Top,mergin.Right,mergin.Bottom);
		if (param.automaticDisplay) {
			Show ();
		}
	}
		
	public void Show(){
		this.IsWebView = true;
	}

	public void Hide(){
		this.IsWebView = false;
	}
}
