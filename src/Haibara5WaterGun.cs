/*
 * Exposes the serialized water tween so Haibara5 can fade the water in the gun in and out.
 */
using UnityEngine;

public class Haibara5WaterGun : MonoBehaviour
{
	[SerializeField] TweenAlpha waterInGun;

    //拳銃に入っている水TweenAlphaが入る
    public TweenAlpha WaterInGun
    {
        get { return waterInGun; }
        set { waterInGun = value; }
    }

    
}
