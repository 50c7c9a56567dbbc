/*
 * Plays this stage's dialogue. Conversation data 0 is loaded at Start, and 0.2 seconds later the
 * opening conversation runs with an empty action registered for entry 1, unless the opening is
 * disabled.
 */
using UnityEngine;
using System;

public class SerifCharges4 : SerifSetting
{
    private Charges4 Manager { get; set; }

    protected override void Start()
    {
        base.Start();
        Manager = GetComponent<Charges4>();
		LoadStageConversationSerif(0);
        // Invoke looks the method up by name, so renaming SetStartSerif silently stops the
        // opening.
        Invoke("SetStartSerif", 0.2f);
    }

	const short CONST_serif_ringabell1 = 1;

    void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない)
            return;
		eventDictionary.AddTable(new int[] { CONST_serif_ringabell1 }, new Action[] { () => { } });
        SetConversaion(StageConversation, SerifCounter);
    }

	public override void CallTapPointSerif(string _objectName)
	{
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
