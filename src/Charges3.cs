using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs a balloon-popping stage. With the needle item in use, each tapped balloon is recorded by
/// color and popped. After four taps, the sequence is compared with the serialized correct pattern.
/// A match disables the needle's item view and drops the key. A miss clears the record and lowers
/// fresh balloons after half a second. Tapping Door unlocks it when ItemManager.UseItemCheck
/// accepts ItemKey.
/// </summary>
public class Charges3 : GameManager
{
    [System.Serializable, System.Flags]
    public enum StageFlag
    {
        none = 0
    }

    public StageFlag flag;

    [SerializeField] Transform balloonParent;

    List<Charges3Balloon> balloon = new List<Charges3Balloon>();
    List<string> inputPattern = new List<string>();

    [SerializeField] List<string> 正解のパターン = new List<string>();
    [SerializeField] TweenPosition keyTween;

    SerifCharges3 SerifCharges3 { get; set; }

    protected override void Start()
    {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager = this;

        SerifCharges3 = GetComponent<SerifCharges3>();

        base.Start();
        GetReference();

        Invoke("ResetBalloon", 0.5f);
    }

    void GetReference()
    {
        // Collects the Charges3Balloon components under balloonParent that BreakBalloon and
        // ResetBalloon iterate over.
        balloon = balloonParent.GetAllChildren<Charges3Balloon>(true);
    }

    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name.Contains("balloon_"))
        {
            RecordPlayerAnswer(_hit);
        }
        else if (_hit.name == "Door")
        {
            DoorLockOff();
        }
    }

    void RecordPlayerAnswer(Transform _hit)
    {
        if (!ItemManager.UseItemCheck("st33_needle", false))
        {
            return;
        }

        // A hit named balloon_Red becomes Red. That text must equal a balloon's colorString and an
        // entry in 正解のパターン.
        string s = _hit.name.Replace("balloon_", string.Empty);

        inputPattern.Add(s);

        BreakBalloon(s);

        // Checked only at exactly four entries. SequenceEqual also needs equal length, so the
        // pattern must hold four items to ever match. A repeated color is recorded again.
        if (inputPattern.Count == 4)
        {
            AnswerCheck();
        }
    }

    void BreakBalloon(string _color)
    {
        balloon.ForEach(t =>
        {
            if (t.colorString == _color)
            {
                t.BreakBalloon();
            }
        });
    }

    void AnswerCheck()
    {
        bool seq = inputPattern.SequenceEqual(正解のパターン);
        if (seq)
        {
            CaseMath();
        }
        else
        {
            CaseUnMatch();
        }
    }

    void CaseMath()
    {
        ItemManager.UseItemViewDisable("st33_needle");
        FallKey();
    }

    void CaseUnMatch()
    {
        inputPattern.Clear();
        Invoke("ResetBalloon", 0.5f);
    }

    void ResetBalloon()
    {
        balloon.ForEach(t =>
        {
            t.Reset();
            t.DownPosition();
        });
    }

    void FallKey()
    {
        keyTween.SetActive(true);
        keyTween.PlayForward();
    }

    public void GetKeyRestrictionOff()
    {
        keyTween.GetComponent<ItemZoomPoint>().AllRestrictionOff();
    }

    public void DoorLockOff()
    {
        if (!ItemManager.UseItemCheck("ItemKey", false))
        {
            return;
        }
        door.RestrictionOff();
    }
}
