/*
 * Type1 is the only value, and it is 0.
 */
namespace GameTextData
{
    /// <summary>表示するキャラの表情（番号がスプライト名の末尾になる）</summary>
    public enum CharacterType
    {
        Type1,
    }
}
