/// <summary>
/// 広告の種類（枠ごとに使う広告ネットワーク）
/// </summary>
public static class AdType
{
    /// <summary>
    /// The banner, rectangle and icon enums list the same three networks but are separate types, so
    /// converting between them needs a cast.
    /// </summary>
    public enum AdBannerType
    {
        Nend,
        WebView,
        Imobile,
    }

    public enum AdRectangleType
    {
        Nend,
        WebView,
        Imobile,
    }

    /// <summary>インタースティシャルは複数を重ねて持つ（0 は無し）</summary>
    [System.Flags]
    public enum AdInterstitialType
    {
        /// <summary>
        /// Powers of two so networks combine with |; for example, Nend | Imobile is 5.
        /// </summary>
        Nend = 1,
        GoodAd = 2,
        Imobile = 4,
        ImobileText = 8,
        AdLib = 16,
    }

    public enum AdIconType
    {
        Nend,
        WebView,
        Imobile,
    }

    public enum AdWallType
    {
        App,
        Imobile,
    }

    public enum AdMovieType
    {
        Imobile,
    }
}
