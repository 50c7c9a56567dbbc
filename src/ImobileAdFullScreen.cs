// Stand-in for the i-mobile full-screen ad wrapper component (interstitial, wall, text pop-up;
// built from AdSetting.Imobile). No ad SDK: it keeps its kind and settings.
using UnityEngine;

public class ImobileAdFullScreen : MonoBehaviour
{
    public enum Type
    {
        Interstitial,
        Wall,
        TextPopup,
    }

    private Type type;
    private AdSetting.Imobile data;

    public void SetParams(Type type, AdSetting.Imobile data)
    {
        this.type = type;
        this.data = data;
    }
}
