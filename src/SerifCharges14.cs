/*
 * Supplies dialogue for the memo stage and relays memo taps to Charges14. A tap on "UpNote" picks
 * its line by whether both memos are obtained. A tap on an "ItemMemo" object either triggers a
 * memo combine or shows the torn-memo line. The opening conversation starts 0.2 seconds after
 * Start.
 */
using System;
using UnityEngine;
using EscapeGameData;

public class SerifCharges14 : SerifSetting {

	private Charges14 Manager {
		get; 
		set; 
	}

	protected override void Start(){
		base.Start();
		Manager = GetComponent<Charges14>();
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
		if(_objectName == "UpNote"){
			 NoteSerif();
		} else if(_objectName.Contains("ItemMemo")){
			MemoSerif(_objectName);
		}
	}

	private void NoteSerif(){
		Serif.EnableUpSerif(string.Empty);
		if (Manager.IsGetTwiceMemo) {
			LoadSetStageShortSerif("ノート２枚とも破った後アップ");
		} else {
			LoadSetStageShortSerif("ノート２枚破ってない時アップ");
		}
	}

	/// <summary>
	/// Parses the suffix after "ItemMemo": "ItemMemo1" calls ComninateMemo2To1, "ItemMemo2" calls
	/// CombinateMemo1To2, and other numbers show the line. A non-numeric suffix makes int.Parse
	/// throw.
	/// </summary>
	private void MemoSerif(string _name){
		int _no = int.Parse ( _name.Replace("ItemMemo",string.Empty));
		if (_no == 1) 
		{
			Manager.ComninateMemo2To1();
		}else if (_no == 2){
			Manager.CombinateMemo1To2();
		}
		else {
			Serif.EnableUpSerif(string.Empty);
			LoadSetStageShortSerif("破ったメモアップ");
		}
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
