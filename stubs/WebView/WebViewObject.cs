// Stand-in for unity-webview (gree): WebViewObject, the native web view laid over the game.
// Nothing is drawn or fetched: it keeps the page address, the margins and whether it is shown.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	Callback callback;

	/// <summary>読み込んだページのアドレス</summary>
	public string Url { get; private set; }

	public bool Visible { get; private set; }

	public void Init(Callback cb = null)
	{
		callback = cb;
	}

	public void LoadURL(string url)
	{
		Url = url;
	}

	/// <summary>端末の情報を添えて読み込む（添える情報は無いので LoadURL と同じ）</summary>
	public void LoadURLWithData(string url)
	{
		Url = url;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool v)
	{
		Visible = v;
	}
}
