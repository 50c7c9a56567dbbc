/*
 * A ScriptableObject whose one serialized field is handed out by reference through SerifData,
 * which has no setter.
 */
using UnityEngine;
using GameTextData;

/// <summary>
/// ゲーム本編のテキストデータ（Resources/GameData/GameData から読む）
/// </summary>
public class GameData : ScriptableObject
{
    /// <summary>台詞データ</summary>
    [SerializeField]
    private SerifData 台詞データ;

    /// <summary>台詞データへの参照を提供</summary>
    public SerifData SerifData
    {
        get
        {
            return 台詞データ;
        }
    }
}
