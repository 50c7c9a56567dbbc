/*
 * A keypad that shows numbered mark images. The base sprite name plus the slot's counter gives
 * each slot's sprite. The counters are compared with a fixed answer, and the result goes to
 * GameManager. A match plays "clear", locks the keys and lights the OK lamp. A mismatch plays
 * "fail" and flashes the error lamp for 0.8 seconds.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class MarkTenkey : Tenkey
{
    [SerializeField]
    private string 画像の基本画像名;

    [SerializeField]
    private List<int> answer = new List<int>();

    protected override void DisplayChange()
    {
        // Example: base name "mark_" with a counter of 3 gives "mark_3".
        var spriteName = PublicMethod.StringBuild(画像の基本画像名, count[TouchedNo]);
        tenkeyDisplay[TouchedNo].spriteName = spriteName;
        base.DisplayChange();
    }

    public override void AnswerChecker()
    {
        var result = answer.SequenceEqual(count);
        if (!Singleton<GameManager>.Instance.IsNull())
        {
            Singleton<GameManager>.Instance.GetAnswerWithTenkey(result);
        }

        if (result)
        {
            CallMatchFunctions();
        }
        else
        {
            CaseUnMatchTenkey();
        }
    }

    private void CallMatchFunctions()
    {
        if(正解の音を == EscapeGameData.IsPlaySound.鳴らす)
        {
			// Plays the clip named "clear"; the configured 正解音名 is not used here.
			AudioController.Play("clear");
		}

		Invoke("TenkeyInvail", 0.12f);

        if(テンキーにランプがあるか == IsTenkeyLamp.ある)
        {
			tenkeyOkLamp.spriteName = "tenkey_open_on";
        }
    }

    /// <summary>
    /// The error flash only happens when the keypad is set as having a lamp.
    /// </summary>
    private void CaseUnMatchTenkey()
    {
        if(不正解の音を == EscapeGameData.IsPlaySound.鳴らす)
        {
			AudioController.Play("fail");
		}

        if(テンキーにランプがあるか == IsTenkeyLamp.ある)
        {
			LightOnErrorLamp();
		}
    }

    protected override void LightOnErrorLamp()
    {
		tenkeyErrorLamp.spriteName = "tenkey_error_on";
		Invoke("LightOffErrorLamp", 0.8f);
	}

	protected override void LightOffErrorLamp()
	{
		tenkeyErrorLamp.spriteName = "tenkey_error_off";
	}
}
