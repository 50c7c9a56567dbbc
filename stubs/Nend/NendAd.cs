// Stand-in for the Nend ad plug-in (nendSDK-Unity): NendUnityPlugin.AD banner, icon and
// interstitial. No network: each keeps its parameters and shown/hidden state, banners and icons
// report loaded and received on their first frame, and a loaded interstitial reports SUCCESS on
// the frame after Load and "shown" when shown.
using System;
using UnityEngine;
using NendUnityPlugin.Common;

namespace NendUnityPlugin.AD
{
	/// <summary>バナーとアイコンに共通：読み込みの通知と表示の状態</summary>
	public abstract class NendAdView : MonoBehaviour
	{
		public event EventHandler AdLoaded;
		public event EventHandler AdReceived;
		public event EventHandler<NendAdErrorEventArgs> AdFailedToReceive;
		public event EventHandler AdClicked;

		public bool IsShown { get; private set; }

		void Start()
		{
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
			if (AdReceived != null) AdReceived(this, EventArgs.Empty);
		}

		public void Show()
		{
			IsShown = true;
		}

		public void Hide()
		{
			IsShown = false;
		}
	}

	public class NendAdBanner : NendAdView
	{
		public event EventHandler AdBacked;

		NendBannerParam param;

		public void SetParams(NendBannerParam param)
		{
			this.param = param;
		}
	}

	public class NendAdIcon : NendAdView
	{
		NendIconParam param;

		public void SetParams(NendIconParam param)
		{
			this.param = param;
		}
	}

	public class NendAdInterstitialLoadEventArgs : EventArgs
	{
		public NendAdInterstitialLoadEventArgs(NendAdInterstitialStatusCode statusCode)
		{
			StatusCode = statusCode;
		}

		public NendAdInterstitialStatusCode StatusCode { get; private set; }
	}

	public class NendAdInterstitialClickEventArgs : EventArgs
	{
		public NendAdInterstitialClickType ClickType { get; private set; }
	}

	public class NendAdInterstitialShowEventArgs : EventArgs
	{
		public NendAdInterstitialShowResult ShowResult { get; private set; }
	}

	public class NendAdInterstitial : MonoBehaviour
	{
		static NendAdInterstitial instance;

		/// <summary>プラグインの常駐オブジェクト（初めて使う時に作る）</summary>
		public static NendAdInterstitial Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject();
					go.name = "NendAdInterstitial";
					DontDestroyOnLoad(go);
					instance = go.AddComponent<NendAdInterstitial>();
				}
				return instance;
			}
		}

		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
		public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
		public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked;

		bool loading;

		/// <summary>表示した回数</summary>
		public int ShownCount { get; private set; }

		public void Load(string apiKey, string spotId)
		{
			// apiKey and spotId are ignored here, while the real plug-in requests an ad for them.
			loading = true;
		}

		void Update()
		{
			if (!loading) return;
			loading = false;
			if (AdLoaded != null) AdLoaded(this, new NendAdInterstitialLoadEventArgs(NendAdInterstitialStatusCode.SUCCESS));
		}

		public void Show(string spotId)
		{
			// Unlike the real plug-in, this counts and reports a show for any spotId, whether or
			// not a load has finished, and leaves ShowResult at its default.
			ShownCount++;
			if (AdShown != null) AdShown(this, new NendAdInterstitialShowEventArgs());
		}
	}
}
