/*
 * Supplies dialogue for the keypad stage: each of the three memo close-ups and the door-hint
 * close-up has its own stage line. The match and mismatch handling each add a common line after
 * the base behaviour.
 */
using System;
using UnityEngine;
using EscapeGameData;

public class SerifCharges15 : SerifSetting {

	private Charges15 Manager {
		get; 
		set; 
	}

	/// <summary>
	/// SetStartSerif is called by name through Invoke, 0.2 seconds after the stage conversation is
	/// loaded, so renaming it breaks the opening conversation.
	/// </summary>
	protected override void Start(){
		base.Start();
		Manager = GetComponent<Charges15>();
		LoadStageConversationSerif(0);
		Invoke("SetStartSerif",0.2f);
	}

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

	/// <summary>
	/// Names are matched exactly; any other tapped object shows nothing.
	/// </summary>
	public override void CallTapPointSerif(string _objectName){
		if(_objectName == "UpMemo1"){
			Memo1Serif();
		} else if(_objectName == "UpMemo2"){
			Memo2Serif();
		} else if(_objectName == "UpMemo3"){
			Memo3Serif();
		} else if(_objectName == "UpDoorHint"){
			DoorHintSerif();
		}
	}

	private void Memo1Serif(){
		Serif.EnableUpSerif(string.Empty);
		LoadSetStageShortSerif("メモ１アップ");
	}

	private void Memo2Serif(){
		Serif.EnableUpSerif(string.Empty);
		LoadSetStageShortSerif("メモ２アップ");
	}

	private void Memo3Serif(){
		Serif.EnableUpSerif(string.Empty);
		LoadSetStageShortSerif("メモ３アップ");
	}

	private void DoorHintSerif(){
		Serif.EnableUpSerif(string.Empty);
		LoadSetStageShortSerif("ドアの記号アップ");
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
