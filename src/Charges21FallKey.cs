/*
 * Drops the key from its balloon. PlayFallKey turns all filters on and reparents the key. It then
 * tweens the key from its current local position down to local y 2.486 and turns the filters off
 * when the tween finishes.
 */
using UnityEngine;
using System.Linq;
using EscapeGameData;
public class Charges21FallKey : MonoBehaviour {
    [SerializeField]
    GameObject newParent;
    [SerializeField]
    ParticleSystem parentBalloon;

    TweenPosition tween;
    Vector3 BalloonPosition {
        get {
            return transform.localPosition;

        }
    }
    Vector3 KeyPosition {
        get {
            return transform.localPosition;
        }
        set {
            transform.localPosition = value;
        }
    }

    void Awake() {
        tween = GetComponent<TweenPosition>();
    }

    public void PlayFallKey() {
        Singleton<EscapeGame>.Instance.UIManager.AllFilterOn();
        SetFromToPosition();
    }

    private void SetFromToPosition() {

        // Reparenting must come first: Unity keeps the world position, so the local position read
        // next is already in the new parent's space.
        ChangeParent();
        tween.from = BalloonPosition;
        tween.to = new Vector3(BalloonPosition.x,2.486f,BalloonPosition.z);
        tween.SetOnFinished(Singleton<EscapeGame>.Instance.UIManager.AllFilterOff);
        GetComponent<ItemZoomPoint>().AllRestrictionOff();
        tween.PlayForward();
    }

    public void ChangeParent() {
        transform.parent = newParent.transform;
    }
}
