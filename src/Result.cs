/*
 * Plays the fade tween forward on start while the result music plays. Then it disables the fade's
 * collider and calls onFinishFade if it is set. The select button reverses the fade and loads
 * StageSelect when that finishes.
 */
using UnityEngine;
using System;

public class Result : MonoBehaviour {
	//field
	[SerializeField] private TweenAlpha fade;
	
	public Action onFinishFade;
	
	
	void Start () {
		ActiveExtention.SetActive(fade, true);
		StartFadeOut();
		
		StartBGM();	
	}
	
	void StartBGM(){
		AudioController.PlayMusic("result_fee");
	}
	
	void StartFadeOut(){
		fade.SetOnFinished(OnEndStartFadeOut);
		fade.PlayForward();
	}
	
	void OnEndStartFadeOut(){
		ActiveExtention.ColliderOff<TweenAlpha>(fade);
		//NGUIのバグ回避用　もしかするとこのスクリプトだけかもしれない
		fade.RemoveOnFinished(new EventDelegate(OnEndStartFadeOut));
		//nullでないなら実行
		if(!onFinishFade.IsNull())
			onFinishFade();
	}

	public void OnSelectBtn() {
		// SetOnFinished replaces the earlier callback, so GoToSelect is the callback that runs at
		// the end of the reverse.
		fade.SetOnFinished(GoToSelect);
		fade.PlayReverse();
	}

	void GoToSelect() {
		UnityEngine.SceneManagement.SceneManager.LoadScene("StageSelect");
	}
}
