/*
 * Two-dial ribbon puzzle. Each dial holds a 0–3 index in count, and index 0 is the volume dial and
 * index 1 the label dial. Every count-up wraps past 3 back to 0, updates the dial's look and
 * stores in isTrueState whether the counts equal answer. TurnOver swaps between the front and back
 * ribbon sprites.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using EscapeGameData;

public class Charges12Ribbon : MonoBehaviour
{
    [SerializeField]
    List<UI2DSprite> ribbons = new List<UI2DSprite>();
    bool isBack;

    [SerializeField]
    UI2DSprite valumeDial;
    List<int> count = new List<int>();

    [SerializeField]
    UILabel labelDial;
    /// <summary>
    /// Dial rotation for each volume index 0–3.
    /// </summary>
    float[] angle = { 0, -90, 140, 30 };
    /// <summary>
    /// Label text for each label-dial index 0–3.
    /// </summary>
    string[] voiceNo = { "10", "28", "59", "65" };
    /// <summary>
    /// Solved when the volume dial is at index 3 (angle 30) and the label dial at index 2 (text
    /// "59").
    /// </summary>
    List<int> answer = new List<int>() { 3, 2 };

    public bool isTrueState { get; set; }

    Quaternion DialAngle { get { return valumeDial.transform.localRotation; } set { valumeDial.transform.localRotation = value; } }

    void Awake()
    {
        // count needs two slots before any count-up indexes it; both start at zero.
        count.AddList(new int[2]);
    }

    /// <summary>
    /// ribbons[0] is shown on the front and ribbons[1] on the back; exactly one is active after
    /// each call.
    /// </summary>
    public void TurnOver()
    {
        if (isBack)
        {
            ribbons[0].SetActive(true);
            ribbons[1].SetActive(false);

            isBack = false;
        }
        else
        {
            ribbons[0].SetActive(false);
            ribbons[1].SetActive(true);

            isBack = true;
        }
    }

    public void CountUp()
    {
        int _no = 0;

        string _objectName = UIEventTrigger.current.name;

        // An unmatched name leaves _no at 0, so the volume count is advanced.
        switch (_objectName)
        {
            case "VolumeDaial":
                _no = 0;
                break;
            case "LabelDial":
                _no = 1;
                break;
        }

        // Unlike the two methods below, this changes no rotation or label; only the count and the
        // result are updated.
        count[_no]++;

        // Wraps to 0 after 3, so count stays a valid index into angle and voiceNo.
        if (count[_no] >= 4) count[_no] = 0;

        AnswerChecker();
    }

    public void ValumeDialCountUp()
    {
        string _objectName = UIEventTrigger.current.name;

        // Ignores events from any other trigger.
        if (_objectName != "VolumeDaial") { return; }

        // Example: from 0, taps give 1, 2, 3 (angles -90, 140, 30) and a fourth tap wraps to 0.
        count[0]++;

        if (count[0] >= 4) count[0] = 0;

        RotateDial();
        AnswerChecker();
    }

    public void voiceDialCountUp()
    {
        string _objectName = UIEventTrigger.current.name;

        if (_objectName != "LabelDial") { return; }

        count[1]++;

        if (count[1] >= 4) count[1] = 0;

        ChangeLabelText();
        AnswerChecker();
    }

    void RotateDial()
    {
        // Only the z angle is taken from the table.
        DialAngle = Quaternion.Euler(DialAngle.x, DialAngle.y, angle[count[0]]);
    }

    void ChangeLabelText()
    {
        labelDial.text = voiceNo[count[1]];
    }

    void AnswerChecker()
    {
        // Order matters: [3, 2] is solved, but [2, 3] is not.
        bool _result = count.SequenceEqual(answer);

        isTrueState = _result;
    }
}
