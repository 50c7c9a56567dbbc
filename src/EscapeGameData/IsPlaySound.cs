/*
 * The five zero names are one value, so they compare equal, and ToString may print any of them.
 */
namespace EscapeGameData
{
    /// <summary>
    /// 音を鳴らすかどうか。鳴らす側には項目ごとの呼び名が別名として付いている。
    /// インスペクタの初期値（0）は「鳴らす」。
    /// </summary>
    public enum IsPlaySound
    {
        鳴らす = 0,
        ある = 0,
        する = 0,
        ON = 0,
        Normal = 0,
        再生しない = 1,
    }
}
