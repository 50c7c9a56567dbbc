/*
 * Detects swipes from the first touch by comparing its Began and Ended positions. Horizontal and
 * vertical distances are tested separately, so one diagonal swipe can fire both a left/right and a
 * top/bottom callback. Polling runs through EscapeGame's PlayerAction update delegate rather than
 * Unity's Update.
 */
using UnityEngine;
using EscapeGameData;
using System;

public class SwipeDetector : MonoBehaviour {

	[SerializeField]
	private float minSwipeDistX;
	[SerializeField]
	private float minSwipeDistY;
	
	private float swipeDistX;
	private float swipeDistY;
	private float SignValueX;
	private float SignValueY;
	
	private Vector2 startPos;
	
	private Vector2 endPos;
	
	void Start(){
		// Zero in the inspector is treated as unset, so each threshold falls back to 50 pixels.
		if (minSwipeDistX == 0) minSwipeDistX = 50.0f;
		if (minSwipeDistY == 0) minSwipeDistY = 50.0f;
        SetUpdateFunction();
	}
	public Action onLeftSwipe;
	public Action onRightSwipe;
	public Action onTopSwipe;
	public Action onBottomSwipe;

    void SetUpdateFunction()
    {
        Singleton<EscapeGame>.Instance.PlayerAction.updateDelegate += ClassPerUpdate;
    }
	void ClassPerUpdate ()
	{
		if(Input.touchCount > 0){
			Touch touch = Input.touches[0];
			switch(touch.phase){
			case TouchPhase.Began:
				startPos = touch.position;
				break;
			case TouchPhase.Ended:
				endPos = new Vector2(touch.position.x, touch.position.y);
				
				// Only the X parts differ, so this equals |end.x - start.x|; e.g. start 100, end
				// 30 gives 70, which passes the default 50, and the negative sign then calls
				// onLeftSwipe.
				swipeDistX  = (new Vector3(endPos.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				Debug.Log("X"+ swipeDistX.ToString ());
				if(swipeDistX > minSwipeDistX){
					
					SignValueX = Mathf.Sign(endPos.x - startPos.x);
					
					if(SignValueX > 0){
						if(onRightSwipe!=null)
						onRightSwipe();
					}else if(SignValueX < 0){
						if(onLeftSwipe != null)
						onLeftSwipe();
					}
					
				}
				swipeDistY = (new Vector3(0, endPos.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
				if(swipeDistY > minSwipeDistY){
					SignValueY = Mathf.Sign(endPos.y - startPos.y);
					
					if(SignValueY > 0){
						if(onTopSwipe != null)
						onTopSwipe();
					}else if(SignValueY < 0){
						if(onBottomSwipe != null)
						onBottomSwipe();
					}
				}
				break;
			default:
				break;
			}
		}
	}
}
