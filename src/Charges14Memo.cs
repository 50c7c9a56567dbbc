/*
 * Holds the two memo halves of the item close-up. It resets them 70 units left and right of
 * centre, plays all their tweens forward, and hides the close-up when the first tween finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using EscapeGameData;

public class Charges14Memo : MonoBehaviour {

	[SerializeField] private List<TweenPosition> memos = new List<TweenPosition>();

	public List<TweenPosition> Memos {
		get {
			return memos;
		}
	}
		
	public void SetOriginPosOfMemo(){
		memos[0].transform.localPosition = Vector3.left * 70;
		memos[1].transform.localPosition = Vector3.right * 70;
	}

	public void SlideMemos(){
		memos[0].SetOnFinished(HideUpScreen);
		memos.ForEach(t=>t.PlayForward());
	}

	private void HideUpScreen(){
		Singleton<EscapeGame>.Instance.UpScreen.HideItemUp();
	}
}
