/*
 * Shows an icon ad page in a native web view sized from the configured margin box. Init builds the
 * page address, including a square icon size taken from the smaller side of the box times
 * DeviceInfo.DpiRatio, and then creates, loads and positions the web view. Show and Hide toggle
 * the native view directly, so Init must have run first.
 */
using UnityEngine;
using System;

public class AdWebViewIcon : MonoBehaviour{
	
	private bool isinit;

	private WebViewObject webviewobj;

	private bool iswebview;
	public bool IsWebView{
		get{return iswebview;}
		set{
			iswebview = value;
			Debug.Log ("AdWebViewIcon------>"+ gameObject.name + (iswebview ? "/On" : "/Off"));
			if(webviewobj!=null){
				Debug.LogWarning ("AdWebViewIcon--->Init Err!!");
				webviewobj.SetVisibility (iswebview);
			}
		}
	}

	public void Init(AdSetting.WebView.Icon param){
		AdSetting.WebView.Margin mergin = param.margin;
		String url = string.Empty;
		// Example: a 60 by 80 box at DpiRatio 1.5 gives ceil(60 * 1.5) = 90.
		int size = Mathf.CeilToInt(Mathf.Min (mergin.Width, mergin.Height) * DeviceInfo.DpiRatio);
		Debug.Log ("size--->" + size);
		if (param.mode == AdSetting.WebView.Icon.Mode.A) {
			// Mode A uses a different server path, rewrites the actkey segment of the base URL,
			// and sends no type parameter.
			url = PublicMethod.StringBuild(ServerExamination.BaseURL.Replace("actkey","ap_bana"),"escape_webview/escape_icon.php","?os=",Constans.OS,"&aid=",Constans.aid,"&iconsize=",size,"&bkcolor=FFFFFF");
		} else {
			url = PublicMethod.StringBuild(ServerExamination.BaseURL,"webview/icon.php","?os=",Constans.OS,"&aid=",Constans.aid,"&type=",param.TypeToString,"&iconsize=",size,"&bkcolor=FFFFFF");
		}

		// Only the first Init creates, loads and positions the view; a later call builds the URL
		// but changes nothing.
		if (webviewobj == null) {
			webviewobj = gameObject.AddComponent<WebViewObject> ();
			webviewobj.Init ((string msg) => {
				Debug.Log (string.Format ("CallFromJS[{0}]", msg));
			});
			Debug.Log("AdWebViewIcon-->Init URL："+url);
			Debug.Log ("AdWebViewIcon-->Init " + mergin.ToString());
			webviewobj.LoadURL (url);
			webviewobj.SetMargins (mergin.Left,mergin.Top,mergin.Right,mergin.Bottom);
			if (param.automaticDisplay) {
				Show ();
			}
		}
	}

	public void Show(){
		Debug.Log ("AdWebViewIcon--->Show");
		webviewobj.SetVisibility(true);
	}

	public void Hide(){
		Debug.Log ("AdWebViewIcon--->Hide");
		webviewobj.SetVisibility(false);
	}

	[Obsolete("非推奨の表示メソッドです。Showを使って下さい。")]
	public void VisibilityOff(){
		this.Show ();
	}

	[Obsolete("非推奨の非表示メソッドです。Hideを使って下さい。")]
	public void VisibilityOn(){
		this.Hide ();
	}
}
