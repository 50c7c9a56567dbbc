/*
 * Drives the stage 1/2 puzzle in which tilting the device fades the oil, the fire is put out and
 * the door unlocks. FadeOils switches accelerometer input off and the UI filters on. The later
 * chain ParticleEmissionOn, FadeOutFire, ParticleEmissionOff ends in DoorLockOff, which switches
 * the filters off again and lifts the door restriction.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
///  ??? チュートリアル
/// ステージ1・ステージ2に居る人のスクリプト
/// </summary>
public class Haibara1 : GameManager
{

	#region MemberVariables
	[System.Flags]
	enum StageFlag
	{
		none = 0,  //なにもない
		isHit = 1, //ライターを当てたか？
	}

	StageFlag flag = 0;
    #endregion


	#region Inspectorへ露出させるフィールド
	[SerializeField] tk2dSprite fire; //火
	[SerializeField] List<TweenAlpha> oils = new List<TweenAlpha>();
	[SerializeField] List<GameObject> hintObjects = new List<GameObject>();
	TweenScale fireScale;

	[SerializeField] ParticleSystem shower;
	ParticleSystem.EmissionModule showerEmission;
	#endregion


	#region KeyProperty 推奨プロパティ
	/// <summary>キャラクター台詞</summary>
	SerifHaibara1 SerifHaibara1 { get; set; }
	#endregion


	#region Overrided methods

	protected override void Start()
	{
		// Registers this object as the current GameManager on the EscapeGame singleton.
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

		SerifHaibara1 = GetComponent<SerifHaibara1>();
		base.Start();

		fireScale = fire.GetComponent<TweenScale>();
		PlayerAction.AccelOn();
	}
	#endregion



	#region ThreadSafety Screen methods

	protected override void TouchAction(Transform _hit)
	{
		if (_hit.name == "h_st1_can")
		{
			SerifHaibara1.KanSerif();
		}
		else if (_hit.name == "h_st1_firebox")
		{
			SerifHaibara1.SprinklerSerif();
		}
	}
	#endregion



	#region ThreadUnSafety Screen methods
	protected override void UseAccelInfo(Vector3 _accel)
	{
		// Any sample with x at 0.6 or more triggers this, but FadeOils turns the accelerometer off
		// after it runs, so the fade happens once unless the accelerometer is switched on again.
		if (_accel.x >= 0.6f)
			FadeOils();
	}

	/// <summary>
	/// オイルが薄くならない状態かどうか
	/// </summary>
	/// <returns>isFadeOilStaet</returns>
	bool IsNotFadeOilsState()
	{
		bool state = EscapeGameData.EscapeGame.IsMenuNow ||
					 EscapeGameData.EscapeGame.IsShowTextWindow ||
					 EscapeGameData.EscapeGame.IsConversation;

		return state;
	}

    void FadeOils()
    {
		// While a menu, text window or conversation is open, the tilt is ignored and the
		// accelerometer stays on, so the player can tilt again later.
		if( IsNotFadeOilsState())
			return;

        oils.ForEach( t => t.PlayForward());

        PlayerAction.AccelOFF();

        UiManager.AllFilterOn();
    }

	public void ScaleUpFire()
	{
		fireScale.PlayForward();
	}

	public void ParticleEmissionOn()
	{
		shower.EmissionOn();

		// FadeOutFire is called by name through Invoke, so renaming it breaks this 2.5 second
		// delay.
		Invoke("FadeOutFire", 2.5f);
	}

	/// <summary>
	/// 火を徐々に小さくする
	/// </summary>
	public void FadeOutFire()
	{
		// ParticleEmissionOff is handed to the fade as its callback, which continues the chain
		// toward unlocking the door.
		var coroutine = MyEffect.AlphaFade_tk2d( fire, 1.5f, 0, ParticleEmissionOff);
		CoroutineCommon.Start( coroutine);
	}

	// 小さくなった後処理
	public void ParticleEmissionOff()
	{
		shower.EmissionOff();

		hintObjects.ForEach( t => t.ColliderOff());

		DoorLockOff();
	}

	public void DoorLockOff()
	{
		UiManager.AllFilterOff();
		door.RestrictionOff();
	}
	#endregion
}
