/// <summary>
/// Provides this stage's dialogue. Stage conversation 0 is loaded in Start, and the optional
/// opening conversation follows after a short delay. The Trump and ItemKey tap points each get a
/// short up-screen line, and keypad results add a common short line after the base reply.
/// </summary>
public class SerifCharges26 : SerifSetting
{
    Charges26 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        Manager = GetComponent<Charges26>();

        LoadStageConversationSerif(0);

        Invoke("SetStartSerif", 0.2f);
    }

    void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない)
        {
            return;
        }

        // Key 1 is paired with an empty action and registered with eventDictionary before the
        // conversation starts.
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
        if (_objectName == "Trump")
        {
            TrampSerif();
        }
        else if (_objectName == "ItemKey")
        {
            KeySerif();
        }
    }

    void TrampSerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("トランプアップ");
    }

    void KeySerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("鍵アップ");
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
