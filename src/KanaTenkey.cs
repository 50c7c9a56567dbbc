/*
 * A keypad whose slots show kana images. Each slot's counter picks an entry from the kana list,
 * and that entry is appended to a shared base sprite name. The answer is checked in one of two
 * ways: the raw counters are compared with an integer list, or the sprite names shown, with the
 * base name removed, are compared with a string list. The result is sent to GameManager, and a
 * correct answer locks the keypad after 0.12 seconds.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class KanaTenkey : Tenkey
{
    [SerializeField]
    private AnswerType type;

    [SerializeField]
    [Space(5)]
    private string かなの基本画像名;

    [SerializeField]
    private List<string> kana = new List<string>();

    [Space(5)]
    [SerializeField]
    private List<int> answer = new List<int>();

    [Space(5)]
    [SerializeField]
    private List<string> answer_string = new List<string>();

    protected override void DisplayChange()
    {
        // Example: with base name "k_" and kana entry "a" at the slot's counter, the sprite
        // becomes "k_a".
        var targetKana = PublicMethod.StringBuild(かなの基本画像名, kana[count[TouchedNo]]);
        tenkeyDisplay[TouchedNo].spriteName = targetKana;
        base.DisplayChange();
    }

    public override void AnswerChecker()
    {
        var result = false;

        if (type == AnswerType.数値)
        {
            result = IntAnswerChecker();
        }

        else if (type == AnswerType.文字列)
        {
            result = StrigAnswerChecker();
        }

        if (!Singleton<GameManager>.Instance.IsNull())
        {
            Singleton<GameManager>.Instance.GetAnswerWithTenkey(result);
        }

        if (result)
        {
            Invoke("TenkeyInvail", 0.12f);
        }
    }

    private bool IntAnswerChecker()
    {
        // SequenceEqual needs the same length and order, so answer must have exactly one entry per
        // counter.
        var result = answer.SequenceEqual(count);
        return result;
    }

    /// <summary>
    /// Removes every occurrence of the base name from each displayed sprite name and compares the
    /// rest with answer_string at the same index. All slots must match, and a keypad with no
    /// displays counts as correct.
    /// </summary>
    private bool StrigAnswerChecker()
    {
        var anserList = new List<bool>();
        for (int i = 0; i < tenkeyDisplay.Count; i++)
        {
            var playerAnser = tenkeyDisplay[i].spriteName.Replace(かなの基本画像名, string.Empty);
            var flag = playerAnser == answer_string[i];
            anserList.Add(flag);
        }
		return !anserList.Contains(false);
    }

    private enum AnswerType
    {
        数値,
        文字列,
    }
}
