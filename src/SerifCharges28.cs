/// <summary>
/// Provides this stage's dialogue. Conversation 0 is loaded in Start, and the optional opening
/// conversation follows after a short delay, with an empty action registered under key 1. Tap
/// points get no lines, and keypad results add a common short line after the base reply.
/// </summary>
public class SerifCharges28 : SerifSetting
{
    Charges28 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        Manager = GetComponent<Charges28>();

        LoadStageConversationSerif(0);

        Invoke("SetStartSerif", 0.2f);
    }

    void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない)
        {
            return;
        }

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
