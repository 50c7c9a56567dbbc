/*
 * A pooled after-image. StartUp places the sprite, optionally under a parent at scale one, shows
 * it fully opaque and starts a fade that returns the object to ObjectPool when it ends.
 */
using UnityEngine;
using System.Collections;

public class AfterImageUni2D : BaseObject {

	[SerializeField]
	private SpriteRenderer sprite;
	public SpriteRenderer AfterImage{
		get{return sprite;}
	}

	public void StartUp(Vector3 pos,float interval = 1.0f,Transform parent = null){
		if (sprite != null) {
			if (parent != null) {
				if (Parent != parent) {
					this.Parent = parent;
				}
				LocalPosition = pos;
				LocalScale = Vector3.one;
			} else {
				Position = pos;
			}
			sprite.enabled = true;
			sprite.SetColor (1);
			StartCoroutine (SubAlpha (interval));
		}
	}

	IEnumerator SubAlpha(float interval){
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		// Alpha falls linearly with time since level load; with interval 1 it is 0.75 after 0.25
		// s, and it is forced to 0 before release.
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f,0f,diff/interval);
			sprite.SetColor(alpha);
			yield return null;
		}
		sprite.SetColor(0);
		ObjectPool.ReleaseGameObject (CacheGameObject);
		yield return null;
	}
}
