// Stand-in for 2D Toolkit (tk2d): tk2dSpriteAnimator and tk2dSpriteAnimationClip. There are no
// frames, so a played clip completes on the next frame and AnimationCompleted is called then.
using System;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	readonly tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();

	/// <summary>再生中のクリップ（止まっていれば null）</summary>
	public tk2dSpriteAnimationClip Playing { get; private set; }

	public tk2dBaseSprite Sprite
	{
		get { return GetComponent<tk2dBaseSprite>(); }
	}

	public void Play()
	{
		Playing = clip;
	}

	public void StopAndResetFrame()
	{
		Playing = null;
	}

	void Update()
	{
		if (Playing == null) return;
		tk2dSpriteAnimationClip done = Playing;
		Playing = null;
		if (AnimationCompleted != null) AnimationCompleted(this, done);
	}
}
