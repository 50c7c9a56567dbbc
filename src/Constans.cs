/*
 * Holds the app's fixed identifiers, server roots, relative server paths and game limits as
 * compile-time constants.
 */
using UnityEngine;

public static class Constans
{

	public const string バンドル名 = "com.escapegame";
	public const string アプリ名 = "脱出ゲーム";
	public const string バンドルバージョン = "1.0.0";

	public const string バージョン = "100";
	/// <summary>
	/// OS and aid are sent as the os and aid query parameters of every ad web view URL.
	/// </summary>
	public const string OS = "android";
	/// <summary>
	/// AdWebViewIcon replaces this same text in the base URL for its mode A page.
	/// </summary>
	public const string AppBundle = "actkey";

	public const string aid = "YOUR_APP_ID";

	public const string baseurl = "http://game-portal.example/";
	public const string subbaseurl = "https://escape05.title-server.example/";
	public const string cybirdurl = "https://escape05.title-server.example/";
	/// <summary>
	/// These paths carry no scheme or host and are joined to a base address by the code that uses
	/// them.
	/// </summary>
	public const string AndroidInstalCheckURL = "access_a.php";
	public const string iOSInstalCheckURL = "access_i.php";
	public const string ActPackageURL = "adview.php";
	public const string TwitterURL = "twitter/str.php";
	public const string LINEURL = "line/str.php";
	public const string ShareURL = "twitter/str.php";
	public const string LoadXML_a_URL = "init_and.php";
	public const string LoadXML_i_URL = "init_ios.php";
	public const string Escape_a_URL = "ap_bana/escape_bana_a.php";
	public const string Escape_i_URL = "ap_bana/escape_bana_i.php";

	public const int MaxStageNum = 30;
	public const int MaxBtNum = 5;
	public const int RoomNum = 8;
	public const int MaxItemNum = 4;

	public const string RegistryURL = "clear_update.php";
	public const string InstallCheck = "installcheck.php";
	public const string EscapeBannerURL = "escape_webview/escape_banner.php";


	public const decimal DamagePopupMedium = 20;
	
}
