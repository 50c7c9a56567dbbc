/*
 * Holds one serialized transform and anchor point and exposes the world bounds of that transform's
 * Renderer.
 */
using UnityEngine;

public class AdSpriteBaseoObj : MonoBehaviour {

	public enum Point {
		TOP_LEFT,TOP,TOP_RIGHT,
		LEFT,CENTER,RIGHT,
		BOTTOM_LEFT,BOTTOM,BOTTOM_RIGHT
	}

	[SerializeField]
	private Point point;
	[SerializeField]
	private Transform obj;

	public Bounds RenderBox{
		get{return obj.GetComponent<Renderer>().bounds;}
	}

	// Use this for initialization
	void Start () {
	
	}

}
