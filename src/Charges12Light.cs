/*
 * Toggles the light between on and off, swapping its sprite name to match. Charges12Memo reads
 * isLightOn before revealing the hidden line.
 */
using EscapeGameData;
using UnityEngine;

public class Charges12Light : MonoBehaviour
{

    [SerializeField]
    UISprite blackLight;

    /// <summary>
    /// Only LightOn and LightOff write this, and each also sets the matching sprite.
    /// </summary>
    public bool isLightOn { get; private set; }

    public void OnPushLightSwtich()
    {
        if (isLightOn) LightOff();
        else LightOn();
    }

    public void LightOn()
    {
        isLightOn = true;
        blackLight.spriteName = "st42_light_on";
    }

    public void LightOff()
    {
        isLightOn = false;
        blackLight.spriteName = "st42_light_off";
    }
}
