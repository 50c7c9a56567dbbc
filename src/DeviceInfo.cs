/*
 * Reads the Android display metrics once, in the static constructor, to derive density ratios and
 * a tablet flag, writes them to PlayerPrefs, then loads the public properties back from
 * PlayerPrefs. GetDispInfo sets fallback ratios, queries DisplayMetrics through the JNI bridge and
 * passes densityDpi to GetAndroidRatio. Whatever values it ends with are persisted, so a failed
 * query still stores the fallbacks.
 */
using UnityEngine;

public class DeviceInfo {

	public static int    Dpi      { get; private set; }
	public static float  DpiRatio { get; private set; }
	public static float  WebDpiRatio { get; private set; }		// ウェブビューの縮尺率(端末のピクセル数に依存、そのまま入れるとズームイン)

	public static bool   IsTablet { get; private set; }		//	タブレット判定

	/// <summary>
	/// Runs on first access to any member. Dpi comes only from the saved key, so it stays 0 until a
	/// query has succeeded on this or an earlier run.
	/// </summary>
	static DeviceInfo()
	{
		GetDispInfo();
		
		if( PlayerPrefs.HasKey( "Dpi" ) ){
			DeviceInfo.Dpi = PlayerPrefs.GetInt( "Dpi" , 0 );
		}
		DeviceInfo.DpiRatio = PlayerPrefs.GetFloat( "DpiRatio" , 0.5f );
		DeviceInfo.WebDpiRatio = PlayerPrefs.GetFloat( "WebDpiRatio" , 0.5f );
		//	タブレット判定初期化
		DeviceInfo.IsTablet = (PlayerPrefs.GetString( "istablet" , "false" ) == "true");
	}
	
	private static void GetDispInfo()
	{
		// These fallbacks match the 320 dpi case and are kept if getMetrics throws.
		DpiRatio = 0.5f;			//	Dpi　比率
		WebDpiRatio = 2.0f;			//	WebView	比率

		IsTablet = false;

		using (AndroidJavaObject dispMetrics = new AndroidJavaObject("android.util.DisplayMetrics"))
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					using (AndroidJavaObject windowMgr = activity.Call<AndroidJavaObject>("getWindowManager"))
					{
						using (AndroidJavaObject disp = windowMgr.Call<AndroidJavaObject>("getDefaultDisplay"))
						{
							try
							{
								disp.Call("getMetrics", dispMetrics);			// 画面の解像度取得
								int densitydpi = dispMetrics.Get<int>("densityDpi");
								GetAndroidRatio(densitydpi);
								PlayerPrefs.SetInt("Dpi" , densitydpi ) ;

								//	仮想インチを求め、6.5インチより大きいものをタブレットに入れる
								int width = dispMetrics.Get<int>("widthPixels");
								int height = dispMetrics.Get<int>("heightPixels");
								float xdpi = dispMetrics.Get<float>("xdpi");
								float ydpi = dispMetrics.Get<float>("ydpi");

								// Diagonal in inches from pixels over physical dpi: 1080x1920 at
								// 480 dpi gives 2.25 by 4.0, about 4.59 inches, so the device is
								// not a tablet.
								double inchX = width / xdpi;
								double inchY = height / ydpi;
								double screenSize = System.Math.Sqrt( System.Math.Pow(inchX, 2) + System.Math.Pow(inchY, 2));
								IsTablet = ( screenSize > 6.5 );


							}
							catch (AndroidJavaException e)
							{
								Debug.LogWarning("AdManager------>GetDispInfo Err");
								Debug.LogException(e);
							}
						}
					}
				}
			}
		}
		
		PlayerPrefs.SetFloat("DpiRatio", DpiRatio);
		PlayerPrefs.SetFloat("WebDpiRatio", WebDpiRatio);
		PlayerPrefs.SetString("istablet", (IsTablet) ? "true" : "false" );
	}
	
	/// <summary>
	/// Matches only the listed densities exactly. DpiRatio is about 160/dpi and WebDpiRatio is
	/// dpi/160, so 480 gives 0.333 and 3.0, while an unlisted value such as 400 falls to 1.0 and
	/// 1.0.
	/// </summary>
	private static void GetAndroidRatio(int densitydpi)
	{
		switch( densitydpi ){
		case 120:
			DpiRatio = 1.333f;		//	dpi120以下はLDPIだが、1.333でどんな画面でも1000以上にはなると判断
			WebDpiRatio = 0.75f;
			break;
		case 160:
			DpiRatio = 1.0f;
			WebDpiRatio = 1.0f;
			break;
		case 240:
			DpiRatio = 0.666f;
			WebDpiRatio = 1.5f;
			break;
		case 320:
			DpiRatio = 0.5f;
			WebDpiRatio = 2.0f;
			break;
		case 480:
			DpiRatio = 0.333f;
			WebDpiRatio = 3.0f;
			break;
		case 640:
			DpiRatio = 0.25f;
			WebDpiRatio = 4.0f;
			break;
		default:
			DpiRatio = 1.0f;			//	上記以外のdpi
			WebDpiRatio = 1.0f;
			break;
		}

	}
}
