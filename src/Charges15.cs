/*
 * Runs a keypad-only stage, where taps are ignored by the empty TouchAction. A correct keypad
 * answer calls ColliderOff on the keypad and the door hint, plays the match line and unlocks the
 * door.
 */
using System;
using UnityEngine;
using EscapeGameData;

public class Charges15 : GameManager {

	[Flags]
	private enum StageFlag{
		none		= 0 << 0,
	}

	private StageFlag flag;
	[SerializeField] private ZoomPoint bgTenkey;
	[SerializeField] private ZoomPoint onDoorHint;

	private SerifCharges15 SerifCharges15 {
		get; 
		set; 
	}

	protected override void Start(){
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
		SerifCharges15 = GetComponent<SerifCharges15>();
		base.Start();
	}

	protected override void TouchAction(Transform _hit){
	}

	public override void GetAnswerWithTenkey(bool _result){
		if(_result){
			CaseMatch();
		} else {
			CaseUnMatch();
		}
	}

	private void CaseMatch(){
		bgTenkey.ColliderOff();
		onDoorHint.ColliderOff();
		SerifCharges15.MatchSerif();
		DoorLockOff();
	}

	/// <summary>
	/// A wrong answer runs the shared mismatch handling first, then the mismatch line.
	/// </summary>
	private void CaseUnMatch(){
		UnMatchAnswer();
		SerifCharges15.UnMatchSerif();
	}


	public void DoorLockOff(){
		door.RestrictionOff();
	}
}
