using EscapeGameData;
using System;
using UnityEngine;

/// <summary>
/// ステージ３　歩美セリフ
/// </summary>
public class SerifAyumi3 : SerifSetting
{
    #region プロパティ
    /// <summary>
    /// Ayumi3にアクセス
    /// </summary>
    private Ayumi3 Manager
    {
        get;
        set;
    }
    #endregion

    /// <summary>
    /// 4 Updateより前に
    /// </summary>
    protected override void Start()
    {
        base.Start();

        //祖父クラスからマネージャー取得
        Manager = GetComponent<Ayumi3>();

        Invoke("SetStartSerif", 0.2f);
    }

    /// <summary>
    /// 最初の台詞を設定
    /// </summary>
    private void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない) return;
        LoadStageConversationSerif("ステージ開始イベント");

        int[] key = { 1 };
        Action[] value = { () => { } };
        eventDictionary.AddTable(key, value);
        SetConversaion(StageConversation, SerifCounter);
    }

    /// <summary>
    /// 歩美の正解時の台詞
    /// </summary>
    public override void MatchSerif()
    {
        base.MatchSerif();

        LoadSetCommonShortSerif("歩美正解");
    }

    /// <summary>
    /// 歩美の不正解時の台詞
    /// </summary>
    public override void UnMatchSerif()
    {
        base.UnMatchSerif();
        LoadSetCommonShortSerif("歩美不正解");
    }
}
