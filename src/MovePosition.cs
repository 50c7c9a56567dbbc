/*
 * Click toggle that moves this object's local Y between the height captured in Awake and
 * targetPos.y over 移動時間. Each move calls ActiveExtention.InVailCollider first and VailCollider in
 * the completion callback.
 */
using UnityEngine;
using System.Collections;
using EscapeGameData;

public class MovePosition : MonoBehaviour {

	Vector3 originPos;
	[SerializeField]
	Vector3 targetPos;
	[SerializeField]
	float 移動時間;
	bool isMoved;
	IEnumerator iterator;
	void Awake()
	{
		originPos = transform.localPosition;
	}
	void OnMouseDown()
	{
		MoveObject();
	}
	void MoveObject()
	{
		// isMoved flips as soon as the coroutine starts, not when it ends, so it records the
		// destination rather than where the object currently is.
		if(isMoved)
		{
			MoveToOriginPos();
		}
		else if (!isMoved)
		{
			MoveToTarget();
		}
	}

	void MoveToTarget()
	{
		ActiveExtention.InVailCollider(this);
		iterator = MyAction.Move_Y(this,移動時間,targetPos.y, () =>
		{
			EscapeGame.Instance.EndResetCoroutine(ref iterator);
			ActiveExtention.VailCollider(this);
		});
		StartCoroutine(iterator);
		isMoved = true;
	}
	void MoveToOriginPos()
	{
		ActiveExtention.InVailCollider(this);
		iterator = MyAction.Move_Y(this, 移動時間, originPos.y, () =>
		{
			EscapeGame.Instance.EndResetCoroutine(ref iterator);
			ActiveExtention.VailCollider(this);
		});
		StartCoroutine(iterator);
		isMoved = false;
	}
}
