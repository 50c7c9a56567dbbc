using EscapeGameData;
using UnityEngine;

/// <summary>
/// ステージ６　歩美セリフ
/// </summary>
public class SerifAyumi6 : SerifSetting
{
    #region プロパティ
    /// <summary>
    /// Ayumi6にアクセス
    /// </summary>
    private Ayumi6 Manager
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
        Manager = GetComponent<Ayumi6>();
    }
    #region タップ台詞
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
    #endregion
}
