/*
 * Starting the true ending sets its flags, deletes the bad-ending flag, shows the closing line and
 * logs a clear-stage entry. FadeOutLabelAndSprite waits a second, fades the label out, and only
 * then fades the black sprite.
 */
using UnityEngine;
using System.Collections;
using ActTransmission;

public class TrueEnd : MonoBehaviour {
	[SerializeField] 
	private UISprite fadeSprite;
	[SerializeField]
	private UILabel label;
	private string text = "その後、俺が未来を見ることは…\n2度と無くなった。";
	
	void Start(){
		SetText();
		PlayerPrefs.SetString("isTrueEnd", "true");
		PlayerPrefs.SetString("FromToTrueEnd", "true");
		// Together with BadEnd deleting FromToTrueEnd, this leaves only the flag of the ending
		// reached last.
		if(PlayerPrefs.HasKey("FromToBadEnd"))
			PlayerPrefs.DeleteKey("FromToBadEnd");
        PostData log = new PostData("clearstage", 20);
        StartCoroutine(DataTransmission.LogToServer(false, log));
	}
	
	void SetText(){
		label.text = text;
	}
	
	//ラベルをフェードアウトさせた後に黒フェードをフェードアウトさせる
	public void FadeOutLabelAndSprite(){
		StartCoroutine("I_FadeOutLabelAndSprite");
	}
	IEnumerator I_FadeOutLabelAndSprite(){
		yield return new WaitForSeconds(1f);
		IEnumerator labelIterator = MyEffect.AlphaFade<UILabel>(label, 1.2f, 0f, ()=> {ActiveExtention.SetActive(label, false);});
		// Yielding on the nested coroutine means the sprite fade starts only after the label's
		// 1.2-second fade has finished.
		yield return StartCoroutine(labelIterator);	
		IEnumerator spriteIterator = MyEffect.AlphaFade<UISprite>(fadeSprite, 1.2f, 0f, ()=> {ActiveExtention.SetActive(fadeSprite, false);});
		StartCoroutine(spriteIterator);		
	}
}
