/*
 * Opens share links for Twitter or LINE with a fixed promotional text, or sends server-supplied
 * text and the saved screenshot to SocialConnector.Share. OnSNS dispatches on the type field and
 * plays a selection sound. The Twitter and LINE paths set type and call SuccessFull, which picks
 * the URL by type. Share reads its text from ServerExamination.BaseURL and passes
 * ScreenShot.FilePath, so a screenshot should exist first.
 */
using UnityEngine;
using System.Collections;

public class Social : MonoBehaviour
{
	public struct URL
	{
		/// <summary>
		/// {0} receives the escaped share text.
		/// </summary>
		public const string Twitter = "https://twitter.com/intent/tweet?&text={0}";
		public const string LINE = "http://line.me/R/msg/text/?{0}";
		public const string FaceBook = "";
	}

	public enum SNSType
	{
		Twitter,
		LINE,
		FaceBook,
		All,
	}

	/// <summary>
	/// Decides both which branch OnSNS takes and which URL SuccessFull builds.
	/// </summary>
	public SNSType type;

	//拡散文章
	const string SNS_SHARE_STRINGS = "【最新作】\n『脱出ゲーム 名探偵コナン 地下室からの脱出』が\nGoogle Playにて好評配信中！！\n名探偵コナン脱出ゲームシリーズはここからチェック！！\nhttp://games.example/\n\n#コナン #脱出ゲーム　";

	//--- Twitter ---
	const string TWITTER_URL = "https://twitter.com/intent/tweet?text=";

	//--- LINE ---
	const string LINE_URL = "line://msg/text/";

	private void Start()
	{
		Init();
	}

	void Init()
	{

	}

	IEnumerator IGetText(string downloadurl, int field)
	{		
		WWWForm form = new WWWForm();
		form.AddField("com", field);

		using (WWW www = new WWW(downloadurl, form))
		{ // 通信開始
			
			yield return www;

			try
			{
				SuccessFull(SNS_SHARE_STRINGS);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.Message);
				yield break;
			}
		}
	}

	#region Button

	//---------- ボタン ----------

	public void OnSNS()
	{
		switch (type)
		{
			case SNSType.Twitter:
				Twitter();
				break;

			case SNSType.LINE:
				LINE();
				break;

			case SNSType.FaceBook:
				FaceBook();
				break;

			case SNSType.All:
				Share();
				break;
		}
        //決定音
        AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
    }
	
	/// <summary>
	/// 0-6の共有
	/// </summary>
	public void ShareTwitter()
	{
		type = SNSType.Twitter;
		SuccessFull(SNS_SHARE_STRINGS);
	}

	/// <summary>
	/// 0-6の共有
	/// </summary>
	public void ShareLine()
	{
		type = SNSType.LINE;
		SuccessFull(SNS_SHARE_STRINGS);
	}

	#endregion

	#region SNS

	//---------- 各SNS ----------

	private void Twitter()
	{
		type = SNSType.Twitter;
		SuccessFull(SNS_SHARE_STRINGS);
	}

	public int field;
	public void Twitter(int field)
	{
		type = SNSType.Twitter;
		
		SuccessFull(SNS_SHARE_STRINGS);
	}

	private void LINE()
	{
		type = SNSType.LINE;
		SuccessFull(SNS_SHARE_STRINGS);
	}

	public void LINE(int field)
	
	{
		type = SNSType.LINE;
		SuccessFull(SNS_SHARE_STRINGS);
	}

	private void FaceBook()
	{
		string url = string.Empty;
		if (!string.IsNullOrEmpty(url))
		{
			Application.OpenURL(url);
		}
	}

	/// <summary>
	/// SNS拡散の成功
	/// </summary>
	private void SuccessFull(string download_text)
	{
		string str = string.Empty;

		if (type == SNSType.Twitter)
		{
			str = string.Format(URL.Twitter, WWW.EscapeURL(download_text));
		}
		else if (type == SNSType.LINE)
		{
			str = "http://line.me/R/msg/text/?" + PublicMethod.MyEscapeURL(download_text);
		}
		// Every caller sets type to Twitter or LINE just before this, so str has been filled.
		Application.OpenURL(str);
	}

	#endregion

	#region Share

	//---------- ネイティブアプリ呼び出し ----------

	private void Share()
	{
		const int field = 0;

		StartCoroutine(IShareText(field));
	}

	private void ShareInField()
	{
		StartCoroutine(IShareText(0));
	}

	/// <summary>
	/// 拡散文章を取得する
	/// </summary>
	private IEnumerator IShareText(int field = 0)
	{
		WWWForm form = new WWWForm();
		form.AddField("com", field);

	    // Posts com=field to the twitter/str.php page under BaseURL.
	    string texturl = PublicMethod.StringBuild(ServerExamination.BaseURL, "twitter/str.php");

		using (WWW www = new WWW(texturl, form))
		{ // 通信開始
			
			// Yielding the WWW waits until the request finishes.
			yield return www;

			try
			{
				if (www.isDone && string.IsNullOrEmpty(www.error))
				{
					Debug.Log("www.text----------->" + www.text);
					// An empty response falls back to a short fixed text. A failed request logs
					// its error and shares nothing.
					SocialConnector.Share(
						string.IsNullOrEmpty(www.text) ? "拡散！" : www.text,
						string.Empty,
						ScreenShot.FilePath);
				}
				else
				{
					Debug.Log(www.error);
					yield break;
				}
			}
			catch (System.Exception e)
			{
				Debug.LogException(e);
				yield break;
			}
		}
	}

	#endregion
}
