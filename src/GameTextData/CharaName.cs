/*
 * Values run from 0 to 6 in order, with none last at 6.
 */
namespace GameTextData
{
    /// <summary>表示するキャラ（番号で名前と画像の一覧を引く）</summary>
    public enum CharaName
    {
        コナン = 0,
        灰原 = 1,
        元太 = 2,
        光彦 = 3,
        歩美 = 4,
        博士 = 5,
        none = 6,
    }
}
