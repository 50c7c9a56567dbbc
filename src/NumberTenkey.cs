/*
 * A digit keypad: each slot's sprite is a base name followed by its counter. A correct answer only
 * reports the result and locks the keys after 0.12 seconds, with no sound or lamp.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class NumberTenkey : Tenkey
{

    [SerializeField]
    private string 数字の基本画像名;

    [SerializeField]
    private List<int> answer = new List<int>();

    protected override void DisplayChange()
    {
        // Example: base "num_" with counter 5 shows "num_5".
        var spriteName = PublicMethod.StringBuild(数字の基本画像名, count[TouchedNo]);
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
            Invoke("TenkeyInvail", 0.12f);
        }
    }
}
