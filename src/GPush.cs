/*
 * On the first frame after Start, logs and calls GencyManager.GetAID once, with tokenSent keeping
 * later frames from repeating the call.
 */
using UnityEngine;

public class GPush : MonoBehaviour {
	bool                 tokenSent;

	void Awake(){}

	// Use this for initialization
	void Start() {
		tokenSent = false;
	}
	
	void Update() {
		if (!tokenSent)
		{
			Debug.Log("=========================== GencyManager.GetAID ()");
			GencyManager.GetAID();
			tokenSent = true;
		}
	}
}
