using UnityEngine;

/// <summary>
/// Drives one balloon. Awake records its starting local position, caches its particle system,
/// position tween and child sprite, and takes its color from its own object name. Breaking hides
/// the sprite, runs the particles and may play a sound. Reset puts it back in place and visible,
/// and DownPosition replays its tween after a random delay.
/// </summary>
public class Charges3Balloon : MonoBehaviour
{
    public enum BalloonColor
    {
        Red,
        Green,
        Blue,
        Yellow
    }

    public BalloonColor balloonColor { get; private set; }
    public string colorString { get; private set; }

    public Vector3 OriginPosition { get; private set; }
    public Vector3 Position
    {
        get
        {
            return transform.localPosition;
        }
        set
        {
            transform.localPosition = value;
        }
    }

    public ParticleSystem particle { get; private set; }
    public SpriteRenderer balloon { get; private set; }
    public TweenPosition tween { get; private set; }

    [SerializeField] EscapeGameData.IsPlaySound 風船が割れた時の音を;
    [SerializeField] string 音名;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        OriginPosition = Position;
        particle = GetComponent<ParticleSystem>();
        tween = GetComponent<TweenPosition>();
        balloon = GetComponentInChildren<SpriteRenderer>(true);

        SetThisballoonColor();
    }

    void SetThisballoonColor()
    {
        // An object named Particle_Blue yields Blue. Any name outside the four colors leaves
        // balloonColor at its default, Red, while colorString still keeps the stripped text.
        string s = transform.name.Replace("Particle_", string.Empty);
        colorString = s;

        if (s == "Red")
        {
            balloonColor = BalloonColor.Red;
        }
        else if (s == "Green")
        {
            balloonColor = BalloonColor.Green;
        }
        else if (s == "Blue")
        {
            balloonColor = BalloonColor.Blue;
        }
        else if (s == "Yellow")
        {
            balloonColor = BalloonColor.Yellow;
        }
    }

    void BalloonShow()
    {
        balloon.SetActive(true);
    }

    public void BreakBalloon()
    {
        float dur = particle.duration;
        BreakSE();
        balloon.SetActive(false);
        particle.Simulate(dur);

        particle.Play();
    }

    void BreakSE()
    {
        // The sound plays only when the setting is Normal and a sound name has been entered.
        if (風船が割れた時の音を == EscapeGameData.IsPlaySound.Normal && 音名 != string.Empty)
        {
            AudioController.Play(音名);
        }
    }

    public void Reset()
    {
        Position = OriginPosition;
        balloon.SetActive(true);
    }

    public void DownPosition()
    {
        // Each balloon draws its own delay between 0 and 1 second, so balloons lowered together
        // start moving at different times.
        float randomDelay = Random.Range(0f, 1f);
        tween.delay = randomDelay;
        tween.ResetToBeginning();
        tween.PlayForward();
    }
}
