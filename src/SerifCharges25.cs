/// <summary>
/// Provides this stage's dialogue. Stage conversation 0 is loaded during Start, and after a short
/// delay that conversation may start. The HintFoot tap gets a short up-screen line. Match replies
/// exist for two speakers, and the stage manager picks between them by its solved count.
/// </summary>
public class SerifCharges25 : SerifSetting
{
    Charges25 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        Manager = GetComponent<Charges25>();

        LoadStageConversationSerif(0);

        Invoke("SetStartSerif", 0.2f);
    }

    void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない)
        {
            return;
        }

        // Pairs key 1 with an action that does nothing and registers the pair with eventDictionary
        // before the conversation begins.
        int[] key = new int[] { 1 };
        System.Action[] value = new System.Action[] {
            delegate
            {

            }
        };

        eventDictionary.AddTable(key, value);

        SetConversaion(StageConversation, SerifCounter);
    }

    public override void CallTapPointSerif(string _objectName)
    {
        if (_objectName == "HintFoot")
        {
            FootMarkSerif();
        }
    }

    private void FootMarkSerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("足跡アップ");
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

    public void HaibaraMatchSerif()
    {
        base.MatchSerif();

        LoadSetCommonShortSerif("灰原正解");
    }

    public void HaibaraUnMatchSerif1()
    {
        base.UnMatchSerif();

        LoadSetCommonShortSerif("灰原不正解");
    }
}
