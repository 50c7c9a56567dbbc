/*
 * Drives the two hands of the clock shown on the close-up screen with rotation tweens. Each public
 * GoTo method sets a tween's start to the hand's current z angle and its end to a fixed angle,
 * then restarts it. The stage manager calls these as gears are placed or removed.
 */
using UnityEngine;

public class Charges8Clock : MonoBehaviour {

    // 時間を表す
    public enum TimeToAngle {
        零 = 90,
        一 = 60,
        二 = 30,
        三 = 0,
        四 = -30,
        五 = -60,
        六 = -90,

        七 = -120,
        八 = -150,
        九 = -180,
        十 = 150,
        十一 = 120
    }

    // 操作に必要
    [SerializeField]
    private TweenRotation shortPin = default(TweenRotation);

    [SerializeField]
    private TweenRotation longPin = default(TweenRotation);

    //プロパティ
    public TweenRotation ShortPin {
        get { return shortPin; }
    }

    public TweenRotation LongPin {
        get { return longPin; }
    }

    private float NowShortPinAngle {
        // Read in the 0 to 360 range that Unity returns for euler angles.
        get { return shortPin.transform.localRotation.eulerAngles.z; }
    }

    private float NowLongPinAngle {
        get { return longPin.transform.localRotation.eulerAngles.z; }
    }

    /// <summary>
    /// Both hands go to the same angle, 60 degrees here. The methods below use -90 and -30, and
    /// GoToOrigin_BothPin uses 0.
    /// </summary>
    public void GoToOne_BothPin() {
        shortPin.from.z = NowShortPinAngle;
        longPin.from.z = NowLongPinAngle;
        shortPin.to.z = 60f;
        longPin.to.z = 60f;
        shortPin.ResetToBeginning();
        longPin.ResetToBeginning();
        shortPin.PlayForward();
        longPin.PlayForward();
    }
    public void GoToSix_BothPin() {
        shortPin.from.z = NowShortPinAngle;
        longPin.from.z = NowLongPinAngle;
        shortPin.to.z = -90f;
        longPin.to.z = -90f;
        shortPin.ResetToBeginning();
        longPin.ResetToBeginning();
        shortPin.PlayForward();
        longPin.PlayForward();
    }
    public void GoToFour_BothPin() {
        shortPin.from.z = NowShortPinAngle;
        longPin.from.z = NowLongPinAngle;
        shortPin.to.z = -30f;
        longPin.to.z = -30f;
        shortPin.ResetToBeginning();
        longPin.ResetToBeginning();
        shortPin.PlayForward();
        longPin.PlayForward();
    }
    /// <summary>
    /// Moves only the short hand back to 0 degrees and leaves the long hand where it is.
    /// </summary>
    public void GoToOrigin_Short() {
        shortPin.from.z = NowShortPinAngle;
        shortPin.to.z = 0f;
        shortPin.ResetToBeginning();
        shortPin.PlayForward();
    }
    public void GoToOrigin_Long() {
        longPin.from.z = NowLongPinAngle;
        longPin.to.z = 0f;
        longPin.ResetToBeginning();
        longPin.PlayForward();
    }
    public void GoToOrigin_BothPin() {
        shortPin.from.z = NowShortPinAngle;
        longPin.from.z = NowLongPinAngle;
        shortPin.to.z = 0f;
        longPin.to.z = 0f;
        shortPin.ResetToBeginning();
        longPin.ResetToBeginning();
        shortPin.PlayForward();
        longPin.PlayForward();
    }
}
