/*
 * Plays this stage's dialogue and the map close-up lines. It loads conversation data 0 at Start
 * and starts the opening 0.2 seconds later unless the opening is disabled.
 */
using UnityEngine;
using System;

public class SerifCharges5 : SerifSetting
{
    private Charges5 Manager { get; set; }

    protected override void Start()
    {
        base.Start();
        Manager = GetComponent<Charges5>();
		LoadStageConversationSerif(0);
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
        if (_objectName == "ItemMap")
            MapSerif();
    }
    /// <summary>
    /// The first map tap sets isTapedMemo on Charges5 and shows the first-time line. Every later
    /// tap finds the flag already set and shows the repeat line instead.
    /// </summary>
    private void MapSerif()
    {
		Serif.EnableUpSerif();
		if (Manager.flag.HasFlag(Charges5.StageFlag.isTapedMemo))
			LoadSetStageShortSerif("地図アップ２回目以降");
		else
		{
			Manager.flag |= Charges5.StageFlag.isTapedMemo;
			LoadSetStageShortSerif("地図アップ１回目");
		}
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
