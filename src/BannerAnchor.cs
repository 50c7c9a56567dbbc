/*
 * Aligns this object's y coordinate with a banner edge, in edit mode as well as play mode. Init
 * finds the cameras it uses by name when they are unassigned and sets a screen height from the DPI ratio
 * plus a saved offset. UpdatePosition maps that height into the main camera's world, or for NGUI
 * into the UI camera's world. It runs at Start and then every LateUpdate unless timing is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BannerAnchor : MonoBehaviour {
	public enum Type
	{
		/// <summary>
		/// The object is within the 2D world of sprites.
		/// </summary>
		Sprite2D,
		/// <summary>
		/// The object is within the NGUI's UI2D camera's world. Origin is always at the center of the screen.
		/// </summary>
		NGUI,
	}
	public enum Point{TopCenter,BottomCenter}
	public Type type;
	public Point point;
	public bool timing;
	public Camera main_camera;
	public Camera ui_camera;
	Vector3 banner_point;

	void Start () {
		Init ();
		UpdatePosition ();
	}

	void Init(){
		if (main_camera == null) {
			main_camera = GameObject.Find ("MainCamera").GetComponent<Camera> ();
		}
		if (ui_camera == null && type == Type.NGUI) {
			ui_camera = GameObject.Find ("UICamera").GetComponent<Camera> ();
		}

		var ScreenRatio = DeviceInfo.WebDpiRatio;
		// Example: a ratio of 3 gives 150 px, and any ratio of 0.5 or less gives a fixed 100 px;
		// the toolpos preference is then added.
		var Interval = ScreenRatio > .5f ? (50 * ScreenRatio) : 100;
		banner_point.y = Interval + PlayerPrefs.GetInt("toolpos",0);
	}

	void UpdatePosition(){
		//通常. ポジションモードがボトム以外はメインカメラがnull時は処理を戻す
		if (point == Point.TopCenter) {if (main_camera == null) {return;}
		} else if (type == Type.NGUI) {
			if (main_camera == null) {return;}
			if (ui_camera == null) {return;}
		}
		
		Vector3 pos = new Vector3();
		//TOPセンターの場合はポジションを逆向きにする
		if (point == Point.TopCenter) {
			// Screen y grows upward, so TopCenter measures from the top edge: on a 1920 px screen,
			// a height of 150 becomes y 1770.
			Vector3 screen_point = banner_point;
			screen_point.y = Screen.height - banner_point.y;
			pos = main_camera.ScreenToWorldPoint (screen_point);
		} else {
			pos = main_camera.ScreenToWorldPoint (banner_point);
		}
		Vector3 fixPos = transform.position;
		if (type == Type.NGUI) {
			Vector3 cameraScreenPos = main_camera.WorldToScreenPoint(pos); 
			fixPos.y = ui_camera.ScreenToWorldPoint (cameraScreenPos).y;
		} else {
			fixPos.y = pos.y;
		}
		transform.position = fixPos;
	}
	void LateUpdate() {
		if (timing) {return;}
		UpdatePosition();
	}
}
