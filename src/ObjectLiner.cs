/*
 * Moves this object from where it sits when enabled to target_obj over time seconds, either
 * linearly or along curve. It then snaps onto the target, runs the AddEventDelegate's events and
 * disables itself. Enabling it again restarts the move from the current position.
 */
using UnityEngine;

[RequireComponent(typeof(AddEventDelegate))]
public class ObjectLiner : MonoBehaviour {
	public enum AnimationTyoe{
		Constant,
		Curve
	}
	public AnimationTyoe type;
	[SerializeField]
	private Transform target_obj;
	[SerializeField]
	private float time;
	[SerializeField]
	private AnimationCurve curve;
	[SerializeField]
	private AddEventDelegate completed_event;

	private float starttime;
	private Vector3 start;
	private Transform this_obj;

	void OnEnable(){
		this_obj = transform;
		// A zero or negative time snaps straight to the target and disables the component without
		// firing the completed events.
		if (time <= 0) {
			this_obj.position = target_obj.position;
			this.enabled = false;
			return;
		}
		//OnComleteイベントの取得
		if (completed_event == null) {
			completed_event = GetComponent<AddEventDelegate>();
		}
		starttime = Time.timeSinceLevelLoad;
		start = this_obj.position;
	}

	// Update is called once per frame
	void Update () {
		float diff = Time.timeSinceLevelLoad - starttime;
		// Example: with time 2 and 0.5 s elapsed, rate is 0.25, a quarter of the way. The target's
		// position is read every frame, so a moving target is followed.
		float rate = diff / time;
		if (rate >= 1.0f) {
			this_obj.position = target_obj.position;
			//OnComleteを呼ぶ
			if (completed_event != null) {
				completed_event.StartEvent();
			}
			this.enabled = false;
		}
		if (type == AnimationTyoe.Constant) {
			this_obj.position = Vector3.Lerp(start, target_obj.position, rate);
		} else if (type == AnimationTyoe.Curve) {
			float curveValue = curve.Evaluate(rate);
			this_obj.position = Vector3.Lerp(start, target_obj.position, curveValue);
		}
	}

	void OnDrawGizmosSelected(){
		if (this_obj == null) {return;}
		//ゴールのオブジェクトを表示
		Gizmos.DrawSphere(target_obj.position, 0.1f);
		//自分のオブジェクトの開始位置を示す
		Gizmos.DrawSphere(start, 0.1f);
		//自分からゴールまでの線を引く
		Gizmos.DrawLine(start,target_obj.position);
	}
}
