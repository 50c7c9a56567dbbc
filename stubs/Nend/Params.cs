// Stand-in for the parameter holders of the Nend ad plug-in as the game's ad settings hand them
// to NendAdBanner/NendAdIcon.SetParams and read the interstitial keys from them.
namespace NendUnityPlugin.Common
{
	[System.Serializable]
	public class NendMargin
	{
		public float left;
		public float top;
		public float right;
		public float bottom;
	}

	[System.Serializable]
	public class NendBannerParam
	{
		public enum BannerSize
		{
			SIZE_320x50,
			SIZE_300x250,
		}

		public BannerSize size;
		public bool adjustSize;
		public Gravity[] gravity = new Gravity[0];
		public NendMargin margin = new NendMargin();
	}

	[System.Serializable]
	public class NendIconParam
	{
		[System.Serializable]
		public class Icon
		{
			public int size;
			public NendMargin margin = new NendMargin();
		}

		public Icon[] icon = new Icon[0];
	}

	[System.Serializable]
	public class NendInterParam
	{
		public enum Mode
		{
			normal,
			account,
		}

		[System.Serializable]
		public class NendID
		{
			public string apiKey;
			public int spotID;
		}

		[System.Serializable]
		public class Account
		{
			public NendID android = new NendID();
		}

		public Mode mode;
		public Account account = new Account();
	}
}
