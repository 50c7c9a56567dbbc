// Stand-in for NGUI (Tasharen): UITweener and TweenAlpha/TweenPosition/TweenScale/TweenRotation.
// A tween runs while enabled: after `delay` it moves from `from` to `to` (PlayForward) or back
// (PlayReverse) over `duration` seconds of Time.deltaTime, then disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	// 0 = from, 1 = to
	float factor;
	bool forward = true;
	bool started;
	float waitLeft;

	public void Play(bool forward)
	{
		this.forward = forward;
		started = false;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	/// <summary>今の向きの始まり（順再生なら from、逆再生なら to）に戻す</summary>
	public void ResetToBeginning()
	{
		started = false;
		factor = forward ? 0f : 1f;
		Sample(factor);
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		onFinished.Clear();
		onFinished.Add(new EventDelegate(del));
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		onFinished.Add(new EventDelegate(del));
	}

	public void RemoveOnFinished(EventDelegate del)
	{
		onFinished.Remove(del);
	}

	protected virtual void Update()
	{
		// Time.deltaTime follows Time.timeScale, while NGUI's tweeners ignore the time scale by
		// default.
		float dt = Time.deltaTime;
		if (!started)
		{
			started = true;
			waitLeft = delay;
		}
		if (waitLeft > 0f)
		{
			waitLeft -= dt;
			if (waitLeft > 0f) return;
			dt = -waitLeft;
			waitLeft = 0f;
		}

		float step = duration > 0f ? dt / duration : 1f;
		// Progress here is linear, while NGUI also runs the factor through the tween's easing
		// method and animation curve, which this stub lacks.
		factor = Mathf.Clamp01(forward ? factor + step : factor - step);
		Sample(factor);

		if (forward ? factor >= 1f : factor <= 0f)
		{
			// 終わったら止めてから通知する（通知の中で再生し直せるように）
			enabled = false;
			// Unlike NGUI, UITweener.current is not set while these callbacks run.
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = from + (to - from) * factor;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
	}
}
