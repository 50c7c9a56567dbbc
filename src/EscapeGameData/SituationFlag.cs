/*
 * Flags combine with |; for example, upNow | menuNow is 17. none is 0, so HasFlag(none) is always
 * true and tests nothing.
 */
namespace EscapeGameData
{
    /// <summary>ゲームで起きている現象（重ねて持つフラグ）</summary>
    [System.Flags]
    public enum SituationFlag
    {
        none = 0,
        /// <summary>アップ画面を表示中</summary>
        upNow = 1,
        /// <summary>アイテムのアップ画面を表示中</summary>
        itemUpNow = 2,
        /// <summary>テキストウィンドウを表示中</summary>
        showTextWindow = 4,
        /// <summary>会話中</summary>
        conversatonNow = 8,
        /// <summary>メニューを表示中</summary>
        menuNow = 16,
    }
}
