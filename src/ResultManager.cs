/*
 * Result screen: starts MyEffect.AlphaFade on an overlay sprite at scene start, and opens the
 * review URL saved in PlayerPrefs after recording ReviewFin. StageSelect is loaded only from a
 * second fade's callback.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour {

	[SerializeField]
	UISprite fadesprite;
	void Start () {
		if(!fadesprite.ActiveSelf())
		{
			fadesprite.SetActive(true);
		}
		StartCoroutine(MyEffect.AlphaFade(fadesprite, 0.8f, 0f, null));
	}
	public void OnPressBtnReview()
	{
		AudioController.Play("UIボタン系");
		PlayerPrefs.SetString("ReviewFin", "Fin");
		string url = PlayerPrefs.GetString("reviewurl");
		Application.OpenURL(url);
	}
	public void OnpressSelectBtn()
	{
		fadesprite.SetActive(true);
		StartCoroutine(MyEffect.AlphaFade(fadesprite, 0.5f, 255f,() =>{
			AudioController.StopMusic();
			Application.LoadLevel("StageSelect");
		}));
	}
}
