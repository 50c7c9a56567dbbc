/*
 * Plays the named state on the serialized Animator at Start when auto is set; the animator field
 * must be assigned in the inspector.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatorAutoLayer : MonoBehaviour {
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private string state;
	[SerializeField]
	private bool auto = true;

	// Use this for initialization
	void Start () {
		if (auto) {
			animator.Play(state);
		}
	}
}
