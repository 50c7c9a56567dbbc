/*
 * Drives the stage five dialogue. Start shows the opening conversation 0.2 s later. Tapping the
 * hoop or rope item plays its line unless that item is already in use. Ayumi5 calls MatchSerif and
 * UnMatchSerif from its ten-key result.
 */
using UnityEngine;
using EscapeGameData;

/// <summary>
/// ステージ５　歩美セリフ
/// </summary>
public class SerifAyumi5 : SerifSetting
{
    #region MainSerif

    private Ayumi5 Manager { get; set; }

    protected override void Start()
    {
        base.Start();

        // 使用するマネージャーのセット
        Manager = this.GetComponent<Ayumi5>();

        // Invoked by name, so renaming SetStartSerif stops the opening conversation.
        Invoke("SetStartSerif", 0.2f);
    }

    void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない) return;

        // 会話データのセット
        LoadStageConversationSerif("ステージ開始イベント");

        int[] keys = { 1 };
        System.Action[] actions = { () => { return; } };

        eventDictionary.AddTable(keys, actions);

        SetConversaion(StageConversation, SerifCounter);
    }
    #endregion

    #region  EnableUpOjbect

    /// <summary>
    /// This tap is on the hoop item itself; its line is skipped while that item is already in use.
    /// </summary>
    private void HoopSerif()
    {
        // 輪っかを使用中なら台詞を出さない
        if (ItemManager.UseItemCheck("a_st5_hoop")) return;

        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("輪っか");
    }

    /// <summary>
    /// Mirrors HoopSerif for the rope item.
    /// </summary>
    private void RopeSerif()
    {
        // ロープを使用中なら台詞を出さない
        if (ItemManager.UseItemCheck("a_st5_rope")) return;

        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("ロープ");
    }

    private void repoxHoop()
    {
        // ロープを通した輪っかを使用中なら台詞を出さない
        if (ItemManager.UseItemCheck("a_st5_ropexhoop_1")) return;

        Serif.EnableUpSerif(string.Empty);

        // 会話データのセット
        LoadSetStageShortSerif("くぐり");
    }
    #endregion

    #region Match or Unmatch

    public override void MatchSerif()
    {
        base.MatchSerif();

        // 会話データのセット
        LoadSetCommonShortSerif("歩美正解");
    }

    public override void UnMatchSerif()
    {
        base.UnMatchSerif();

        // 会話データのセット
        LoadSetCommonShortSerif("歩美不正解");
    }
    #endregion

    public override void CallTapPointSerif(string _objectName)
    {
        switch (_objectName)
        {
            // Exact name matches only, so other names play no line.
            case "ItemHoop":
                HoopSerif();
                break;
            case "ItemRope":
                RopeSerif();
                break;
            default:
                break;
        }
    }
}
