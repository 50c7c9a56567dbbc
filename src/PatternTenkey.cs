/*
 * A pattern-entry lock: buttons call ReceivePattern with their numbers, which are stored in order.
 * Each entry can be reported to GameManager as it arrives. The full sequence is checked
 * automatically once a set count is reached, but only in 自動まとめて mode. In the other modes
 * PatternOKBtn calls AnswerChenker. A match plays the success sound and disables the buttons. A
 * mismatch plays the failure sound, clears the input and flashes the error lamp, then resets the
 * button sprites 0.8 seconds later.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class PatternTenkey : MonoBehaviour
{
    [SerializeField]
    private AnswerType 答え合わせ方式;

    private enum AnswerType
    {
        自動まとめて,
        自動一つずつ,
        Okボタンで,
    }

    [SerializeField]
    private SendAnswerType 結果送信方式;

    private enum SendAnswerType
    {
        まとめて,
        一つずつ,
    }

    [SerializeField]
    protected SendResultType 結果送信する時タグを付けるか;

    protected enum SendResultType
    {
        結果だけ送信する,
        タグ付きで送信する,
    }

    [SerializeField]
    protected string 送信タグ;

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
    protected UISprite tenkeyOkLamp;

    [SerializeField]
    protected UISprite tenkeyErrorLamp;

    [SerializeField]
    private PatternOKBtn okBtn;

    [SerializeField]
    private List<UI2DSprite> btn = new List<UI2DSprite>(); 

    [SerializeField]
    private List<int> answer = new List<int>();

    private List<int> playerAnswer = new List<int>();

    protected int inputCount;

    [SerializeField]
    private int 答え合わせするカウント;

    public virtual void ReceivePattern(int _no)
    {
        // playerAnswer and inputCount grow together and are both cleared only after a mismatch.
        playerAnswer.Add(_no);
        inputCount++;

        if (結果送信方式 == SendAnswerType.一つずつ)
        {
			SendOneAnswer(_no);
		}

        // The check fires only when the count is exactly equal, so if it is passed without a
        // check, later entries never trigger one.
        if (答え合わせするカウント == inputCount && 答え合わせ方式 == AnswerType.自動まとめて)
        {
			AnswerChenker();
        }
    }

    public void AnswerChenker()
    {
        // Compares the whole entered sequence with answer; any length difference counts as a
        // mismatch.
        var result = answer.SequenceEqual(playerAnswer);

        if (result)
        {
			CaseMatch();
        }
        else
        {
			CaseUnMatch();
        }

        // The result is sent after the match or mismatch handling, so on a mismatch the input is
        // already cleared.
        SendAnswer(result);
    }

	private void CaseMatch()
	{
		if (正解の音を == EscapeGameData.IsPlaySound.鳴らす)
		{
			AudioController.Play(正解音名);
		}
		InvailBtn();
	}

	private void CaseUnMatch()
	{
		if (不正解の音を == EscapeGameData.IsPlaySound.鳴らす)
		{
			AudioController.Play(不正解音名);
        }
        ClearAnswer();
    }

	protected virtual void SendAnswer(bool _result)
    {
        if (結果送信する時タグを付けるか == SendResultType.結果だけ送信する)
        {
            Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetAnswerWithTenkey(_result);
        }
        else if (結果送信する時タグを付けるか == SendResultType.タグ付きで送信する)
        {
            Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetAnswerWithTenkey(送信タグ, _result);
        }
    }

    private void SendOneAnswer(int _no)
    {
        // Compares this entry with the expected value at the same position. Example: with answer
        // {3,1,4}, the third entry 4 is true, while a fourth entry goes past the end and is
        // reported as false.
        var sendIndex = inputCount - 1;
        var resulut = sendIndex < answer.Count && _no == answer[sendIndex];
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetOneAnswerResultForTenkey(resulut);
    }

    private void ClearAnswer()
	{
		// Called on every mismatch: the lamp sprite changes only if a lamp exists, but the
		// 0.8-second delayed reset is always scheduled.
		LightOnErrorLamp();

		playerAnswer.Clear();
		inputCount = 0;
	}

    protected virtual void InvailBtn()
    {
		btn.InVailBtnCollider();

        if (okBtn.NotNull())
        {
			okBtn.ColliderOff();
		}

        if (テンキーにランプがあるか == IsTenkeyLamp.ある)
        {
			tenkeyOkLamp.spriteName = "tenkey_open_on";
		}
	}

    private void LightOnErrorLamp()
    {
        if (テンキーにランプがあるか == IsTenkeyLamp.ある)
        {
			tenkeyErrorLamp.spriteName = "tenkey_error_on";
		}
		Invoke("LightOffErrorLamp", 0.8f);
	}

	private void LightOffErrorLamp()
	{
		if (テンキーにランプがあるか == IsTenkeyLamp.ある) tenkeyErrorLamp.spriteName = "tenkey_error_off";

		// Every button must carry a PushPatternBtn, because each one's sprite is reset after a
		// wrong sequence.
		btn.ForEach(t =>
		{
			t.GetComponent<PushPatternBtn>().ResetBtnSprite();
		});
	}
}
