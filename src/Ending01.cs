/*
 * Game manager for the first ending. It registers itself in the shared singleton before base
 * setup, hides the top UI, zeroes the bottom UI offset, opens the door and overrides StartBGM with
 * the ending music.
 */
using UnityEngine;

public class Ending01 : GameManager {
	//field
	private Ending01Serif serif;

	
	//method
	protected override void Start () {
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
        serif = GetComponent<Ending01Serif>();
		
		base.Start();
		
        UiManager.TopUI.GetComponent<UIWidget>().alpha = 0f;
        UiManager.BottomUI.pixelOffset.y = 0f;
		door.Open();
	}
	
	protected override void StartBGM(){
		AudioController.PlayMusic("ending");
	}
}
