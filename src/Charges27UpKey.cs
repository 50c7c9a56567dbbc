using UnityEngine;

/// <summary>
/// Caches the scale and position tweens found on the serialized key in Awake, and plays both
/// forward together when PlayTweem is called, so the key animates as one motion.
/// </summary>
public class Charges27UpKey : MonoBehaviour
{
    [SerializeField] ItemZoomPoint2D key;

    TweenScale keyScale;
    TweenPosition keyPosition;

    public TweenScale KeyScale
    {
        get
        {
            return keyScale;
        }
    }

    public TweenPosition KeyPosition
    {
        get
        {
            return keyPosition;
        }
    }

    void Awake()
    {
        keyScale = key.GetComponent<TweenScale>();
        keyPosition = key.GetComponent<TweenPosition>();
    }

    public void PlayTweem()
    {
        keyScale.PlayForward();
        keyPosition.PlayForward();
    }
}
