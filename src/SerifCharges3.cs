/// <summary>
/// Provides this stage's dialogue. The optional opening conversation plays shortly after Start.
/// Taps on the key, the needle and four pictures each call Serif.EnableUpSerif with an empty
/// string, then load a short stage line for that object.
/// </summary>
public class SerifCharges3 : SerifSetting
{
    Charges3 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        Manager = GetComponent<Charges3>();

        // The opening conversation runs 0.2 seconds later through Invoke by name, after base.Start
        // and the manager lookup.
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

    /// <summary>
    /// Tap names are compared exactly as written, including MoonPicutre, NumberPicutre, YarnPicutre
    /// and SoilPicutre, so scene object names must match them. NumberPicutre routes to
    /// EightPictureSerif.
    /// </summary>
    public override void CallTapPointSerif(string _objectName)
    {
        if (_objectName == "ItemKey")
        {
            KeySerif();
        }
        else if (_objectName == "MoonPicutre")
        {
            MoonPictureSerif();
        }
        else if (_objectName == "NumberPicutre")
        {
            EightPictureSerif();
        }
        else if (_objectName == "YarnPicutre")
        {
            YarnPictureSerif();
        }
        else if (_objectName == "SoilPicutre")
        {
            SoilPictureSerif();
        }
        else if (_objectName == "ItemNeedle")
        {
            NeedleSerif();
        }
    }

    void KeySerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("鍵アップ");
    }

    void MoonPictureSerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("パネルアップ（月）");
    }

    void EightPictureSerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("パネルアップ（８）");
    }

    void YarnPictureSerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("パネルアップ（糸）");
    }

    void SoilPictureSerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("パネルアップ（土）");
    }

    void NeedleSerif()
    {
        Serif.EnableUpSerif(string.Empty);

        LoadSetStageShortSerif("針アップ");
    }
}
