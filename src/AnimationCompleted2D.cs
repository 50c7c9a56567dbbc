/*
 * Plays every tk2d animator on a pooled effect from its first frame and places the effect under a
 * parent. When the first animator's clip completes, it calls AnimaEnd and then returns the effect
 * to ObjectPool.
 */
using UnityEngine;
using System;

public class AnimationCompleted2D : BaseObject {

	public tk2dSpriteAnimator[] anima;

	protected virtual void Awake(){
		base.Awake ();
		//アニメーション終了のデリゲート登録
		anima [0].AnimationCompleted = this.AnimationCompleted;
	}

	public System.Action AnimaEnd{get;set;}

	public virtual void StartUp(Transform parent,Vector3 pos,Action animaend = null){
		// 使い回しでも前の呼び出し元の AnimaEnd は残さない
		AnimaEnd = animaend;
	 	//複数アニメーションスプライト順次再生
		for (int i = 0; i < anima.Length; i++) {
			anima [i].StopAndResetFrame ();
			anima [i].Play ();
		}

		if (this.Parent != parent) {
			this.Parent = parent;
			this.CacheTransform.localScale = Vector3.one;
		}
		LocalPosition = pos;
	}

	void AnimationCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip){
		if (AnimaEnd != null) {
			AnimaEnd();
		}
		ObjectPool.ReleaseGameObject (this.gameObject);
	}
}
