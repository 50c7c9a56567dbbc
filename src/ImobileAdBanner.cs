// Stand-in for the i-mobile banner wrapper component (built from AdSetting.Imobile). No ad SDK:
// it keeps its settings; showing and hiding go through the game's Show/Hide extensions.
using UnityEngine;

public class ImobileAdBanner : MonoBehaviour
{
    private AdSetting.Imobile data;
    private AdSetting.Imobile.BannerList param;

    public void SetParams(AdSetting.Imobile data, AdSetting.Imobile.BannerList param)
    {
        this.data = data;
        this.param = param;
    }
}
