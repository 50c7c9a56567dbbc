namespace GameTextData
{
    /// <summary>テキストの出し方</summary>
    public enum TextDispMode
    {
        /// <summary>1文字ずつ表示する</summary>
        文字送り表示,
        /// <summary>全部まとめて表示する</summary>
        一括表示,
    }
}
