/*
 * Runs a stage where two torn memo items are collected, combined and laid on a light box, and then
 * a keypad answer unlocks the door. Item-get events set the memo bits in flag. The light box
 * component reports "tapLight" and "LightSwitch" back through ReceiveEventResult, which either
 * places a memo on the light or swaps the background sprite and memo transparency. Combining the
 * memos plays a slide on the item close-up and then stops listening for item-get events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EscapeGameData;

public class Charges14 : GameManager {

	/// <summary>
	/// Bits are only added with |= and never cleared here; isCombinated decides whether
	/// SetMemoAction shows the joined memo.
	/// </summary>
	[Flags]
	private enum StageFlag{
		none		= 0 << 0,
		isGetMemo1	= 1 << 0,
		isGetMemo2	= 1 << 1,
		isCombinated= 1 << 2
	}

	private StageFlag flag;

	[SerializeField] private SpriteRenderer bgBaseLight;
	[SerializeField] private List<Sprite> lightSprite = new List<Sprite>();
	private Charges14UpLight upBaseLight;
	private List<ItemZoomPoint2D> onLightMemos = new List<ItemZoomPoint2D>();
	private Charges14Memo upMemo;

	public bool IsGetTwiceMemo {
		get {
			return (flag.HasFlag(StageFlag.isGetMemo1) && flag.HasFlag(StageFlag.isGetMemo2));
		}
	}

	private SerifCharges14 SerifCharges14 {
		get; 
		set; 
	}

	/// <summary>
	/// Registers itself as the global GameManager, which the light, memo and dialogue components
	/// call back through.
	/// </summary>
	protected override void Start(){
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
		SerifCharges14 = GetComponent<SerifCharges14>();
		base.Start();
		upMemo = UpScreen.ItemUpParent.GetComponentInChildren<Charges14Memo>();
		upBaseLight = UpScreen.UpParent.GetComponentInChildren<Charges14UpLight>();
		// Children named with "Memo" under the light box become the placement targets; those
		// containing "Memo1_2" are dropped, so SetMemoAction's indices 0 and 1 refer only to the
		// single memos.
		onLightMemos = upBaseLight.transform.GetOptionalChildren<ItemZoomPoint2D>("Memo", true);
		onLightMemos.RemoveAll(t=>t.name.Contains("Memo1_2"));
		ItemManager.itemGetEvent += CaseGetMemo2Event;
	}

	/// <summary>
	/// Listener for ItemManager.itemGetEvent: only the two memo names set bits, and every other
	/// item is ignored.
	/// </summary>
	private void CaseGetMemo2Event(string _getItemName){
		if(_getItemName == "st44_memo_1"){
			CaseGetMemo1();
		} else if(_getItemName == "st44_memo_2"){
			CaseGetMemo2();
		}
	}

	public override void ReceiveEventResult(string _tag, bool _result){
		if (_tag == "tapLight" && _result != false) {
			SetMemoAction();
		}
		else if(_tag == "LightSwitch"){
			BgLightSpriteChange(_result);
		}
	}

	private void BgLightSpriteChange(bool _swtich){
		if(_swtich){
			LightOn();
		} else {
			LightOff();
		}
	}

	/// <summary>
	/// Index 1 is the lit sprite and index 0 the unlit one, so lightSprite needs at least two
	/// entries.
	/// </summary>
	private void LightOn(){
		bgBaseLight.sprite = lightSprite[1];
		SkeletonMemo();	
	}

	private void LightOff(){
		bgBaseLight.sprite = lightSprite[0];
		WhiteMemo();	
	}

	public void CombinateMemo(){
		CombinateMemo1To2();
		ComninateMemo2To1(); 
	}

	/// <summary>
	/// Does nothing unless ItemManager.UseItemCheck passes for "st44_memo_1"; otherwise it starts
	/// the slide and marks the memos combined.
	/// </summary>
	public void CombinateMemo1To2(){
		if (!ItemManager.UseItemCheck ("st44_memo_1")) {
			return;
		}
		ItemManager.UseItemViewDisable ("st44_memo_2");
		UpSetSlideMemoMotion();
		flag |= StageFlag.isCombinated;
	}

	public void ComninateMemo2To1(){
		if (!ItemManager.UseItemCheck ("st44_memo_2")) {
			return;
		}
		ItemManager.UseItemViewDisable ("st44_memo_2");
		UpSetSlideMemoMotion();
		flag |= StageFlag.isCombinated;
	}

	/// <summary>
	/// The transparency changes only once both memos are obtained: the lit state gives UnderMemo
	/// half alpha, and WhiteMemo sets a very low alpha instead.
	/// </summary>
	private void SkeletonMemo(){
		bool _isActive = flag.HasFlag(StageFlag.isGetMemo1) && flag.HasFlag(StageFlag.isGetMemo2);
		if(_isActive){
			upBaseLight.UnderMemo.color = new Color(1,1,1,0.5f);
		}
	}

	private void WhiteMemo(){
		bool _isActive = flag.HasFlag(StageFlag.isGetMemo1) && flag.HasFlag(StageFlag.isGetMemo2);
		if(_isActive){
			upBaseLight.UnderMemo.color = new Color(1,1,1,0.003921569f);
		}
	}

	private void CaseGetMemo1(){
		flag |= StageFlag.isGetMemo1;
	}

	private void CaseGetMemo2(){
		flag |= StageFlag.isGetMemo2;
	}

	private void DisableMemo2(){
		ItemManager.UseItemViewDisable ("st44_memo_2");
	}

	/// <summary>
	/// After this unsubscribe, item-get events no longer change flag. PlaySlideMotion is called by
	/// name through Invoke 0.8 seconds later, so renaming it breaks the call.
	/// </summary>
	private void UpSetSlideMemoMotion(){
		ItemManager.UseItemViewDisable ("st44_memo_2");
		UpScreen.HideAllUpScreen ();
		UpScreen.ShowItemUpScreen ("st44_memo_1");
		upMemo.SetOriginPosOfMemo ();
		Invoke("PlaySlideMotion",0.8f);
		ItemManager.itemGetEvent -= CaseGetMemo2Event;
	}

	private void PlaySlideMotion(){
		upMemo.SlideMemos();
		UiManager.UIFilterOff();
	}

	/// <summary>
	/// Places at most one memo per tap: nothing happens while either single memo is showing, and
	/// the combined memo takes priority over the single ones.
	/// </summary>
	private void SetMemoAction(){
		bool _isDisplay = onLightMemos[0].ActiveSelf() || onLightMemos[1].ActiveSelf();
		if(_isDisplay){
			return;
		}
		bool isCombinated = flag.HasFlag(StageFlag.isCombinated);
		if(isCombinated){
			ShowMemo1_2();
			ItemManager.UseItemViewDisable ("st44_memo_1");
		} else if (ItemManager.UseItemCheck ("st44_memo_1")) {
			upBaseLight.ShowMemo1 ();
			ItemManager.UseItemViewDisable ("st44_memo_1");
		} else if (ItemManager.UseItemCheck ("st44_memo_2")) {
			upBaseLight.ShowMemo2 ();
			ItemManager.UseItemViewDisable ("st44_memo_2");
		} 
	}

	private void ShowMemo1_2(){
		upBaseLight.ShowMemo1_2();
	}

	/// <summary>
	/// On true the door is unlocked after the match line; on false the shared mismatch handling
	/// runs before the mismatch line.
	/// </summary>
	public override void GetAnswerWithTenkey(bool _result){
		if(_result){
			CaseMatch();
		} else {
			CaseUnMatch();
		}
	}

	private void CaseMatch(){
		SerifCharges14.MatchSerif();
		DoorLockOff();
	}

	private void CaseUnMatch(){
		UnMatchAnswer();
		SerifCharges14.UnMatchSerif();
	}

	public void DoorLockOff(){
		door.RestrictionOff();
	}
}
