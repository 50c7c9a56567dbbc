/*
 * Supplies the stage 6 lines, reading distance and direction from the Genta6 component. Start
 * schedules the opening conversation 0.2 seconds later unless 最初の会話を表示するか is しない. HintSerif shows
 * the line for the current distance, appends the direction and closes the window 1.5 seconds
 * later.
 */
using UnityEngine;

/// <summary>
/// ステージ6に居る人たちの台詞
/// </summary>
public class SerifGenta6 : SerifSetting
{
	#region KeyProperty 推奨プロパティ
	Genta6 Manager { get; set; }
	#endregion


	#region Overrided methods

	protected override void Start()
	{
		base.Start();

		Manager = GetComponent<Genta6>();

		Invoke("SetStartSerif", 0.2f);
	}

	void SetStartSerif()
	{
		if( 最初の会話を表示するか == SerifBase.IsEnableConversation.しない)
			return;

		LoadStageConversationSerif("ステージ開始イベント");
		SetConversaion( StageConversation, SerifCounter, null);
	}

	public override void CallTapPointSerif( string _objectName)
	{
	}
	#endregion


	#region Serif methods

	public void HintSerif()
	{
		// The key stays empty when distance matches none of the three values, and that empty key
		// is then loaded.
		string distanceName = string.Empty;

		if( Manager.distance == Genta6.Distance.近距離)
			distanceName = "近距離";
		else if( Manager.distance == Genta6.Distance.中距離)
			distanceName = "中距離";
		else if( Manager.distance == Genta6.Distance.遠距離)
			distanceName = "遠距離";

		Serif.EnableUpSerif( string.Empty);
		BtnManager.HideUIActionBtn();
		LoadSetStageShortSerif( distanceName);

		InsertDirectionSerif();
	}

	//方向を台詞の後ろに付け足す
	void InsertDirectionSerif()
	{
		string suffix = "の方向です。";
		// The direction goes on a new line after "---", followed by the suffix.
		string direction = PublicMethod.StringBuild( new object[] { "\n", "---", Manager.objDirection, suffix});
		string charaSerif = Serif.CharaSerif;
		string text = charaSerif + direction;

		Serif.SetText( text);

		Invoke("LateClose", 1.5f);
	}

	void LateClose()
	{
		Serif.DisableSerif();
	}

	public void HitSerif()
	{
		Serif.EnableUpSerif( string.Empty);
		LoadSetStageShortSerif("何かに当たった");
	}

	public void FoodSerif()
	{
		Serif.EnableUpSerif( string.Empty);
		LoadSetStageShortSerif("弁当アップ");
	}
	#endregion
}
