/*
 * Keeps an inspector-editable list of this object's direct children, each tagged with an anchor
 * point, and exposes it through BaseObjList. Init, run from the component's context menu, rebuilds
 * that list from the current children and resets every entry to TOP. Pointinit first forces the
 * tk2dCameraAnchor on this object to place it once and then switches the anchor off, so later
 * camera changes no longer move the object.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

public class AdSpriteBase : MonoBehaviour {

	[Serializable]
	public struct BaseObj{

		public Point point;
		[SerializeField]
		private Transform obj;
		public BaseObj(Transform _obj){
			obj = _obj;
			point = Point.TOP;
		}
		/// <summary>
		/// Reads the world-space bounds of the child's Renderer, so the child must carry one or
		/// this throws.
		/// </summary>
		public Bounds RenderBox{
			get{return obj.GetComponent<Renderer>().bounds;}
		}
	}

	public enum Point {
		CUSTOM,
		TOP_LEFT,
		TOP,
		TOP_RIGHT,
		LEFT,
		CENTER,
		RIGHT,
		BOTTOM_LEFT,
		BOTTOM,
		BOTTOM_RIGHT
	}

	public string basetag;

	[SerializeField]
	private List<BaseObj> baseobj_list = new List<BaseObj>();
	public List<BaseObj> BaseObjList{
		get{return baseobj_list;}
	}

	[ContextMenu("Init")]
	void Init(){
		baseobj_list.Clear ();
		// Sorting by name gives an order that does not depend on hierarchy order; grandchildren
		// are not included.
		foreach (Transform t in transform.Cast<Transform>().OrderBy(t => t.name)) {
			BaseObj _o = new BaseObj (t);
			baseobj_list.Add (_o);
		}
	}

	public void Pointinit(Camera adcamera){
		// A tk2dCameraAnchor must be on this same GameObject, or GetComponent returns null and the
		// next line throws.
		tk2dCameraAnchor cmaanchor = this.gameObject.GetComponent<tk2dCameraAnchor> ();
		cmaanchor.ForceUpdateTransform ();
		cmaanchor.enabled = false;

		for (int i = 0; i < baseobj_list.Count; i++) {
			//左上
			if (baseobj_list [i].point == Point.TOP_LEFT) {
				continue;
			}
			//上
			if (baseobj_list [i].point == Point.TOP) {
				continue;
			}
			//右上
			if (baseobj_list [i].point == Point.TOP_RIGHT) {
				continue;
			}
			//左
			if (baseobj_list [i].point == Point.LEFT) {
				continue;
			}
			//中央
			if (baseobj_list [i].point == Point.CENTER) {
				continue;
			}
			//右
			if (baseobj_list [i].point == Point.RIGHT) {
				continue;
			}
			//下左
			if (baseobj_list [i].point == Point.BOTTOM_LEFT) {
				continue;
			}
			//下
			if (baseobj_list [i].point == Point.BOTTOM) {
				continue;
			}
			//右下
			if (baseobj_list [i].point == Point.BOTTOM_RIGHT) {
				continue;
			}
		}
	}
}
