using EscapeGameData;
using UnityEngine;

/// <summary>
/// ステージ４　歩美セリフ
/// </summary>
public class SerifAyumi4 : SerifSetting
{
    #region プロパティ
    /// <summary>
    /// Ayumi4にアクセス
    /// </summary>
    private Ayumi4 Manager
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
        Manager = GetComponent<Ayumi4>();

    }
}
