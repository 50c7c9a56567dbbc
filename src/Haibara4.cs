/*
 * Handles the ten-key answer on stages 5/6. A correct answer plays the match line, switches the UI
 * filters off and lifts the door restriction. A wrong answer plays the mismatch line and calls the
 * base UnMatchAnswer.
 */
using UnityEngine;
using EscapeGameData;


/// <summary>
/// ⑤００４
/// ステージ5．6に居る人のスクリプト
/// </summary>
public class Haibara4 : GameManager
{
	#region MemberVariables
	[System.Flags]
	enum StageFlag
	{
		none = 0,           //なにもない
		isPreTap = 1,       //正解か不正解の順番でふんだか
	}
	#endregion
	StageFlag flag = 0;


	#region Inspectorへ露出させるフィールド

	#endregion


	#region KeyProperty 推奨プロパティ

	/// <summary>キャラクター台詞</summary>
	SerifHaibara4 SerifHaibara4 { get; set; }



	#endregion


	#region Overrided methods
	protected override void Start()
	{
		// Registers this object as the current GameManager on the EscapeGame singleton before
		// base.Start runs.
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

		SerifHaibara4 = GetComponent<SerifHaibara4>();

		base.Start();
	}
    #endregion


    #region ThreadSafety Screen methods
 
    #endregion



    #region ThreadUnSafety Screen methods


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
		SerifHaibara4.MatchSerif();

		DoorLockOff();
	}

	void CaseUnMatch()
	{
		SerifHaibara4.UnMatchSerif();

		UnMatchAnswer();
	}

    //ドアのロック解除
    public void DoorLockOff()
    {
        UiManager.AllFilterOff();

        door.RestrictionOff();
    }

	
	#endregion

}
