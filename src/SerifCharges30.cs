/*
 * Supplies this stage's dialogue. After a 0.2 second delay it plays the opening conversation
 * unless the 最初の会話を表示するか setting is off. It also adds the common correct or wrong line after the
 * base keypad feedback.
 */
using UnityEngine;

public class SerifCharges30 : SerifSetting
{
    private Charges30 Manager { get; set; }

    protected override void Start()
    {
        base.Start();
        Manager = GetComponent<Charges30>();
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
