/*
 * Turns clock hands in response to numbered button presses and checks the press counts against a
 * stored answer. Each press sets TouchedNo, which increments that button's counter, rotates the
 * matching hand, and then compares every counter with answer, reporting the result to the game
 * manager. On a match, every button's collider is switched off and the OK lamp sprite is set.
 * Awake must create one counter per button before any press, because CountUp indexes count
 * directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ClockTenkey : MonoBehaviour
{
    protected enum IsTenkeyLamp
    {
        なし = 0,
        ある = 1
    }

    [SerializeField]
    protected IsTenkeyLamp テンキーにランプがあるか;

    [SerializeField]
    protected GameObject  shortPin;

    public GameObject ShortPin
    {
        get { return shortPin; }
    }

    [SerializeField]
    protected GameObject longPin;
    public GameObject LongPin
    {
        get { return longPin; }
    }

    [SerializeField]
    protected GameObject secPin;
    public GameObject SecPin
    {
        get { return secPin; }
    }

    [SerializeField]
    protected UISprite tenkeyOkLamp;

    [SerializeField]
    protected List<ClockTenkeyBtn> btn = new List<ClockTenkeyBtn>();

    /// <summary>
    /// Index of the most recently pressed button; it is set only through the TouchedNo setter.
    /// </summary>
    protected int touchedNo;

    /// <summary>
    /// One counter per button, created as zeros by MakeCountElement; each counter stays in the
    /// range 0–11.
    /// </summary>
    protected List<int>  count = new List<int>();

    /// <summary>
    /// Compared element by element with count, so it needs exactly one entry per button, in button
    /// order, before it can ever match.
    /// </summary>
    [SerializeField]
    protected List<int>  answer = new List<int>();

    protected Quaternion ShortPinRotate
    {
        get { return shortPin.transform.localRotation; } set { shortPin.transform.localRotation = value; }
    }

    protected Quaternion LongPinRotate { get { return longPin.transform.localRotation; } set { longPin.transform.localRotation = value; } }

    protected Quaternion SecPinRotate { get { return secPin.transform.localRotation; } set { secPin.transform.localRotation = value; } }

    /// <summary>
    /// This setter is the only way a press reaches this class; a value outside 0 to btn.Count-1
    /// makes CountUp throw when it indexes count.
    /// </summary>
    public int TouchedNo
    {
        set
        {
            touchedNo = value;
            CountUp ();
        }
    }

    protected virtual void Awake ()
    {
        MakeCountElement ();
    }

    protected virtual void OnEnable ()
    {
        ;
    }

    protected virtual void Start ()
    {
        ;
    }

    /// <summary>
    /// Runs from Awake, so btn must already be filled in the inspector; each button gets a counter
    /// that starts at zero.
    /// </summary>
    protected virtual void MakeCountElement ()
    {
        for ( int i = 0; i < btn.Count; i++ )
        {
            count.Add ( 0 );
        }
    }

    void CountUp ()
    {
        // A counter wraps after 11: 10 becomes 11, and 11 becomes 0. That gives twelve states, one
        // for each 30-degree hand step.
        count[ touchedNo ] = count[ touchedNo ] <= ( 10 ) ? count[ touchedNo ] + 1 : 0;
        AddAngle ();

    }

    protected virtual void AddAngle ()
    {
        // Only buttons 0, 1 and 2 move a hand; any other button only changes its counter before
        // the answer check.
        if ( touchedNo == 0 )
        {
            AddShortPinAngle ();
        }
        else if ( touchedNo == 1 )
        {
            AddLongPinAngle ();
        }
        else if ( touchedNo == 2 )
        {
            AddSecPinAngle ();
        }

        AnswerCheck ();
    }

    protected virtual void AddShortPinAngle ()
    {
        Vector3 angle;
        angle = ShortPinRotate.eulerAngles;
        // Each press turns the hand 30 degrees in negative z, so twelve presses bring it back to
        // where it started, in step with the counter wrap.
        ShortPinRotate = Quaternion.Euler ( angle.x , angle.y , angle.z + -30 );
        if ( ShortPinRotate.eulerAngles.z <= -360 )
        {
            ShortPinRotate = Quaternion.Euler ( Vector3.zero );
        }
    }

    protected virtual void AddLongPinAngle ()
    {
        Vector3 angle;
        angle = LongPinRotate.eulerAngles;
        LongPinRotate = Quaternion.Euler ( angle.x , angle.y , angle.z + -30 );
        if ( LongPinRotate.eulerAngles.z <= -360 )
        {
            LongPinRotate = Quaternion.Euler ( Vector3.zero );
        }
    }

    protected virtual void AddSecPinAngle ()
    {
        Vector3 angle;
        angle = SecPinRotate.eulerAngles;
        SecPinRotate = Quaternion.Euler ( angle.x , angle.y , angle.z + -30 );
        if ( SecPinRotate.eulerAngles.z <= -360 )
        {
            SecPinRotate = Quaternion.Euler ( Vector3.zero );
        }
    }

    protected virtual void AnswerCheck ()
    {
        // SequenceEqual is false whenever the two lists differ in length. The result is sent to
        // the game manager on every press, whether it is true or false.
        var val = answer.SequenceEqual ( count );
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetAnswerWithTenkey ( val );
        if ( val )
        {
            CaseAnswerMatch ();
        }
    }

    protected virtual void CaseAnswerMatch ()
    {
        BtnInvail ();
        TenkeyOKLampOn ();
    }

    protected virtual void BtnInvail ()
    {
        btn.ForEach ( t => t.ColliderOff () );
    }

    protected virtual void TenkeyOKLampOn ()
    {
        // When the field is set to なし, the lamp sprite is left unchanged.
        if ( テンキーにランプがあるか == IsTenkeyLamp.なし ) return;
        tenkeyOkLamp.spriteName = "tenkey_open_on";
    }
}
