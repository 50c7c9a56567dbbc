/*
 * A pattern-entry lock using tk2d and SpriteRenderer visuals. Entries are stored in order and can
 * be reported one at a time. The sequence is always checked once the set count is reached, and
 * 答え合わせ方式 is not read. A match disables the buttons and lights the open lamp. A mismatch clears
 * the input and, when a lamp exists, flashes the error lamp for 0.8 seconds. The result is sent to
 * GameManager after either outcome.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class PatternTenkey3D : MonoBehaviour
{
    [SerializeField]
    private AnswerType 答え合わせ方式;

    private enum AnswerType
    {
        まとめて,
        一つずつ,
    }

    [SerializeField]
    private SendAnswerType 結果送信方式;

    private enum SendAnswerType
    {
        まとめて,
        一つずつ,
    }

    [SerializeField]
    [Space(5)]
    protected EscapeGameData.IsPlaySound 正解の音を;

    [SerializeField]
    protected string 正解音名;

    [SerializeField]
    protected EscapeGameData.IsPlaySound 不正解の音を;

    [SerializeField]
    protected string 不正解音名;

    [SerializeField]
    [Space(5)]
    protected IsTenkeyLamp テンキーにランプがあるか;

    protected enum IsTenkeyLamp
    {
        なし,
        ある,
    }

    [SerializeField]
    protected tk2dSprite tenkeyOkLamp;

    [SerializeField]
    protected tk2dSprite tenkeyErrorLamp;

    [SerializeField]
    private List<SpriteRenderer> btn = new List<SpriteRenderer>();

    [SerializeField]
    private List<int> answer = new List<int>();

    private List<int> playerAnswer = new List<int>();

    protected int inputCount;

    [SerializeField]
    private int 答え合わせするカウント;

    public void ReceivePattern(int _no)
    {
        playerAnswer.Add(_no);
        inputCount++;

        if (結果送信方式 == SendAnswerType.一つずつ)
        {
			SendOneAnswer(_no);
		}

        // Only the exact count triggers a check; after a mismatch, inputCount restarts from 0.
        if (答え合わせするカウント == inputCount)
        {
			AnswerChenker();
        }
    }

    private void AnswerChenker()
    {
        // The whole sequence must equal answer in length and order.
        var result = answer.SequenceEqual(playerAnswer);

        if (result)
        {
			InvailBtn();
        }
        else
        {
			ClearAnswer();
        }

        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetAnswerWithTenkey(result);
	}

    private void SendOneAnswer(int _no)
    {
        // The expected value at the same position is read directly from answer, so each entry's
        // position must exist in answer.
        var sendIndex = inputCount - 1;
        var resulut = _no == answer[sendIndex];
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetOneAnswerResultForTenkey(resulut);
    }

    private void ClearAnswer()
    {
		if (テンキーにランプがあるか == IsTenkeyLamp.ある)
        {
			LightOnErrorLamp();
		}

		playerAnswer.Clear();
		inputCount = 0;
	}

    private void InvailBtn()
    {
		btn.InVailBtnCollider();

		if (テンキーにランプがあるか == IsTenkeyLamp.ある)
        {
			tenkeyOkLamp.SetSprite("tenkey_open_on");
        }
    }

	/// <summary>
	/// Only called when a lamp exists; after 0.8 seconds the sprite returns to its off state by
	/// name.
	/// </summary>
	private void LightOnErrorLamp()
	{
		tenkeyErrorLamp.SetSprite("tenkey_error_on");
		Invoke("LightOffErrorLamp", 0.8f);
	}

	private void LightOffErrorLamp()
	{
		tenkeyErrorLamp.SetSprite("tenkey_error_off");
	}
}
