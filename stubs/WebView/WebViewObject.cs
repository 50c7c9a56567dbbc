// Stand-in for unity-webview (gree): WebViewObject, the native web view laid over the game.
// Nothing is drawn: it fetches the page it is told to load (the game's server), and keeps the
// page address, its text, the margins and whether it is shown.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

	Callback callback;
	Task<string> page;

	/// <summary>読み込んだページのアドレス</summary>
	public string Url { get; private set; }

	/// <summary>読み込んだページの中身（読めなければ null）</summary>
	public string Page { get { return page != null && page.Wait(TimeSpan.FromSeconds(10)) ? page.Result : null; } }

	public bool Visible { get; private set; }

	public void Init(Callback cb = null)
	{
		callback = cb;
	}

	public void LoadURL(string url)
	{
		Url = url;
		page = Fetch(url);
	}

	/// <summary>端末の情報を添えて読み込む（添える情報は無いので LoadURL と同じ）</summary>
	public void LoadURLWithData(string url)
	{
		LoadURL(url);
	}

	static async Task<string> Fetch(string url)
	{
		try { return await s_Client.GetStringAsync(url).ConfigureAwait(false); }
		catch (Exception) { return null; }
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool v)
	{
		Visible = v;
	}
}
