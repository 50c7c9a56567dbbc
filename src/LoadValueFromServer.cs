/*
 * Fetches a settings XML from the server in Awake and copies its values into PlayerPrefs.
 * LoadingXml builds the URL and skips the fetch if the last one was too recent. Otherwise it loads
 * the document and runs SetAppliSettings, then SetGameSettings. Each failure falls back to the
 * matching Faild method, which writes defaults only for keys still absent, so values from an
 * earlier successful fetch survive.
 */
using UnityEngine;
using System.Xml;

public class LoadValueFromServer : MonoBehaviour {

	private XmlDocument doc = new XmlDocument();
	/// <summary>
	/// Throttles only when negative. A fetch runs once now plus this many minutes is at or past the
	/// saved time, so -1 allows at most one fetch per minute.
	/// </summary>
	public  int updateRag = -1;				//	サーバーにアクセスし続けないように次回取得までの時間（分）
	
	void Awake(){
		LoadingXml();
	}

	private void LoadingXml()
	{
		string _xml_path = string.Empty;
		_xml_path = "init_and.php";
		//　設定ファイルURL
		string _xml_uri = PublicMethod.StringBuild(ServerExamination.MiladexURL, _xml_path, "?version=", "100"
		);
		
		System.DateTime _date = System.DateTime.Now;
		// With no saved time, the default date in 2000 makes the comparison positive, so the first
		// run fetches.
		System.DateTime _dataModel = System.DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime" , "01/01/2000 00:00:00" ));//	ひな形日付
		int rag = System.DateTime.Compare( System.DateTime.Now.AddMinutes( updateRag ), _dataModel ) ; 
		
		
		Debug.Log ("XMLFilePath------------>" + _xml_uri);
		// Example with updateRag -60: with the last fetch at 10:30 and now at 11:00, the shifted
		// time is 10:00, which is earlier, so rag is negative and the fetch is skipped; at 11:31
		// the shifted time is 10:31 and the fetch runs.
		if( 0 > rag ){
			Debug.Log("LoadXml:dont update");
			return;
		}
		Debug.Log("LoadXml:start update");
		// The time is saved before the download, so a failed fetch still starts a new wait.
		PlayerPrefs.SetString("getSettingXmlTime" , _date.ToString() );

		try{
			XmlReaderSettings settings = new XmlReaderSettings();
			// Rejects documents that carry a DTD. The document is read from the URL inside Awake,
			// so the frame waits until it arrives or the read fails.
			settings.ProhibitDtd = true;
			using( XmlReader reader = XmlReader.Create( _xml_uri, settings ) ){
				doc.Load( reader );
			}
			
			// The nesting decides which defaults apply. A load failure defaults both groups. An
			// application-settings failure defaults only that group and skips the game settings. A
			// game-settings failure defaults only the game group. Keys written before a failure
			// keep their new values.
			try{// 広告各種設定
				SetAppliSettings();
				
				try{// アプリ固有のゲーム設定
					SetGameSettings();
				}catch(System.IO.IOException	_e){
					string _err = PublicMethod.StringBuild( "GameSetting Err!!!\n" ,_e.Message );
					SetGameSettingsFaild( _err );
				}catch( System.Exception e ){
					string _err = PublicMethod.StringBuild( "GameSetting Err!!!\n" ,e.Message );
					SetGameSettingsFaild( _err );
				}
			}catch(System.IO.IOException	_e){
				string _err = PublicMethod.StringBuild( "AppliSetting Err!!!\n" ,_e.Message );
				SetAppliSettingsFaild( _err );
			}catch( System.Exception e ){
				string _err = PublicMethod.StringBuild( "AppliSetting Err!!!\n" ,e.Message );
				SetAppliSettingsFaild( _err );
			}
		}catch(System.IO.IOException	_e){
			string _err = PublicMethod.StringBuild( "LoadXML Err!!!\n" ,_e.Message );
			LoadFaild( _err );
		}catch( System.Exception e ){
			string _err = PublicMethod.StringBuild( "LoadXML Err!!!\n" ,e.Message );
			LoadFaild( _err );
		}
	}
	
	/// <summary>
	/// Copies values at fixed paths under settings into PlayerPrefs through the MyExtention
	/// helpers, sometimes under a key spelled differently from the element, as actadrate becomes
	/// actadRate.
	/// </summary>
	private void SetAppliSettings()
	{
		//	広告表示モード設定
		string adenable = MyExtention.StringParse( doc, "settings/adenable");
		PlayerPrefs.SetString("adenable" , adenable);

		//	下部バナー設定
		string bannermode = MyExtention.StringParse( doc, "settings/bannermode");
		PlayerPrefs.SetString("bannermode" , bannermode);

		//	上部バナー設定
		string topbanner = MyExtention.StringParse( doc, "settings/bannermode");
		PlayerPrefs.SetString("topbannermode" , topbanner);

		//	レクアングル設定
		string rectangle = MyExtention.StringParse( doc, "settings/rectanglemode");
		PlayerPrefs.SetString("rectanglemode" , rectangle);

		//	アイコン広告設定
		string iconad = MyExtention.StringParse( doc, "settings/iconadmode");
		PlayerPrefs.SetString("iconadmode" , iconad);

		//	壁設定
		string wall = MyExtention.StringParse( doc, "settings/wallmode");
		PlayerPrefs.SetString("wallmode" , wall);

		//	インタースティシャル設定
		string interstitial = MyExtention.StringParse( doc, "settings/interstitialmode");
		PlayerPrefs.SetString("interstitialmode" , interstitial);

		//	メニューから出る広告表示レート
		int rate = MyExtention.IntParse( doc, "settings/actadrate");
		PlayerPrefs.SetInt("actadRate" , rate);

		//	板挟みにする広告のパッケージ
		string pack = MyExtention.StringParse( doc, "settings/actadpackage");
		PlayerPrefs.SetString("actadPackage" , pack);

	}

