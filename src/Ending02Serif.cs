/*
 * Starts the second ending's conversation 0.2 seconds after Start, with an empty event table. When
 * the text window closes, it reverses the shared fade and loads the Result scene, first
 * unsubscribing its handler.
 */
using UnityEngine;
using System;

public class Ending02Serif : SerifSetting {
	//property
	private Ending02 Manager {get; set;}
	
	//method
	protected override void Start () {
		base.Start();
		Manager = GetComponent<Ending02>();
		Invoke("SetStartSerif", 0.2f);
	}

	void SetStartSerif(){
        if(最初の会話を表示するか == IsEnableConversation.しない)
            return;
        
        LoadStageConversationSerif("エンディング2");
		// Empty arrays still pass through AddTable, so this stage registers no numbered events.
		int[] nums = new int[0];
		Action[] actions = new Action[0];
		MyExtention.AddTable(eventDictionary, nums, actions);
		
		SetConversaion(StageConversation, SerifCounter);
		Singleton<EscapeGameData.EscapeGame>.Instance.Serif.onCloseTextWindow += FadeEffect;
	}
	
	void FadeEffect(){
		TweenAlpha fade = Singleton<EscapeGameData.EscapeGame>.Instance.UIManager.Fade;
		fade.SetOnFinished(GoToResult);
		fade.PlayReverse();
	}
	
	void GoToResult(){
		Singleton<EscapeGameData.EscapeGame>.Instance.Serif.onCloseTextWindow -= FadeEffect;
		UnityEngine.SceneManagement.SceneManager.LoadScene("Result");
	}
}
