/*
 * Ten-key whose first key shows its value as label text and whose second key shows it as a sprite.
 * Displayed values are count + 1. On each check the result is sent to the current GameManager. A
 * match then disables the keys after 0.12 s, and a mismatch lights the error lamp if this ten-key
 * has one.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using EscapeGameData;

public class Charges12Tenkey : Tenkey
{
    [SerializeField]
    UILabel displayLabel;

    [SerializeField]
    List<int> 答え = new List<int>();

    protected override void DisplayChange()
    {
        // 表示の切り替え
        if (TouchedNo == 0) ChangeDisplayLabel();
        else if (TouchedNo == 1) ChangeDisplaySprite();

        base.DisplayChange();
    }

    void ChangeDisplayLabel()
    {
        // count is 0-based, so a count of 0 shows 1.
        int _number = count[TouchedNo] + 1;

        string _displayNumber = _number.ToString();

        displayLabel.text = _displayNumber;
    }

    void ChangeDisplaySprite()
    {
        string _no = "st42_tenkey_";

        int _number = count[TouchedNo] + 1;

        // The sprite name is built from the prefix and the 1-based value.
        string _hiddenLineImageName = PublicMethod.StringBuild(_no, _number);

        tenkeyDisplay[0].spriteName = _hiddenLineImageName;
    }

    public override void AnswerChecker()
    {

        // Element-by-element, in order; a different length counts as a mismatch.
        bool _result = 答え.SequenceEqual(count);

        // The stage manager hears the result before this ten-key reacts to it.
        Singleton<EscapeGame>.Instance.GameManager.GetAnswerWithTenkey(_result);

        if (_result) CaseMatch();
        else CaseUnMatch();
    }

    void CaseMatch()
    {
        // TenkeyInvail is called by name after 0.12 s, so renaming it breaks the match path.
        Invoke("TenkeyInvail", 0.12f);
    }

    void CaseUnMatch()
    {
        LightOnErrorLamp();
    }

    protected override void LightOnErrorLamp()
    {
        // Ten-keys set to have no lamp skip the base error lamp.
        if (テンキーにランプがあるか == IsTenkeyLamp.なし) return;

        base.LightOnErrorLamp();
    }
}
