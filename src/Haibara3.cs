/*
 * Runs the stage 3/4 puzzle in two parts. A tube mix reported through ReceiveName turns the
 * accelerometer on, and 20 counted shakes make the mix purple and set isShaked. Using that liquid
 * on the book sets isUseLiquid, and the buttons are enabled only once both flags are set. Stepping
 * on the buttons in tapOrder sets isPreTap. After that, GetOnTouchInfo, run through
 * PlayerAction.updateDelegate, lets a player holding button 1 raise floor panels until the door
 * unlocks. Wrong steps or letting go lower the panels and clear the tap record.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// ④ 5,1
/// ステージ3．4に居る人のスクリプト
/// </summary>
public class Haibara3 : GameManager
{

    #region MemberVariables
    [System.Flags]
    enum StageFlag
    {
        none = 0,           //なにもない
        isPreTap    = 1,    //正解か不正解の順番でふんだか
        isShaked    = 1   << 1, //水を混ぜたか？
        isUseLiquid = 1 << 2, //顔料を本に入れたか?
        
    }

    StageFlag flag = 0;
	#endregion


	#region Inspectorへ露出させるフィールド

	[SerializeField] Transform floorParent; //右と左の床を包むゲームオブジェクト
	[SerializeField] List<tk2dSprite> button = new List<tk2dSprite>(); //青、赤のボタン
	List<TweenPosition> floorpanels = new List<TweenPosition>(); //床パネル。
	int[] tapOrder = { 1, 0, 1 };//右、左、右の順番で踏んだとき
	int tapCount;
	List<bool> answerStorage = new List<bool>();
	float pressTime;
	/// <summary>
	/// Both steps must be done, in either order. ReceiveEventResult and ChangeItemState each check
	/// this after setting their own flag.
	/// </summary>
	bool isPushButtonState { get { return flag.HasFlag(StageFlag.isShaked) & 
											flag.HasFlag(StageFlag.isUseLiquid);
							} }

    string mixExaminerName; //混ざった試験管の名前
    bool resetFlag;//正式にカウントされたかどうか
    int shakeCount; //ヒントを得るための振りカウント
    #endregion


    #region KeyProperty 推奨プロパティ

    /// <summary>キャラクター台詞</summary>
    SerifHaibara3 SerifHaibara3 { get; set; }



	#endregion


	#region Overrided methods
	protected override void Start()
	{
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

		SerifHaibara3 = GetComponent<SerifHaibara3>();

		base.Start();

		SearchFloorPanel();

		PlayerAction.updateDelegate += GetOnTouchInfo;
	}
    #endregion


    #region ThreadSafety Screen methods

    void SearchFloorPanel() => floorpanels = floorParent.GetOptionalChildren<TweenPosition>("k_st3_floor_");
 
    #endregion



    #region ThreadUnSafety Screen methods

    public override void ReceiveEventResult(string _tag, bool _result)
    {
        if (_tag == "TapBook" && _result != false)
        {
            SerifHaibara3.BookSerif();
            return;
        }
		else if( _tag == "UseLiquid")
		{
			if( _result == true)
			{
				flag |= StageFlag.isUseLiquid;

				if( isPushButtonState == true)
					EnableButton();
			}
		}
    }

    public override void ReceiveName(string _tag, string _name)
    {
        if (_tag == "AddBlue" || _tag == "AddRed")
        {
            // Remembers which mix, mix_1 or mix_2, is replaced by the purple tube after shaking.
            mixExaminerName = _name;
            PlayerAction.AccelOn();
        }
    }


    protected override void UseAccelInfo(Vector3 _accel)
    {
        // A shake counts when the tilt moves from this centre band, which also needs y at most
        // 0.2, into outRegion. Returning to the band sets resetFlag again for the next count.
        bool inRegion = (-0.2f <= _accel.x && _accel.x <= 0.2f
                         && _accel.y <= 0.2f);

        bool outRegion = (0.8f <= _accel.x || 0.8f <= _accel.y
                          || _accel.x <= -0.8f);

        if (inRegion == true)
            resetFlag = true;

        Counter(outRegion);
    }


    void Counter(bool _isRegion)
    {
        if (resetFlag == false)
            return;

        if (_isRegion == true)
        {
            shakeCount++;

            resetFlag = false;

            JudgeCounter();
        }
    }

    void JudgeCounter()
    {
        // ChangeItemState runs at the 20th counted shake, and the accelerometer is then switched
        // off.
        if (shakeCount >= 20)
        {
            ChangeItemState();
            PlayerAction.AccelOFF();
        }
    }

    void ChangeItemState()
    {
        ItemManager.ChangeItemState(mixExaminerName, "h_st3_tube_purple");

        UpScreen.HideAllUpScreen();

        UpScreen.ShowItemUpScreen("h_st3_tube_purple");

        SerifHaibara3.MixLiquidSerif();

		flag |= StageFlag.isShaked;

		if( isPushButtonState == true)
			EnableButton();
	}




    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name.Contains("a_st3_btn_"))
            CheckTapButton(_hit);
    }

    void CheckTapButton(Transform _hit)
    {
        if (flag.HasFlag(StageFlag.isPreTap))
            return;

        // Button names end in their number, so a_st3_btn_1 gives 1, which is compared with the
        // next entry of tapOrder.
        var btnNum = _hit.name.Replace("a_st3_btn_", "");
        var value = int.Parse(btnNum);

        if (value == tapOrder[tapCount])
        {
            // The panel raised is the one at the current answer count, so three correct taps raise
            // panels 0, 1 and 2.
            var index = answerStorage.Count;
            floorpanels[index].PlayForward();
            answerStorage.Add(true);
        }
        else answerStorage.Add(false);

        tapCount++;

        // Answers are checked only after the second and third taps. A wrong first tap is not reset
        // until the second tap, and three right taps set isPreTap, which makes later taps return
        // early.
        if (tapCount == 2)
            ChackAnswer();
        else if (tapCount == 3)
            ChackAnswer2();
    }



    void ChackAnswer()
    {
        //trueが入っているか
        var containsTrue = !answerStorage.Contains(false);

        if (containsTrue == false)
            UnMatchAnswer();
    }
    void ChackAnswer2()
    {
        //trueが入っているか
        var containsTrue = !answerStorage.Contains(false);

        if (containsTrue)
            flag |= StageFlag.isPreTap;
        else UnMatchAnswer();
    }



    protected override void UnMatchAnswer()
    {
        RemoveFloorPanel();
        ResetMemory();
        base.UnMatchAnswer();
    }

    void ResetMemory()
    {
        tapCount = 0;
        answerStorage.Clear();
    }

    void GetOnTouchInfo()
    {
        if (flag.HasFlag(StageFlag.isPreTap) == false)
            return;

        //選択
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            OnHold(hit.transform);
    }

    void OnHold(Transform _hit)
    {
        if (Input.GetMouseButton(0))
        {
            if (_hit.name == "a_st3_btn_1")
                CountUpTimer();
            else if (_hit.name == "a_st3_btn_0")
            {
                // pressTime is raised before AllReset because AllReset returns while pressTime is
                // 0. Pressing button 0 therefore cancels isPreTap even before button 1 was held.
                pressTime += 0.01f;
                AllReset();
            }
        }
        else AllReset();

    }

    void CountUpTimer()
    {
        pressTime += Time.deltaTime / 1.2f;

        // pressTime grows by one per 1.2 seconds held. Values 0, 1 and 2 raise panels 2, 3 and 4,
        // and value 3, reached after about 3.6 seconds, raises panel 5 and finishes.
        var value = (int)System.Math.Floor(pressTime); //小数点切捨て

        // A panel is started only while its tween component is disabled, so a running tween is not
        // restarted each frame.
        if (floorpanels[value + 2].enabled == false)
            floorpanels[value + 2].PlayForward();

        if (value == 3)
        {
            // Unsubscribing stops GetOnTouchInfo from running after the door is unlocked.
            PlayerAction.updateDelegate -= GetOnTouchInfo;
            FloorButtonInvail();
            DoorLockOff();
            SerifHaibara3.MatchSerif();
        }
    }

    void AllReset()
    {
		if( flag.HasFlag(StageFlag.isPreTap) == false)
			return;

        // While pressTime is still 0 because nothing has been held yet, releasing keeps isPreTap,
        // so the player can still start holding button 1.
        if (pressTime == 0)
            return;

        flag &= ~StageFlag.isPreTap;
        pressTime = 0;
        RemoveFloorPanel();
        ResetMemory();
    }

    void RemoveFloorPanel()
    {
        floorpanels.ForEach(t => t.PlayReverse());
    }

    void FloorButtonInvail()
    {
        button.ForEach(t => t.ColliderOff());

        button.ForEach(t => t.GetComponent<tk2dButton>().enabled = false);
    }

    //ドアのロック解除
    public void DoorLockOff()
    {
        UiManager.AllFilterOff();

        door.RestrictionOff();
    }

	void EnableButton()
	{
		button.ForEach( t => t.ColliderOn());

		button[0].SetSprite("a_st3_btn_blue");
		button[1].SetSprite("a_st3_btn_red");
	}

	void DisableButton()
	{
		button.ForEach( t => t.ColliderOff());

		button[0].SetSprite("a_st3_btn_blue_push");
		button[1].SetSprite("a_st3_btn_red_push");
	}
	#endregion
}
