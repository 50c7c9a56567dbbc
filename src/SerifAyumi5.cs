using EscapeGameData;
using UnityEngine;

/// <summary>
/// ステージ５　歩美セリフ
/// </summary>
public class SerifAyumi5 : SerifSetting
{
    #region プロパティ
    /// <summary>
    /// Ayumi5にアクセス
    /// </summary>
    private Ayumi5 Manager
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
        Manager = GetComponent<Ayumi5>();

    }
}
