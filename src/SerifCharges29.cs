/// <summary>
/// Plays the optional stage-start conversation shortly after Start; taps produce no lines.
/// </summary>
public class SerifCharges29 : SerifSetting
{
    Charges29 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        Manager = GetComponent<Charges29>();

        // Invoke calls SetStartSerif by its name string, so a rename must update this call too.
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
    }
}
