/// <summary>
/// Provides this stage's dialogue. Conversation 0 is loaded in Start, and the optional opening
/// conversation follows after a short delay. Tapping the hole starts a wall conversation, and
/// tapping ItemKey shows a short up-screen line.
/// </summary>
public class SerifCharges27 : SerifSetting
{
    Charges27 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        Manager = GetComponent<Charges27>();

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
        if (_objectName == "Hole")
        {
            HoleSerif();
        }
        else if (_objectName == "ItemKey")
        {
            KeySerif();
        }
    }

    /// <summary>
    /// Reads the stage manager's public flag, so once the key has slid out the hole tap stays
    /// silent. Before that, it starts a full conversation rather than a short line.
    /// </summary>
    void HoleSerif()
    {
        if (Manager.flag.HasFlag(Charges27.StageFlag.isSlide))
        {
            return;
        }

        LoadStageConversationSerif("壁アップ");
        SetConversaion(StageConversation, SerifCounter);
    }

    void KeySerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("鍵アップ");
    }
}
