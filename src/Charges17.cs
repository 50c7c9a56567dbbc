/*
 * Runs a stage with two keypads, told apart by the tag string passed to GetAnswerWithTenkey. A
 * correct pattern keypad deactivates bgTenkeys[0]. A correct number keypad plays the match line,
 * turns off bgTenkeys[1]'s collider and unlocks the door. A wrong answer on either keypad plays
 * the mismatch line and runs the shared mismatch handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EscapeGameData;

public class Charges17 : GameManager {

	[Flags]
	private enum StageFlag{
		none		= 0 << 0,
	}

	private StageFlag flag;
	[SerializeField] private List<ZoomPoint> bgTenkeys = new List<ZoomPoint>();

	private SerifCharges17 SerifCharges17 {
		get; 
		set; 
	}

	protected override void Start(){
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
		SerifCharges17 = GetComponent<SerifCharges17>();
		base.Start();
	}

	protected override void TouchAction(Transform _hit){
	}

	/// <summary>
	/// Tags other than the two shown are ignored.
	/// </summary>
	public override void GetAnswerWithTenkey(string _tag, bool _result){
		if(_tag == "パターンテンキーの結果"){
			AnswerForPatternTenkey(_result);
		} else if(_tag == "ドア上数字テンキー結果"){
			AnswerForNumberTenkey(_result);
		}
	}

	private void AnswerForPatternTenkey(bool _result){
		if(_result){
			CaseMatchPatternTenkey();
		} else {
			CaseUnMatchPatterntenkey();
		}
	}

	private void AnswerForNumberTenkey(bool _result){
		if(_result){
			CaseMatchNumberTenkey();
		} else {
			CaseUnMatchNumberTenkey();
		}
	}

	private void CaseMatchPatternTenkey(){
		bgTenkeys[0].SetActive(false);
	}

	private void CaseUnMatchPatterntenkey(){
		SerifCharges17.UnMatchSerif();
		UnMatchAnswer();
	}

	private void CaseMatchNumberTenkey(){
		SerifCharges17.MatchSerif();
		bgTenkeys[1].ColliderOff();
		DoorLockOff();
	}

	private void CaseUnMatchNumberTenkey(){
		SerifCharges17.UnMatchSerif();
		UnMatchAnswer();
	}

	public void DoorLockOff(){
		door.RestrictionOff();
	}
}
