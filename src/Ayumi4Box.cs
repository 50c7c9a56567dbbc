/*
 * Counts two-finger downward swipes reported by the ribbon's swipe detectors. Once two are
 * recorded, it tells the game manager the answer was right, swaps the ribbon sprite and enables
 * the cover's collider; a wrong result clears the count. OpenCover later hides the cover and lifts
 * the key's restrictions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Ayumi4Box : MonoBehaviour {
	[SerializeField] 
	private UISprite ribbon;
	[SerializeField] 
	private UI2DSprite cover;
	[SerializeField] 
	private ItemZoomPoint2D key;
	[SerializeField] 
	private List<SwipeDetector> ribbonSwipe = new List<SwipeDetector>();
	private List<bool> swipeResult = new List<bool>();
	
	void Start () {
		// This assigns rather than adds, so any handler already set on each detector's
		// onBottomSwipe is replaced.
		ribbonSwipe.ForEach(t => t.onBottomSwipe = AddSwipeResult);
	}		
	
	void AddSwipeResult(){
	//swipe完了時に使用されるもの　つまりfingのスワイプは
	//一つにまとめられる
		if(Input.touchCount == 2)
			swipeResult.Add(true);
		
		// Only a swipe made with exactly two touches adds an entry. While fewer than two are
		// stored, each swipe reports false. Example: the first two-finger swipe gives Count 1, so
		// false is reported; the second gives Count 2, so AnswerChcker runs.
		if(swipeResult.Count >= 2)
			AnswerChcker();
		else
			Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetAnswerWithTenkey(false);
	}
	
	void AnswerChcker(){
		//正解ならリボンをほどいて　
			//ゲームマネージャーのGetAnswerWithTenkey　を呼んでIsReset　か　IsGameClear　の判断をもらう
		//不正解ならスワイプ結果を初期化
		bool isSuccess = (swipeResult.Count == 2 & !swipeResult.Contains(false));
		if(isSuccess)
			UntieRibbon();
		else
			FailUntieRibbon();
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetAnswerWithTenkey(isSuccess);
	}
	
	void UntieRibbon(){
		ribbon.spriteName = "a_st4_box_ribbon_2";
		ribbon.depth = 2;
		// Only after this does the cover take taps.
		ActiveExtention.ColliderOn<UI2DSprite>(cover);
	}
	void FailUntieRibbon(){
		swipeResult.Clear();
	}

	public void OpenCover(){
		ActiveExtention.SetActive(cover, false);
		key.AllRestrictionOff();
	}
}
