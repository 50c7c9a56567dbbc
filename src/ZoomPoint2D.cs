/*
 * Opens a zoom-up when OnPressObject runs, using the name of UIEventTrigger.current with "BG_"
 * replaced by "Up", subject to the restriction mode. It can then switch its 2D collider off for a
 * set time.
 */
using UnityEngine;
using EscapeGameData;
using System;

[RequireComponent(typeof(UIEventTrigger))]
[RequireComponent(typeof(BoxCollider2D))]

public class ZoomPoint2D : MonoBehaviour {
	[SerializeField] private SoundSwitch upSound;
	public delegate bool IsTrueDelegate();
	public IsTrueDelegate isTrueDelegate;
	
	[Space(3)]
	[SerializeField] private UpRestriction アップ制限;
	enum UpRestriction{
		制限解除,
		特定条件下のみ,
		制限中
	};
	
	[Space(3)]
	[SerializeField] private HasCoolTime 一定時間コライダーを切るか;
	enum HasCoolTime{
		切らない,
		切る,
	};
	[Space(3)]
	[SerializeField] private float コライダーを切る時間;
	
	public bool IsUpRestriction{
		get { return アップ制限 == UpRestriction.制限中; }
	}
	
	
	public void OnPressObject () {
		// 制限中 always blocks. 特定条件下のみ needs isTrueDelegate to return true, and a missing delegate
		// counts as false.
		if(アップ制限 == UpRestriction.制限中)
			return;
		if(アップ制限 == UpRestriction.特定条件下のみ)
			if(!IsTrue())
				return;
		
		// The name comes from the trigger raising the current event, not from this transform.
		// Example: "BG_Shelf" looks up "UpShelf".
		string myName = UIEventTrigger.current.name;
		string upName = myName.Replace("BG_", "Up");
		if(!Singleton<EscapeGameData.EscapeGame>.Instance.UpScreen.IsNull())
			Singleton<EscapeGameData.EscapeGame>.Instance.UpScreen.ShowUpScreen(upName, upSound);

		if(一定時間コライダーを切るか == HasCoolTime.切る)
			ColliderOff();
	}
	
	public void RestrictionOn(){
		アップ制限 = UpRestriction.制限中;
	}
	public void RestrictionOff(){
		// This sets 制限解除, so a conditional point becomes unconditional after the call.
		アップ制限 = UpRestriction.制限解除;
	}


	//デリゲートがnullでないなら実行
	bool IsTrue(){
		if(isTrueDelegate == null){
			return false;
		}
		return isTrueDelegate();
	}

	//コライダーのオフ
	void ColliderOff(){
		this.InVailCollider<ZoomPoint2D>();
		// ColliderOn re-enables the collider after コライダーを切る時間 seconds, so repeated presses are
		// ignored until then.
		Invoke("ColliderOn", コライダーを切る時間);
	}
	
	//コライダーのオン
	void ColliderOn(){
		this.VailCollider<ZoomPoint2D>();
	}
}
