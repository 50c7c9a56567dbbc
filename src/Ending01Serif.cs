/*
 * Starts the first ending's conversation 0.2 seconds after Start. Entry 11 of the event table
 * closes the door with camera and room shakes. When the text window closes, a reversed fade leads
 * to the StageSelect scene.
 */
using UnityEngine;
using System;

public class Ending01Serif : SerifSetting {
	//property
	private Ending01 Manager {get; set;}
	
	
	//method
	protected override void Start () {
		base.Start();
		Manager = GetComponent<Ending01>();
        // Runs after a delay, by which time base.Start has run and Manager is set.
        Invoke("SetStartSerif", 0.2f);

    }

    void SetStartSerif(){
        // When 最初の会話を表示するか is しない, no conversation, event table or fade handler is set up.
        if(最初の会話を表示するか == IsEnableConversation.しない)
            return;
        
        LoadStageConversationSerif("エンディング1");
        
		int[] nums = {11};
		Action[] actions = {CloseDoor};
		MyExtention.AddTable(eventDictionary, nums, actions);
		
		SetConversaion(StageConversation, SerifCounter);
		// GoToResult removes this handler before the scene loads, so it does not stay attached to
		// the shared Serif.
		Singleton<EscapeGameData.EscapeGame>.Instance.Serif.onCloseTextWindow += FadeEffect;
    }
	
	void FadeEffect(){
		TweenAlpha fade = Singleton<EscapeGameData.EscapeGame>.Instance.UIManager.Fade;
		fade.SetOnFinished(GoToResult);
		fade.PlayReverse();
	}
	
	void GoToResult(){
		Singleton<EscapeGameData.EscapeGame>.Instance.Serif.onCloseTextWindow -= FadeEffect;
		UnityEngine.SceneManagement.SceneManager.LoadScene("StageSelect");
	}
	
	void CloseDoor(){
		Singleton<EscapeGameData.EscapeGame>.Instance.Effet.ShakeUICamera();
		Singleton<EscapeGameData.EscapeGame>.Instance.Effet.ShakeRoom();
		Manager.Door.RestrictionOn();
		Manager.Door.Close();
	}
}
