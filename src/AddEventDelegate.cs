/*
 * Holds a list of NGUI event delegates and runs all of them when StartEvent is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddEventDelegate : MonoBehaviour {
	public List<EventDelegate> _event = new List<EventDelegate>();
	
	void Start () {
	
	}

	public void StartEvent(){
		EventDelegate.Execute (this._event);
	}
}
