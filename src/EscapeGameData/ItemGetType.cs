/*
 * タップしたら直接入手する is 0, so it is the default for new fields.
 */
namespace EscapeGameData
{
    /// <summary>アイテムの入手の仕方</summary>
    public enum ItemGetType
    {
        タップしたら直接入手する,
        アップ画面を挟む,
    }
}
