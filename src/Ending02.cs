/*
 * Game manager for the second ending. It registers itself in the shared singleton before base
 * setup, hides the top UI, zeroes the bottom UI offset and overrides StartBGM with the ending
 * music.
 */
using UnityEngine;

public class Ending02 : GameManager {
	//field
	private Ending02Serif serif;
	
	
	//method
	protected override void Start () {
		
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
		serif = GetComponent<Ending02Serif>();
		
		base.Start();
		
		UiManager.TopUI.GetComponent<UIWidget>().alpha = 0f;
        UiManager.BottomUI.pixelOffset.y = 0f;
		
	}
	
	protected override void StartBGM(){
		AudioController.PlayMusic("ending");
	}
}
