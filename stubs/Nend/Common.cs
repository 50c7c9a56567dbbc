// Stand-in for the Nend ad plug-in (nendSDK-Unity): NendUnityPlugin.Common, the enums and error
// arguments of its events.
using System;

namespace NendUnityPlugin.Common
{
	/// <summary>広告の寄せ方（ビットの和で持つ。64 以上はスプライトに合わせる）</summary>
	public enum Gravity
	{
		TOP = 2,
		BOTTOM = 8,
		CUSTOM = 64,
	}

	public enum NendAdInterstitialStatusCode
	{
		SUCCESS = 0,
		INVALID_RESPONSE_TYPE = 1,
		FAILED_AD_REQUEST = 2,
		FAILED_AD_DOWNLOAD = 3,
	}

	public enum NendAdInterstitialClickType
	{
	}

	public enum NendAdInterstitialShowResult
	{
	}

	public class NendAdErrorEventArgs : EventArgs
	{
		public NendAdErrorEventArgs(string message)
		{
			Message = message;
		}

		public string Message { get; private set; }
	}
}
