/*
 * Repeats a held NGUI button's first onPress delegate every interval seconds while the button
 * stays pressed and is not locked.
 */
using UnityEngine;

public class RepeatButton : MonoBehaviour {

	//長押しの間隔を指定
	public float interval = 0.25f;
	//ボタンロック用オブジェクト
	public GameObject lock_button;
	UIEventTrigger event_action;

	bool mIsPressed;
	float mNextClick = 0f;

	/// <summary>
	/// With no lock_button this reports true, which Update treats as locked.
	/// </summary>
	public bool  IsLockButtonActive {
		get{
			bool result = true;
			if (lock_button != null)
				result = lock_button.activeSelf;
			return result;
		}
	}

	void Awake(){
		event_action = GetComponent<UIEventTrigger> ();
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		//ボタンが押されていてかつ
		//現在時刻が次のクリックタイミングになっていたら処理を行う
		//ボタンがロックされていたら処理を行わない
		if (mIsPressed && Time.realtimeSinceStartup > mNextClick && !IsLockButtonActive) {
			//クリックタイミングを更新
			mNextClick = Time.realtimeSinceStartup + interval;
			// Timing uses unscaled real time, so timeScale does not slow the repeats. Only
			// onPress[0] runs, so the list needs at least one entry.
			if (event_action != null)
				event_action.onPress[0].Execute ();
		}
	}

	//NGUIオブジェクトが押されたときに呼ばれる処理
	void OnPress(bool isPressed){
		//ボタンが押されているかを保存
		mIsPressed = isPressed;
		//クリックタイミングを更新
		mNextClick = Time.realtimeSinceStartup + interval;
	}
}
