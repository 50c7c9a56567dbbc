/*
 * Runs a rope-pulling stage where each pulled rope is recorded by number and, after five pulls,
 * the sequence is compared with 答え. A match drops the keys and lets them be picked up, while a
 * mismatch clears the input. Touching the door then needs the key item. flag stops both the rope
 * puzzle and the door opening from running twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using  System.Linq;
using EscapeGameData;

public class Charges16 : GameManager {

	[Flags]
	private enum StageFlag{
		none		= 0 << 0,
		fallKey		= 1 << 0,
		isOpenDoor	= 1 << 1,
	}

	private StageFlag flag;
	[SerializeField] private ZoomPoint bgRabitObj;
	private List<TweenPosition> ropeTweens = new List<TweenPosition>();
	private List<TweenPosition> keyTweens = new List<TweenPosition>();
	private List<TweenAlpha> shadowTweens = new List<TweenAlpha>();
	private List<ItemZoomPoint> itemKeys = new List<ItemZoomPoint>();
	private List<int> inputAnswer = new List<int>();
	[SerializeField] private List<int> 答え = new List<int>();
	[SerializeField] private Transform ropeParent;

	private SerifCharges16 SerifCharges16 {
		get; 
		set; 
	}

	protected override void Start(){
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
		SerifCharges16 = GetComponent<SerifCharges16>();
		base.Start();
		GetReference();
	}

	/// <summary>
	/// keyTweens takes the "ItemKey" children first and the "BG_st46_key_broke" ones after, and
	/// itemKeys is filled in the same order, so both lists share indices.
	/// </summary>
	private void GetReference(){
		List<TweenPosition> _tweens = new List<TweenPosition>();
		ropeTweens = ropeParent.GetOptionalChildren<TweenPosition>("st46_rope", true);
		shadowTweens = ropeParent.GetOptionalChildren<TweenAlpha>("st46_shadow", true);

		_tweens = ropeParent.GetOptionalChildren<TweenPosition>("ItemKey", true);
		_tweens.ForEach(t => keyTweens.Add(t));
		_tweens = ropeParent.GetOptionalChildren<TweenPosition>("BG_st46_key_broke", true);
		_tweens.ForEach(t => keyTweens.Add(t));

		for (int i = 0; i < keyTweens.Count; i++) {
			itemKeys.Add(keyTweens[i].GetComponent<ItemZoomPoint>());
		}
	}

	protected override void TouchAction(Transform _hit){
		if(_hit.name.Contains("st46_rope")){
			DrawRope(_hit);
		} else if(_hit.name == "Door"){
			TryOpenRock();
		}
	}

	/// <summary>
	/// The number after "st46_rope" indexes ropeTweens, so "st46_rope2" plays ropeTweens[2]; a
	/// non-numeric suffix makes int.Parse throw.
	/// </summary>
	private void DrawRope(Transform _hit){
		if(flag.HasFlag(StageFlag.fallKey)){
			return;
		}
		int _no = int.Parse(_hit.name.Replace("st46_rope", string.Empty));
		ropeTweens[_no].PlayForward();
		inputAnswer.Add(_no);
		if(inputAnswer.Count >= 5){
			AnswerCheck();
		}
	}

	/// <summary>
	/// SequenceEqual checks order as well as values, so the right ropes pulled in a different order
	/// fail.
	/// </summary>
	private void AnswerCheck(){
		bool _isMatch = inputAnswer.SequenceEqual(答え);
		if(_isMatch){
			CaseMatch();
		} else {
			CaseUnMatch();
		}
	}

	private void CaseMatch(){
		ropeTweens.ForEach(t=> t.ColliderOff());
		FallKey();
		bgRabitObj.ColliderOff();
		SerifCharges16.MatchSerif();
	}

	private void CaseUnMatch(){
		inputAnswer.Clear();
		UnMatchAnswer();
		SerifCharges16.UnMatchSerif();
	}

	private void FallKey(){
		flag |= StageFlag.fallKey;
		keyTweens.ForEach(t=> t.transform.parent = ropeParent);
		keyTweens.ForEach(t=> t.PlayForward());
		shadowTweens.ForEach(t=> t.PlayForward());
		itemKeys.ForEach(t=> t.AllRestrictionOff());

	}

	/// <summary>
	/// Any other chosen item is removed from view and the broken-key line plays; with no item
	/// chosen, nothing happens.
	/// </summary>
	private void TryOpenRock(){
		if(flag.HasFlag(StageFlag.isOpenDoor)){
			return;
		}
		if(ItemManager.UseItemCheck("ItemKey")){
			ItemManager.UseItemViewDisable("ItemKey");
			DoorLockOff();
			flag |= StageFlag.isOpenDoor;
		} else if(ItemManager.IsChooseAnyItemBox()) {
			string _key = ItemManager.GetUsingItemName();
			ItemManager.UseItemViewDisable(_key);
			SerifCharges16.BreakKeySerif();
		}
	}

	public void DoorLockOff(){
		door.RestrictionOff();
	}
}