	private void SetGameSettings()
	{
		//	LINEで送るURL
		string lineurl = MyExtention.StringParse( doc, "settings/game/lineurl");
		PlayerPrefs.SetString("lineurl" , lineurl);

		//	レビュー誘導url
		string reviewUrl = "https://play.google.com/store/apps/details?id=com.example.escapegame";
		PlayerPrefs.SetString("reviewurl" , reviewUrl);

		//	移動ツールのポジション位置設定
		int toolpos = MyExtention.IntParse( doc, "settings/game/toolpos");
		PlayerPrefs.SetInt("toolpos" , toolpos);

		//	メニューの広告表示レート設定
		int menu_inter_rate = MyExtention.IntParse( doc, "settings/game/inter_rate_menu");
		PlayerPrefs.SetInt("inter_rate_menu" , menu_inter_rate);

		//	ローンチ画像表示時間
		float launch_view_duration = MyExtention.FroatParse( doc, "settings/game/open_door_duration");
		PlayerPrefs.SetFloat("open_door_duration" , launch_view_duration);

		//	価格変動モード
		string set_price_mode = MyExtention.StringParse( doc, "settings/game/set_price_mode");
		PlayerPrefs.SetString("set_price_mode" , set_price_mode);

		//	price
		int price = MyExtention.IntParse( doc, "settings/game/price");
		PlayerPrefs.SetInt("price" , price);

		//	bottom_btn_size
		int bottom_btn_size = MyExtention.IntParse( doc, "settings/game/bottom_btn_size");
		PlayerPrefs.SetInt("bottom_btn_size" , bottom_btn_size);

	}


	
	//	XML読み込みエラー
	private void LoadFaild( string err ){
		if( !string.IsNullOrEmpty( err ) ){
			Debug.LogError( err );
		}
		// The group methods are called with no error text, so the message is logged once.
		SetAppliSettingsFaild();
		SetGameSettingsFaild();
	}
	private void SetAppliSettingsFaild( string err = "" ){
		if( !string.IsNullOrEmpty( err ) ){
			Debug.LogError( err );
		}
		// A key already stored, even with an empty string, is left as it is.
		if( !PlayerPrefs.HasKey( "actadRate" ) ){ PlayerPrefs.SetInt("actadRate" , 0); }
		if( !PlayerPrefs.HasKey( "adenable" ) ){ PlayerPrefs.SetString("adenable" , "adon"); }
		if( !PlayerPrefs.HasKey( "bannermode" ) ){ PlayerPrefs.SetString("bannermode" , "nend"); }
		if( !PlayerPrefs.HasKey( "rectanglemode" ) ){ PlayerPrefs.SetString("rectanglemode" , "nend"); }
		if( !PlayerPrefs.HasKey( "iconadmode" ) ){ PlayerPrefs.SetString("iconadmode" , "nend"); }
		if( !PlayerPrefs.HasKey( "wallmode" ) ){ PlayerPrefs.SetString("wallmode" , "appp"); }
		if( !PlayerPrefs.HasKey( "interstitialmode" ) ){ PlayerPrefs.SetString("interstitialmode" , "nend"); }
		if( !PlayerPrefs.HasKey( "actadPackage" ) ){ PlayerPrefs.SetString("actadPackage" , "com.app.supp.aaaaaa"); }
		if( !PlayerPrefs.HasKey( "actadRate" ) ){ PlayerPrefs.SetInt("actadRate" , 10); }
	}
	private void SetGameSettingsFaild( string err = "" ){
		if( !string.IsNullOrEmpty( err ) ){
			Debug.LogError( err );
		}

		string url = string.Empty;
		url = "https://play.google.com/store/apps/details?id=com.example.escapegame";

		// Both addresses default to the same store page. Only these four game keys get fallbacks,
		// so open_door_duration, set_price_mode, price and bottom_btn_size have none here.
		if( !PlayerPrefs.HasKey( "lineurl" ) ){ PlayerPrefs.SetString("lineurl" , url ); }
		if( !PlayerPrefs.HasKey( "reviewurl" ) ){ PlayerPrefs.SetString("reviewurl" , url ); }
		if( !PlayerPrefs.HasKey( "toolpos" ) ){ PlayerPrefs.SetInt("toolpos" , 15); }
		if( !PlayerPrefs.HasKey( "inter_rate_menu" ) ){ PlayerPrefs.SetInt("inter_rate_menu" , 30); }
	}


	
}
