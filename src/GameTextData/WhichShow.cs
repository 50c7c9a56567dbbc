/*
 * 左 is 0, so an unset value means the left side.
 */
namespace GameTextData
{
    /// <summary>右に表示か左に表示か</summary>
    public enum WhichShow
    {
        左,
        右,
    }
}
