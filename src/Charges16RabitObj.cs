/*
 * Blinks the rabbit's eyes in a fixed order. Setting TargetEyeNo counts the blink and closes that
 * eye, which reopens after 0.35 seconds, and the next eye follows 0.35 seconds later. After five
 * blinks it waits 1.2 seconds and restarts. The order 1,3,0,1,2 needs at least four eye sprites
 * under faceParts.
 */
using System.Collections.Generic;
using UnityEngine;
using EscapeGameData;

public class Charges16RabitObj : MonoBehaviour {

	[SerializeField] private Transform faceParts;
	private List<UISprite> eyes;
	private List<int> pattern;
	private int tartgetEyeNo;

	public Charges16RabitObj(){
		eyes = new List<UISprite>();
		pattern = new List<int>(){ 1,3,0,1,2};
	}

	public bool isPlaying{
		get;
		private set;
	}

	private int count;
	private int TargetEyeNo{
		get{
			return tartgetEyeNo;
		}
		set{
			tartgetEyeNo = value;
			count++;
			closeEye();
		}
	}

	private void Start(){
		eyes = faceParts.GetAllChildren<UISprite>();
	}

	public void StartLoopPattern(){
		if(isPlaying){
			return;
		}
		count = 0;
		eyes.ForEach(t=> t.spriteName = "st46_usagi_eye_open");
		TargetEyeNo = pattern[count];
		isPlaying = true;
	}

	private void closeEye(){
		eyes[TargetEyeNo].spriteName = "st46_usagi_eye_close";
		CoroutineCommon.CallWaitForSeconds (0.35f, OpenEye);
	}

	private void OpenEye(){
		eyes[TargetEyeNo].spriteName = "st46_usagi_eye_open";
		// count reaches 5 only after pattern[4] has blinked, which ends the cycle.
		if(count == 5){
			isPlaying = false;
			CoroutineCommon.CallWaitForSeconds(1.2f,StartLoopPattern);
		} else {
			CoroutineCommon.CallWaitForSeconds(0.35f, SetNextTargetNo);
		}
	}

	private void SetNextTargetNo(){
		TargetEyeNo = pattern[count];
	}
}
