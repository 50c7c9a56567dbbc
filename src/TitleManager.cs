/*
 * Drives the title screen. Awake shows the agreement. Start plays the title music, calls
 * MyEffect.AlphaFade on the fade sprite with target 0 and then disables its collider, records a
 * review flag and reads three end-state flags from PlayerPrefs. Each navigation button plays the
 * menu sound and calls ChangeScene. ChangeScene ignores repeated calls, fades to 255 and loads the
 * scene once the fade finishes. The remaining buttons open the URL constants.
 */
using UnityEngine;

public class TitleManager : MonoBehaviour
{
	[SerializeField]
	UISprite fadesprite;

	[SerializeField]
	UI2DSprite moreAppBtn;

    [SerializeField]
    LoadSceneName loadSceneName;

	public struct URL
    {
        public const string
            Elua = "https://terms.example/info/terms/googleplay/",
            Inq = "https://support.example/sp-inq/?id=&minor=YOUR_INQUIRY_ID";
    }

    enum LoadSceneName
    {
		Opening, st1
	}

	bool isFromToBadEnd { get; set; }

	bool isFromToTrueEnd { get; set; }

	bool isTrueEnd { get; set; }

	#region unity method

	void Awake(){		
		ShowAgreement();
	}
	
	void Start()
    {
        AudioController.PlayMusic("top");
		
		if (!fadesprite.ActiveSelf())
		{
			fadesprite.SetActive(true);
		}
		
		StartCoroutine(MyEffect.AlphaFade(fadesprite, 0.8f, 0, () =>
		{
			fadesprite.InVailCollider();
		}));

		PlayerPrefs.SetString("AnswerReview", "ReviewOK");
		// Each flag is true only when the stored string is exactly "true". A missing key reads as
		// empty and gives false.
		isFromToBadEnd = PlayerPrefs.GetString("FromToBadEnd", string.Empty) == "true";
		isFromToTrueEnd = PlayerPrefs.GetString("FromToTrueEnd", string.Empty) == "true";
		isTrueEnd = PlayerPrefs.GetString("isTrueEnd", string.Empty) == "true";
	}

	#endregion unity method

    bool isChanging { get; set; }

    void ChangeScene(string _name)
    {
        if (isChanging)
        {
            return;
        }
        // The flag is set before the fade starts and never cleared, so only the first press on
        // this screen loads a scene.
        isChanging = true;

        if (!fadesprite.ActiveSelf())
        {
            fadesprite.SetActive(true);
        }

        StartCoroutine(MyEffect.AlphaFade(fadesprite, 0.8f, 255, () =>
        {
            AudioController.StopMusic();
            Application.LoadLevel(_name);
        }));
	}
	
	#region onPress

	public void OnPressStartBtn()
    {
        AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
		// The scene name is the enum value's name, Opening or st1.
		ChangeScene(loadSceneName.ToString());
    }

	public void OnpressSelectBtn()
    {
        AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
		ChangeScene("StageSelect");
	}

	public void OnPressEndingBtn()
    {
        AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
		ChangeScene("Ending");
	}
	
	#endregion onPress

	public void OnPressEluaBtn()
    {
		AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");

        if (!string.IsNullOrEmpty(URL.Elua))
        {
            Application.OpenURL(URL.Elua);
        }
	}

	public void OnPressInqBtn()
    {
		ShowAgreement();	
		AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");

        if (!string.IsNullOrEmpty(URL.Inq))
        {
            Application.OpenURL(URL.Inq);
        }
    }
	
	#region EluaMethod
	public bool ShowAgreement() {
		CYComplianceAndroid cy = new CYComplianceAndroid();
		return cy.show(20160501, URL.Elua);
	}
	
	public void OnFinishAgreement (string message) {
	}
	#endregion EluaMethod
}
