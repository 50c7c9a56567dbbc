/*
 * Supplies dialogue for the rope stage: a close-up line for "RabitBase" and a broken-key line that
 * Charges16 calls when the wrong item is used on the door. Common lines are added to the match and
 * mismatch handling.
 */
using System;
using UnityEngine;
using EscapeGameData;

public class SerifCharges16 : SerifSetting {

	private Charges16 Manager {
		get; 
		set; 
	}

	protected override void Start(){
		base.Start();
		Manager = GetComponent<Charges16>();
		LoadStageConversationSerif(0);
		Invoke("SetStartSerif",0.2f);
	}

	/// <summary>
	/// When enabled, maps key 1 to an empty action before the conversation starts from
	/// SerifCounter.
	/// </summary>
	private void SetStartSerif(){
		if(最初の会話を表示するか == IsEnableConversation.しない){
			return;
		}
		var _key = new int[]{1};
		var action = (Action)( ()=>{});
		var _value = new Action[]{action};
		eventDictionary.AddTable(_key, _value);
		SetConversaion(StageConversation, SerifCounter);
	}

	public override void CallTapPointSerif(string _objectName){
		if(_objectName == "RabitBase"){
			RabitBaseSerif();
		} 
	}

	private void RabitBaseSerif(){
		Serif.EnableUpSerif(string.Empty);
		LoadSetStageShortSerif("うさぎの台アップ");
	}

	public void BreakKeySerif(){
		Serif.EnableUpSerif(string.Empty);
		LoadSetStageShortSerif("鍵が折れる");
	}

	public override void MatchSerif(){
		base.MatchSerif();
		LoadSetCommonShortSerif("コナン正解");
	}

	public override void UnMatchSerif(){
		base.UnMatchSerif();
		LoadSetCommonShortSerif("コナン不正解");
	}
}
