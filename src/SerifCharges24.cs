/// <summary>
/// Provides this stage's dialogue. An optional stage-start conversation plays shortly after Start,
/// and each of the two symbol tap points gets its own short up-screen line. When the stage manager
/// reports a keypad result, a common short line follows the base match or mismatch reply.
/// </summary>
public class SerifCharges24 : SerifSetting
{
    Charges24 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        Manager = GetComponent<Charges24>();

        // Invoke finds the method by its name string, so renaming SetStartSerif silently stops the
        // opening conversation.
        Invoke("SetStartSerif", 0.2f);
    }

    void SetStartSerif()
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
        if (_objectName == "Upsymbol1")
        {
            CircleSymbolSerif();
        }
        else if (_objectName == "Upsymbol2")
        {
            TriangleSymbolSerif();
        }
    }

    void TriangleSymbolSerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("三角アップ");
    }

    void CircleSymbolSerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("円アップ");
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
