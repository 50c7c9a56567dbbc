/*
 * Plays the knob stage's dialogue. After a 0.2 second delay the opening conversation runs unless
 * it is disabled. Taps on the knob, the board, the screwdriver item and the spot behind the board
 * each show a short close-up line. BreakKnobEvent plays a full conversation when Charges6 passes
 * on a knob tap.
 */
using UnityEngine;

using EscapeGameData;


#pragma warning disable 0219, 0414

public class SerifCharges6 : SerifSetting
{

    private Charges6 Manager { get; set; }

    protected override void Start()
    {
        base.Start();
        Manager = GetComponent<Charges6>();
        Invoke("SetStartSerif", 0.2f);
    }

    void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない)
            return;
        LoadStageConversationSerif("ステージ開始イベント");
		SetConversaion(StageConversation, SerifCounter);
	}

	public override void CallTapPointSerif(string _objectName)
	{
		// A name that matches none of these cases shows no line.
		if (_objectName == "st36_key_2")        //ドアのぶ
			KnobSerif();
		else if (_objectName == "Board")        //板
			PlateSerif();
        else if (_objectName == "ItemDriver")   //ドライバ
            DriverSerif();
        else if (_objectName == "HintGrate")    //板外した所
            RemovePlatePointSerif();
	}
    private void KnobSerif()
    {
        Serif.EnableUpSerif();
        LoadSetStageShortSerif("ドアのぶアップ");
    }

    private void DriverSerif()
    {
        Serif.EnableUpSerif();
        LoadSetStageShortSerif("ドライバーアップ");
    }

    private void PlateSerif()
    {
        Serif.EnableUpSerif();
        LoadSetStageShortSerif("板タップ");
    }

    private void RemovePlatePointSerif()
    {
        Serif.EnableUpSerif();
        LoadSetStageShortSerif("板外した所アップ");
    }


    //ドアのぶが取れた時
    public void BreakKnobEvent()
    {
        // Charges6 calls this only until isGetDriver is set, so the conversation plays on every
        // knob tap before the screwdriver is found.
        LoadStageConversationSerif("ドアのぶが取れた時");
        SetConversaion(StageConversation, SerifCounter);
    }


	public override void MatchSerif()
	{
		base.MatchSerif();
		LoadSetCommonShortSerif("コナン正解");
	}
	public override void UnMatchSerif()
	{
		base.UnMatchSerif();
		LoadSetCommonShortSerif("コナン不正解");
	}

}
