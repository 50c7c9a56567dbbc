/*
 * Compares a player's answer with an expected answer element by element.
 */
using UnityEngine;
using System.Linq;
using System;


public class EscapeGameMethod : Singleton<EscapeGameMethod>
{
    /// <summary>
    /// This field is static, so every instance shares the value exposed by the answer property.
    /// </summary>
    private static object[] _answer;

    void Awake()
    {

    }

    public object[] answer
    {
        get { return _answer; }
        set { _answer = value; }
    }

    public static bool AnswerChecker(object[] answer, params object[] playerAnswer)
    {
        // SequenceEqual needs equal length, the same order and Equals on each element, so {1, "a"}
        // matches (1, "a") but not ("a", 1); a null answer makes it throw.
        if (playerAnswer.SequenceEqual(answer))
        {
            return true;
        }
        return false;
    }

}
