/*
 * A chess-themed panel keypad: each press shows one chess-piece sprite per slot, picked from a
 * fixed name list by that slot's counter. Unlike PanelTenkey, it does not call the base
 * DisplayChange. Instead it runs its own answer check when automatic checking is set. On a match
 * it plays the success sound, fades in its own OK lamp tween and locks the keypad.
 */
using UnityEngine;
using System.Linq;

public class ChessTenkey : PanelTenkey
{
	[SerializeField]
	private TweenAlpha tenkeyOkLamp_chess;

    string[] spriteNameList = new string[]{
        "m_st6_btn_bone_b",
        "m_st6_btn_bone_w",
        "m_st6_btn_king_b",
        "m_st6_btn_king_w",
        "m_st6_btn_knight_b",
        "m_st6_btn_queen_b",
        "m_st6_btn_queen_w",
        "m_st6_btn_rook_b",
        "m_st6_btn_rook_w",
    };

	protected override void DisplayChange()
    {
		// The slot's counter is used directly as an index into spriteNameList, so the counter's
		// range must stay within the list's nine entries.
		string spriteName = spriteNameList[count[TouchedNo]];
		tenkeyDisplay[TouchedNo].spriteName = spriteName;
		if (答え合わせのタイプ == AnswerCheckType.自動で答え合わせ) AnswerChecker();
	}

	/// <summary>
	/// Checks against one fixed answer or against any of the alternatives in PanelTenkey, depending
	/// on answerType. On failure it only reports the result and never lights an error lamp.
	/// </summary>
	public override void AnswerChecker()
    {
		bool result = false;
		if(answerType == AnswerType.once)
        {
			result = answer.SequenceEqual(count);
		}
        else if(answerType == AnswerType.manyAnswer)
        {
			result = SomeAnswerChecker();
		}
        if (!Singleton<GameManager>.Instance.IsNull())
        {
            Singleton<GameManager>.Instance.GetAnswerWithTenkey(result);
        }
        if (result)
        {
			PlaySE();
			FadeInOkLamp();
			// TenkeyInvail runs by name 0.12 seconds later, so the success sound and lamp start
			// before the keys are locked.
			Invoke("TenkeyInvail", 0.12f);
        }
	}

	private void FadeInOkLamp()
	{
		tenkeyOkLamp_chess.PlayForward();
	}

	private void PlaySE()
    {
		if(正解の音を == EscapeGameData.IsPlaySound.鳴らす)
        {
			AudioController.Play(正解音名);
		}
	}
}
