/*
 * Toggles an infrared state on the glass, swaps between the two glass sprites, and reports the new
 * state to the current game manager under the tag "InfraredSwitch".
 */
using UnityEngine;
using EscapeGameData;

public class Charges17Glass : MonoBehaviour {

	[SerializeField] private UISprite glass;

	public bool IsInfraredOn {
		get;
		set;
	}
		
	public void InfraredSwitch(){
		if(IsInfraredOn){
			IsInfraredOn = false;
		} else {
			IsInfraredOn = true;
		}
		ChangeGlassSprite();
		SendSwitchInfo();
	}

	private void ChangeGlassSprite(){
		string _name = string.Empty;
		if(IsInfraredOn){
			_name = "st47_glass_2";
		} else {
			_name = "st47_glass_1";
		} 
		glass.spriteName = _name;
	}

	private void SendSwitchInfo(){
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.ReceiveEventResult("InfraredSwitch",IsInfraredOn );
	}
}
