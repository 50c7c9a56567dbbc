/// <summary>
/// Supplies the character dialogue for this stage. After a short delay it may play the stage-start
/// conversation. A tap on HintLabel gets a short up-screen line. When a keypad answer is right or
/// wrong, it adds a common short line after the base reply.
/// </summary>
public class SerifCharges23 : SerifSetting {

    Charges23 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        Manager = GetComponent<Charges23>();

        Invoke("SetStartSerif", 0.2f);
    }

    private void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない)
        {
            return;
        }

        LoadStageConversationSerif("ステージ開始イベント");
        SetConversaion(StageConversation, SerifCounter);
    }

    public override void CallTapPointSerif(string _objectName)
    {
        if (_objectName == "HintLabel")
        {
            MemoSerif();
        }
    }

    private void MemoSerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("メモアップ");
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
