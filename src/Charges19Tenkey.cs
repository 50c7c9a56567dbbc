/*
 * A keypad variant that shakes after each received pattern and plays the picture tween before the
 * base class handles an invalid button.
 */
using UnityEngine;

public class Charges19Tenkey : PatternTenkey {
    [SerializeField]
    Animation shakeMotion;
    [SerializeField]
    TweenPosition pictureTween;

    public override void ReceivePattern(int _no) {
        base.ReceivePattern(_no);

        shakeMotion.Play();
    }

    protected override void InvailBtn() {
        pictureTween.PlayForward();
        base.InvailBtn();
    }

}
