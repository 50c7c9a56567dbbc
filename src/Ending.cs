/*
 * Drives the result screen. On start it fades the overlay sprite away, then plays the title font's
 * animation. The title button fades the overlay back and loads the scene stored in sceneName once
 * that fade completes. The review and report buttons open external URLs.
 */
using UnityEngine;
using System.Collections;

public class Ending : MonoBehaviour {
	//field
	IEnumerator corotine;
	
	[SerializeField]
	private UI2DSprite fadeSprite;
	[SerializeField]
	private UIPanel result;
	[SerializeField]
	private UI2DSprite font;
	
	private string sceneName = string.Empty;
	


	//property
	public UI2DSprite FadeSprite {
		get{ return this.fadeSprite; }
	}

	public UIPanel Result {
		get{ return this.result; }
	}



	//method
	void Start () {
		if(!ActiveExtention.ActiveSelf(fadeSprite))
				ActiveExtention.SetActive(fadeSprite, true);
		this.corotine = MyEffect.AlphaFade<UI2DSprite>(fadeSprite, 0.8f, 0f, ()=> {font.GetComponent<Animation>().Play();});
		StartCoroutine(this.corotine);
		AudioController.PlayMusic("OP_ED_リザルト");
	}

	public void OnPressTitleBtn(){
		// Must be set before the fade starts, because MoveScene reads it only when the fade's
		// completion callback runs.
		this.sceneName = "Title";
		FadeOutMoveScene();
		AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
	}

	void FadeOutMoveScene(){
		// The same coroutine field is reused. The scene loads only in the completion callback,
		// after the 0.8-second fade.
		corotine = MyEffect.AlphaFade<UI2DSprite>(fadeSprite, 0.8f, 255f, MoveScene);
		StartCoroutine(this.corotine);
	}
	
	void MoveScene(){
		Application.LoadLevel(this.sceneName);
	}
	
	public void OnReview(){	
		PlayerPrefs.SetString("ReviewFin", "Fin" );
		// The review address is read from PlayerPrefs, and the ReviewFin key is written before the
		// URL opens.
		string url = PlayerPrefs.GetString("reviewurl");
		Application.OpenURL(url);
		AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
	}
	public void OnReport(){
        string to = "support@studio.example";
		string body = PublicMethod.StringBuild("脱出コナン","：不具合報告");
		// The subject is URL-escaped before it is joined into the mailto link, so the Japanese
		// text and the colon stay valid in the URL.
		body = PublicMethod.StringBuild(PublicMethod.MyEscapeURL(body));
        string url = PublicMethod.StringBuild("mailto:", to, "?subject=", body);
        Application.OpenURL(url);
		AudioController.Play("タイトル_メニュー_ジョイント_セレクト_リザルト_ボタン");
    }
}
