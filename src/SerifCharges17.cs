/*
 * Supplies dialogue for the two-keypad stage: taps on "Picture1" and "Picture2" show separate
 * close-up lines. The match and mismatch handling each add a common line after the base behaviour.
 * The opening conversation starts 0.2 seconds after Start.
 */
using System;
using UnityEngine;
using EscapeGameData;

public class SerifCharges17 : SerifSetting {

	private Charges17 Manager {
		get; 
		set; 
	}

	protected override void Start(){
		base.Start();
		Manager = GetComponent<Charges17>();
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

	public override void CallTapPointSerif(string _objectName){
		if(_objectName == "Picture1"){
			LeftSidePictureSerif();
		} else if(_objectName == "Picture2"){
			RightSidePictureSerif();
		}
	}

	/// <summary>
	/// Public, so these lines can also be shown without going through CallTapPointSerif.
	/// </summary>
	public void LeftSidePictureSerif(){
		Serif.EnableUpSerif(string.Empty);
		LoadSetStageShortSerif("絵１アップ");
	}

	public void RightSidePictureSerif(){
		Serif.EnableUpSerif(string.Empty);
		LoadSetStageShortSerif("絵２アップ");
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
