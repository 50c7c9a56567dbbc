// The ad settings asset (AdSetting) that AdManager's inspector held, in its plainest working form:
// the top and bottom banners, the rectangle and one icon slot by the names the game shows them by,
// for the Nend plug-in, i-mobile and the web view; the Nend interstitial on the plug-in's own keys.
using NendUnityPlugin.Common;
using UnityEngine;
using WebViewGravity = AdSetting.WebView.Gravity;

public static partial class Scenes
{
    public static AdSetting AdSettings()
    {
        AdSetting setting = ScriptableObject.CreateInstance<AdSetting>();
        AdSetting.Nend nend = setting.NendParams;
        AdSetting.WebView web = setting.WebViewParams;
        foreach (var (name, gravity, page) in new[] { ("下段バナー", Gravity.BOTTOM, WebViewGravity.BOTTOM), ("上段バナー", Gravity.TOP, WebViewGravity.TOP) })
        {
            nend.BannersList.Add(new AdSetting.Nend.BannerList { name = name, パラメータ = { gravity = new[] { gravity } } });
            web.BannersList.Add(new AdSetting.WebView.BannerList { name = name, type = "banner", gravity = page });
            setting.ImobileParams.BannersList.Add(new AdSetting.Imobile.BannerList { name = name });
        }
        nend.RectangleList.Add(new AdSetting.Nend.BannerList { name = "レクタングル", パラメータ = { size = NendBannerParam.BannerSize.SIZE_300x250 } });
        web.RectangleList.Add(new AdSetting.WebView.BannerList { name = "レクタングル", type = "rectangle", gravity = WebViewGravity.CENTER });
        setting.ImobileParams.RectangleList.Add(new AdSetting.Imobile.BannerList { name = "レクタングル" });
        nend.IconsList.Add(new AdSetting.Nend.IconList { name = "アイコン", パラメータ = { icon = new[] { new NendIconParam.Icon { size = 57 } } } });
        web.IconList.Add(new AdSetting.WebView.Icon { name = "アイコン", type = "icon", mode = AdSetting.WebView.Icon.Mode.B });
        return setting;
    }
}
