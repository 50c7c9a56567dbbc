namespace EscapeGameData
{
    /// <summary>ステージでの広告の出し方</summary>
    public enum AdShowMode
    {
        /// <summary>インタースティシャルとレクタングルも出す</summary>
        通常,
        /// <summary>上下のバナーだけ出す</summary>
        上下バナーのみ,
    }
}
