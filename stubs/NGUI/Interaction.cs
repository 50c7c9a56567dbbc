// Stand-in for NGUI (Tasharen): UICamera, UIEventTrigger, UIInput, UIPopupList, UIScrollView,
// UICenterOnChild and SpringPanel. No touch is raycast here: whoever plays the player's part calls
// a trigger's OnClick/OnPress, which runs its list with UIEventTrigger.current set.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public Camera cachedCamera
	{
		get { return GetComponent<Camera>(); }
	}
}

public class UIEventTrigger : MonoBehaviour
{
	/// <summary>今イベントを送っているトリガー</summary>
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public void OnClick()
	{
		Fire(onClick);
	}

	public void OnPress(bool isPressed)
	{
		if (isPressed) Fire(onPress);
	}

	void Fire(List<EventDelegate> list)
	{
		UIEventTrigger before = current;
		current = this;
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = before;
		}
	}
}

public class UIInput : MonoBehaviour
{
}

public class UIPopupList : MonoBehaviour
{
	/// <summary>今 onChange を送っているリスト</summary>
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue;

	/// <summary>選ばれている項目。変わると onChange を送る</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			UIPopupList before = current;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = before;
			}
		}
	}
}

public class UIScrollView : MonoBehaviour
{
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
}

public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;

	GameObject mCentered;

	/// <summary>中央にある子。まだ寄せていなければ最初の子</summary>
	public GameObject centeredObject
	{
		get
		{
			if (mCentered == null && transform.childCount > 0) mCentered = transform.GetChild(0).gameObject;
			return mCentered;
		}
	}

	/// <summary>子を中央に寄せる（動きは省いてすぐ終わる）</summary>
	public void CenterOn(Transform target)
	{
		mCentered = target.gameObject;
		if (onFinished != null) onFinished();
	}
}
