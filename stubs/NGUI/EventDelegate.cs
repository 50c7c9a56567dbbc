// Stand-in for NGUI (Tasharen): EventDelegate, the callback entry of NGUI's event lists
// (UITweener.onFinished, UIEventTrigger.onClick/onPress, UIPopupList.onChange).
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	/// <summary>登録されたメソッドを呼ぶ。何も無ければ false</summary>
	public bool Execute()
	{
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	/// <summary>同じメソッドがまだ無ければリストに加える</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		// A null list throws here in this stub, whereas NGUI logs a warning and returns null.
		foreach (EventDelegate del in list)
		{
			if (del.Equals(callback)) return del;
		}
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	/// <summary>リストを順に呼ぶ。呼ばれた側がリストを変えてもよいように写しを回す</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null) del.Execute();
		}
	}

	// 対象とメソッドが同じなら同じデリゲート（別々に作っても RemoveOnFinished で外せる）
	public override bool Equals(object obj)
	{
		if (obj is EventDelegate other) return Equals(mCallback, other.mCallback);
		if (obj is Callback callback) return Equals(mCallback, callback);
		return false;
	}

	public override int GetHashCode()
	{
		return mCallback == null ? 0 : mCallback.GetHashCode();
	}
}
