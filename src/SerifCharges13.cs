/*
 * Supplies dialogue for a stage: it loads stage conversation 0 and starts the opening conversation
 * 0.2 seconds later. It shows a close-up line when "UpMemo" is tapped, and it adds a common line
 * to the base match and mismatch handling.
 */
using System;
using UnityEngine;
using EscapeGameData;

public class SerifCharges13 : SerifSetting {

	private Charges12 Manager {
		get; 
		set; 
	}

	protected override void Start(){
		base.Start();
		Manager = GetComponent<Charges12>();
		LoadStageConversationSerif(0);
		Invoke("SetStartSerif",0.2f);
	}

	private void SetStartSerif(){
		if(最初の会話を表示するか == IsEnableConversation.しない){
			return;
		}
		// Registers an empty action under key 1 in eventDictionary before the conversation starts
		// from SerifCounter.
		var _key = new int[]{1};
		var action = (Action)( ()=>{});
		var _value = new Action[]{action};
		eventDictionary.AddTable(_key, _value);
		SetConversaion(StageConversation, SerifCounter);
	}

	public override void CallTapPointSerif(string _objectName){
		if(_objectName == "UpMemo"){
			MemoSerif();
		} 
	}

	private void MemoSerif(){
		Serif.EnableUpSerif(string.Empty);
		LoadSetStageShortSerif("メモアップ");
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
