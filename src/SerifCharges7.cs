/*
 * Plays this stage's dialogue. The opening conversation starts 0.2 seconds after Start unless it
 * is disabled, with an empty action registered for entry 1. Tapping HitnNumber plays the 床アップ
 * conversation rather than a short line.
 */
using UnityEngine;
using System;

public class SerifCharges7 : SerifSetting
{
    private Charges7 Manager { get; set; }

    protected override void Start()
    {
        base.Start();
        Manager = GetComponent<Charges7>();
        Invoke("SetStartSerif", 0.2f);
    }

	const short CONST_serif_ringabell1 = 1;

    void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない)
            return;
        LoadStageConversationSerif("ステージ開始イベント");
		// Registered after the conversation is loaded and before it starts, so entry 1 already has
		// its action once playback begins.
		eventDictionary.AddTable(new int[] { CONST_serif_ringabell1 }, new Action[] { () => { } });
        SetConversaion(StageConversation, SerifCounter);
    }

	public override void CallTapPointSerif(string _objectName)
	{
		if (_objectName == "HitnNumber")	// 床アップ
			HintEvent();
	}

    // ヒント
    void HintEvent()
    {
        LoadStageConversationSerif("床アップ");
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
