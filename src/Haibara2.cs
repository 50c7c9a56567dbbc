/*
 * Runs the stage 2 puzzle in which shaking the device drops a driver and the driver then clears
 * spikes until the door unlocks. The memo's "GetHint" event turns the accelerometer on, and
 * counted swings reaching 振らせる回数 make FallDriver play the fall animation and set isFallDriver.
 * Tapping a spike that passes the driver item check hides it and hides its plate once no spike
 * with the same number remains. The door unlocks when the spike list is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using EscapeGameData;


public class Haibara2 : GameManager
{
    #region MemberVariables
    [System.Flags]
	enum StageFlag
	{
		none        = 0,      //なにもない
		isGetHint   = 1,      //ヒントを得たか？
		isFallDriver = 1 << 1,//ドライバー(仮)を振ってドライバーを落したか？
    }

	StageFlag flag = 0;
	#endregion


	#region Inspectorへ露出させるフィールド
	[SerializeField] ItemZoomPoint bgDriver; //棚に配置されたドライバー

	Animation driverFallAnime; //アニメーション

	[SerializeField]
	Transform barrier; //板とスパイクが入ったトランスフォーム

	List<SpriteRenderer> plats = new List<SpriteRenderer>(); //板(奥から3枚)
	List<SpriteRenderer> spiks = new List<SpriteRenderer>(); //スパイク

	/// <summary>
	/// Set when the tilt returns to the centre band. A swing counts only while this is set, so one
	/// swing is never counted twice.
	/// </summary>
	bool resetFlag;//正式にカウントされたかどうか
	int shakeCount; //ヒントを得るための振りカウント
	[SerializeField] int 振らせる回数;//ヒントを得るための振らせる回数
	#endregion


	#region KeyProperty 推奨プロパティ

	/// <summary>キャラクター台詞</summary>
	SerifHaibara2 SerifHaibara2 { get; set; }



	#endregion



	#region Overrided methods

	protected override void Start()
	{
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

		SerifHaibara2 = GetComponent<SerifHaibara2>();

		base.Start();

		driverFallAnime = bgDriver.GetComponent<Animation>();
		// The zoom point's condition becomes true only after the driver has fallen.
		bgDriver.isTrueDelegate = GetDriverCondition;

		GetPlateObject();
		GetSpikeObject();
    }
    #endregion




    #region ThreadSafety Screen methods
    void GetPlateObject() => plats = barrier.GetOptionalChildren<SpriteRenderer>("a_st2_plate_");

    void GetSpikeObject() => spiks = barrier.GetOptionalChildren<SpriteRenderer>("m_st2_spike_");

	bool GetDriverCondition() => flag.HasFlag(StageFlag.isFallDriver);
	#endregion



	#region ThreadUnSafety Screen methods

    protected override void TouchAction(Transform _hit)
    {
        // スパイクなら スパイク除去処理へ
        if (_hit.name.Contains("m_st2_spike_"))
            RemoveSpike(_hit);
        // 未入手のドライバーなら(バーの奥にあるドライバー)
        else if (_hit.name == "BG_h_st2_driver_ss")
            CantHandDriverSerif();
    }

	void CantHandDriverSerif()
	{
		if( flag.HasFlag(StageFlag.isFallDriver))
			return;

        SerifHaibara2.OnShelfDriverSerif();
	}

    public override void ReceiveEventResult(string _tag, bool _result)
    {
        //ハイバラのシェルフが見れるようになったとき、加速度オンに
        if (_tag == "GetHint")
        {
            PlayerAction.AccelOn();
        }
    }

    protected override void UseAccelInfo(Vector3 _accel)
    {
		//振り判定始動
		bool inRegion = (-0.2f <= _accel.x && _accel.x <= 0.2f);

		//振り判定終わり
		bool outRegion = (_accel.x <= -0.8f || 0.8f <= _accel.x);

		// Example: x at 0.1 sets resetFlag, then x at 0.9 counts one swing and clears it. Staying
		// at 0.9 adds nothing until x comes back within ±0.2.
		if (inRegion == true)
			resetFlag = true;

			// Counter runs on every sample and ignores samples until resetFlag is set.
			Counter(outRegion);
    }

    /// <summary>
    /// 正式に振れたかどうかのカウンター
    /// </summary>
    /// <param name="_isRegion">領域の中に入った。</param>
    void Counter(bool _isRegion)
    {
		if( resetFlag == false)
			return;

        if (_isRegion == true)
        {
			shakeCount++;

			resetFlag = false;

            Debug.Log("shakeCount is ???????????????????????? " + shakeCount);

			JudgeCounter();
        }
    }
	void JudgeCounter()
	{
		if( shakeCount >= 振らせる回数)
		{
			FallDriver();
			PlayerAction.AccelOFF();
		}
	}

	void FallDriver()
	{
		driverFallAnime.Play();
		flag |= StageFlag.isFallDriver;
	}

    void RemoveSpike(Transform _hit)
    {    //ドライバー中ならば
		if( ItemManager.UseItemCheck("a_st2_driver", false))
		{
			_hit.SetActive( false);

			var spikeName = _hit.name;
			// The spike leaves the list before RemovePlate runs, so the tapped spike itself no
			// longer counts as one that remains with that number.
			spiks.Remove( spiks.SearchList(spikeName));

			RemovePlate( _hit);

			DestroyDriver();
		}
		// ドライバーを使っていないなら
		else
			SerifHaibara2.DoorSerif();
    }

	/// <summary>
	/// 同じ数の板を消去する。
	/// </summary>
	/// <param name="_hit"></param>
	void RemovePlate( Transform _hit)
	{
		var spikeName = "m_st2_spike_";
 		// Only the one character after the prefix is kept. A name such as m_st2_spike_2a gives 2,
 		// so a_st2_plate_2 is hidden once no listed spike matches m_st2_spike_2.
 		string num = _hit.name.Replace( spikeName, string.Empty).Substring( 0, 1);
		var sameOldString = spikeName + num;

		//部屋のスパイク全部で同じ番号が無かったら。
		if( IsExistenceSpike( sameOldString) == false)
		{
			var plateName = "a_st2_plate_" + num;
			SpriteRenderer plate = plats.SearchList( plateName);
			plate.Hide();
		}
	}
	bool IsExistenceSpike( string _name)
	{
		var spike = spiks.ContainList( _name);
		return spike != null;
	}
	void DestroyDriver()
	{
		// This runs after every successful removal, but the driver item is disabled and the door
		// unlocked only when the last spike is gone.
		if( spiks.Count == 0)
		{
			//ドライバーを破棄する。
			ItemManager.UseItemViewDisable("a_st2_driver");
			DoorLockOff();
		}
	}


	//ドアのロック解除
	public void DoorLockOff()
	{
		UiManager.AllFilterOff();
		door.RestrictionOff();
	}
	#endregion

}
