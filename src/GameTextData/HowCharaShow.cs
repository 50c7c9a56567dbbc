/*
 * 両方 is 0, so an unset value shows both sides.
 */
namespace GameTextData
{
    /// <summary>キャラをどのように表示するか</summary>
    public enum HowCharaShow
    {
        両方,
        左のみ,
        右のみ,
        非表示,
    }
}
