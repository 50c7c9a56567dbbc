/*
 * Runs the water-gun stage. With the gun item in use, tapping the room water fills the gun once,
 * and each wall target can then be shot once. A shot shows water on that board and fades its hint
 * words in; 1.2 seconds later the board water fades out and the UI filters switch back off.
 * Tapping the Door while it is restricted plays the room-water scale tween once, and the ten-key
 * answer settles the door as in Haibara4.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 5番目のステージのキャラのスクリプト
/// </summary>
public class Haibara5 : GameManager
{
	#region MemberVariables
	[System.Flags]
	enum StageFlag
	{
		none        = 0,      //なにもない
        isGetWater = 1,      //水を汲んだか
        isOpenDoor = 1 << 1,  //ドアを開けれるか　
    }

    StageFlag flag = 0;
    #endregion



    #region Inspectorへ露出させるフィールド
    [SerializeField] TweenScale waterOnRoom; //部屋の足元の水
    [SerializeField] List<TweenAlpha> hintWords_ga = new List<TweenAlpha>(); //左の壁にあるヒント
    [SerializeField] List<TweenAlpha> hintWords_ma = new List<TweenAlpha>(); //右の壁にあるヒント
	[SerializeField] List<TweenAlpha> waterOnBoard = new List<TweenAlpha>(); //的についた水
    #endregion


    #region MemberVariables
    string witchShootedBoard; //どっちの的に打ったか？

    Haibara5WaterGun waterGun;
    int shootCount; //打った回数
    #endregion


    #region KeyProperty 推奨プロパティ

    /// <summary>キャラクター台詞</summary>
    SerifHaibara5 SerifHaibara5 { get; set; }
    #endregion



    #region Overrided methods
    protected override void Start()
    {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;
        SerifHaibara5 = GetComponent<SerifHaibara5>();
        base.Start();

        // The true argument includes inactive children, so the gun view is found even while it is
        // hidden.
        waterGun = UpScreen.ItemUpParent.GetComponentInChildren<Haibara5WaterGun>(true);
    }
    #endregion



    #region ThreadSafety Screen methods

    #endregion



    #region ThreadUnSafety Screen methods

    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "k_st5_room_water")
            GetWater(_hit);
        else if (_hit.name.Contains("h_st5_wall"))
            ShootWater(_hit);

        // This check is not chained to the else branches above, so the Door test runs on every
        // tap.
        if (_hit.name == "Door")
            RoomWaterScaleDown();
    }

    public override void TouchAction2D(Transform _hit)
    {
    }


    /// <summary>
    /// 水槽の水を取る処理
    /// </summary>
    /// <param name="_hit">水</param>
    void GetWater(Transform _hit)
    {
		if( flag.HasFlag( StageFlag.isGetWater))
			return;

        if (ItemManager.UseItemCheck("h_st5_gun", false) == false)
            return;

		// The flag is set before the effect so a second tap on the tank does nothing, and the tank
		// collider is switched off as well.
		flag |= StageFlag.isGetWater;
        _hit.ColliderOff();

        FadeWaterInGun();
    }

    void ShootWater(Transform _hit)
    {
        //拳銃を持っていないなら処理抜け
        if (ItemManager.UseItemCheck("h_st5_gun", false) == false)
            return;
        //水を入手したか？
        if (flag.HasFlag(StageFlag.isGetWater) == false)
        {
            SerifHaibara5.NotContainWaterSerif();
            return;
        }

        _hit.ColliderOff();

        UiManager.AllFilterOn();//フィルターON

        //当たったオブジェクトの名前から、leftかrightか判定材料
        int side = int.Parse(_hit.name.Replace("h_st5_wall", string.Empty));
        // The text after h_st5_wall must parse as a number; 0 selects the left board and any other
        // number the right one.
        witchShootedBoard = (side == 0 ? "left" : "right");

        // The gun item is disabled on the second shot, and each wall's collider stays off after
        // its own shot.
        shootCount++; //打った回数をプラス

        SerifHaibara5.ClaerCharacterSerif();

        //最後なら拳銃器を消去
        if (shootCount == 2)
            ItemManager.UseItemViewDisable("h_st5_gun");

        FadeInWaterOnBoard();//それっぽい処理
    }


    //①的へ撃つ画像
    void FadeInWaterOnBoard()
    {
        int num = 9; //通らないように。
        if (witchShootedBoard == "left") num = 0;
        else if (witchShootedBoard == "right") num = 1;

        waterOnBoard[num].PlayForward();

        ChageWordsStateOnBoard();//文字変化
    }


    //④的の水を消去する処理
    void FadeOutWaterOnBoard()
    {
        int num = 9; //通らないように。
        if (witchShootedBoard == "left") num = 0;
        else if (witchShootedBoard == "right") num = 1;

        waterOnBoard[num].PlayReverse();
        // The filters switched on in ShootWater are switched off only when this reverse tween
        // finishes.
        waterOnBoard[num].AddOnFinished(UiManager.AllFilterOff);
    }

    //②
    void ChageWordsStateOnBoard() //正解のとき
    {
        if (witchShootedBoard == "left")
            hintWords_ga.ForEach(t => t.PlayForward());
        else if (witchShootedBoard == "right")
            hintWords_ma.ForEach(t => t.PlayForward());

        // FadeOutWaterOnBoard reads witchShootedBoard after the delay, so it acts on whichever
        // board was shot last.
        CoroutineCommon.CallWaitForSeconds(1.2f, FadeOutWaterOnBoard);
    }



    void FadeWaterInGun()
    {
		//水を拳銃に入れたという画像に初期化する。
		UpScreen.ShowItemUpScreen("h_st5_gun");

        waterGun.WaterInGun.PlayForward();
    }
    void FadeWaterOutGun()
    {
        waterGun.WaterInGun.PlayReverse();
        UiManager.AllFilterOn();
    }


    public override void GetAnswerWithTenkey(bool _result)
    {
        if (_result)
		{
			CaseMatch();
		}
        else
		{
			CaseUnMatch();
		}
    }

    void CaseMatch()
	{
		SerifHaibara5.MatchSerif();

		DoorLockOff();
	}

	void CaseUnMatch()
	{
		SerifHaibara5.UnMatchSerif();

		UnMatchAnswer();
	}

    /// <summary>
    /// 部屋の足元の水を引く処理
    /// </summary>
    void RoomWaterScaleDown()
    {
        //ドアを開けているか？
        if (flag.HasFlag(StageFlag.isOpenDoor))
            return;

        //ドアを開けた
        if( door.IsRestriction == true)
        {
            // Only the first Door tap while door.IsRestriction is true starts the tween;
            // isOpenDoor makes later taps return early.
            flag |= StageFlag.isOpenDoor;
            waterOnRoom.PlayForward();
        }
    }

    public void FadeOutRoomWater()
    {
        waterOnRoom.GetComponent<TweenAlpha>().PlayForward();
    }

    public void DoorLockOff()
    {
        // Only the door restriction is lifted here, because the board tweens' finish callback
        // switches the filters off.
        door.RestrictionOff();
    }
    #endregion

}
