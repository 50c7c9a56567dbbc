/*
 * Holds ad slot settings for each ad network as a ScriptableObject asset. The nested classes are
 * Serializable, so their lists and fields are saved with the asset and edited in the inspector.
 * Every slot entry has a name. Nend entries add the plugin's parameter objects, i-mobile entries
 * have only the name, and WebView entries add a page type, placement, margin and an auto-show
 * switch. The four private sections are returned by reference, so code that changes a returned
 * list or Margin changes the shared settings object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NendUnityPlugin.Common;

/// <summary>
/// 広告の設定。ネットワークごとに広告枠（名前がタグになる）のパラメータを持つ。
/// AdManager のインスペクタで設定する。
/// </summary>
public class AdSetting : ScriptableObject
{
    [Serializable]
    public class Nend
    {
        [Serializable]
        public class BannerList
        {
            public string name;
            /// <summary>
            /// Initialized here so an entry built in code starts with a parameter object instead of
            /// null.
            /// </summary>
            public NendBannerParam パラメータ = new NendBannerParam();
        }

        [Serializable]
        public class IconList
        {
            public string name;
            public NendIconParam パラメータ = new NendIconParam();
        }

        public List<BannerList> BannersList = new List<BannerList>();
        /// <summary>
        /// Rectangle slots reuse the banner entry type, so both lists hold the same fields.
        /// </summary>
        public List<BannerList> RectangleList = new List<BannerList>();
        public List<IconList> IconsList = new List<IconList>();
        /// <summary>
        /// A single interstitial setting, not a list like the banner, rectangle and icon slots.
        /// </summary>
        public NendInterParam Interstitial = new NendInterParam();
    }

    [Serializable]
    public class Imobile
    {
        [Serializable]
        public class BannerList
        {
            public string name;
        }

        public List<BannerList> BannersList = new List<BannerList>();
        public List<BannerList> RectangleList = new List<BannerList>();
    }

    [Serializable]
    public class WebView
    {
        /// <summary>表示位置（初期値の BOTTOM はフッターのページ）</summary>
        public enum Gravity
        {
            BOTTOM,
            TOP,
            CENTER,
            CUSTOM,
        }

        /// <summary>画面の端からの余白（左・上・右・下）</summary>
        [Serializable]
        public class Margin
        {
            /// <summary>
            /// Kept as serialized private fields so the inspector saves them while code goes
            /// through the properties.
            /// </summary>
            [SerializeField] private int left;
            [SerializeField] private int top;
            [SerializeField] private int right;
            [SerializeField] private int bottom;

            public int Left { get { return left; } set { left = value; } }
            public int Top { get { return top; } set { top = value; } }
            public int Right { get { return right; } set { right = value; } }
            public int Bottom { get { return bottom; } set { bottom = value; } }

            /// <summary>余白で囲まれた幅</summary>
            public int Width { get { return Screen.width - left - right; } }

            /// <summary>余白で囲まれた高さ</summary>
            public int Height { get { return Screen.height - top - bottom; } }

            /// <summary>順番は左・上・右・下</summary>
            public void SetMargin(int left, int top, int right, int bottom)
            {
                // Values are stored as given. Example: on a 1080×1920 screen with margins 20, 100,
                // 40, 0, Width is 1020 and Height is 1820, recomputed from Screen each time they
                // are read.
                this.left = left;
                this.top = top;
                this.right = right;
                this.bottom = bottom;
            }

            public override string ToString()
            {
                return string.Format("Margin left:{0} top:{1} right:{2} bottom:{3}", left, top, right, bottom);
            }
        }

        [Serializable]
        public class BannerList
        {
            public string name;
            /// <summary>ページに渡す広告の種類</summary>
            public string type;
            public Gravity gravity;
            public Margin margin = new Margin();
            public bool automaticDisplay;

            public string TypeToString { get { return type; } }
        }

        [Serializable]
        public class Icon
        {
            public enum Mode
            {
                A,
                B,
            }

            public string name;
            /// <summary>ページに渡す広告の種類</summary>
            public string type;
            public Mode mode;
            public Margin margin = new Margin();
            public bool automaticDisplay;

            public string TypeToString { get { return type; } }
        }

        public List<BannerList> BannersList = new List<BannerList>();
        public List<BannerList> RectangleList = new List<BannerList>();
        public List<Icon> IconList = new List<Icon>();
    }

    /// <summary>
    /// ApppInfo has no fields, so the appp entry saves nothing.
    /// </summary>
    [Serializable]
    public class ApppInfo
    {
    }

    /// <summary>
    /// Each section is created here, so the properties below return an object rather than null,
    /// even for a new asset.
    /// </summary>
    [SerializeField] private Nend nend = new Nend();
    [SerializeField] private Imobile imobile = new Imobile();
    [SerializeField] private WebView webView = new WebView();
    [SerializeField] private ApppInfo appp = new ApppInfo();

    public Nend NendParams { get { return nend; } }
    public Imobile ImobileParams { get { return imobile; } }
    public WebView WebViewParams { get { return webView; } }
    public ApppInfo Appp { get { return appp; } }
}
