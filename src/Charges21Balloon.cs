/*
 * Models one balloon that reacts to a shot according to its distance from the shot point. OnShoot
 * ignores shots 0.8 or more away on either axis, breaks the balloon when the shot is close enough,
 * and otherwise reports a miss. Both outcomes report a HitBalloon result to the current game
 * manager, which is true only when the broken balloon's name contains Blue. Awake stores the
 * starting position so that ResetPosition can return the balloon there.
 */
using UnityEngine;
using System.Linq;
using EscapeGameData;

public class Charges21Balloon : MonoBehaviour {
    bool isTraget;
    string thisName;

    public Vector3 OriginPosition { get; private set; }
    public Vector3 Position {
        get {
            return transform.localPosition;
        }
        set {
            transform.localPosition = value;
        }
    }

    ParticleSystem particle;
    [SerializeField]
    SpriteRenderer balloon;

    public SpriteRenderer Balloon {
        get {
            return balloon;
        }

        set {
            balloon = value;
        }
    }

    Animation anime;
    string clipName;
    [SerializeField]
    [Space(5)]
    IsPlaySound 風船が割れた時の音を;
    [SerializeField]
    string 音名;

    void Awake() {
        OriginPosition = Position;
    }

    // Use this for initialization
    void Start() {
        particle = GetComponent<ParticleSystem>();
        anime = GetComponent<Animation>();
        thisName = transform.name;
        isTraget = thisName.Contains("Blue");
        clipName = anime.clip.name;

        particle.Stop();
    }

    public void OnShoot(Vector3 _pos) {

        var delta = Position - _pos;
        var deltaX = Mathf.Abs(delta.x);
        var deltaY = Mathf.Abs(delta.y);

        // For a balloon at (1,1): a shot at (2,1) gives deltaX 1.0, so nothing is reported; a shot
        // at (1.5,1) gives 0.5, which is a miss; a shot at (1.2,1.3) gives 0.2 and 0.3, which
        // breaks the balloon.
        var isOutOfRange = deltaX >= 0.8f | deltaY >= 0.8f;
        if (isOutOfRange) return;

        var isHit = deltaX <= 0.25f & deltaY <= 0.35f & !isOutOfRange;
        if (isHit) Break();
        else Miss();

    }

    public void Break() {
        var duration = particle.duration;
        particle.Play();
        balloon.SetActive(false);
        particle.Simulate(duration);
        particle.Play();
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("HitBalloon", isTraget);
    }

    void BreakSE() {
        if (風船が割れた時の音を == IsPlaySound.する) AudioController.Play(音名);
    }
    void StopParticle() {
        particle.Stop();

    }

    public void Miss() {
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("HitBalloon", false);
    }

    public void PlayAnime() {
        anime.Play(clipName);
    }
    public void StopAnime() {
        anime.Stop();
    }

    public void ResetPosition() {
        Position = OriginPosition;
    }

}
