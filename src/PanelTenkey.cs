/*
 * A keypad whose slots show panel images. Each slot's counter indexes panelSprite, and that
 * sprite's name becomes the displayed sprite name. The answer is either one fixed list or any of
 * several named alternatives. The result is sent to GameManager, either alone or tagged with the
 * object's name. A match locks the keys after 0.12 seconds; a mismatch flashes the error lamp when
 * one exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PanelTenkey : Tenkey
{
    #region panelサンプル

    [SerializeField]
    private List<Sprite> panelSprite = new List<Sprite>();

    #endregion

    #region Inspector

    /// <summary>
    /// One alternative answer: a label shown in the inspector plus the counter values that count as
    /// correct.
    /// </summary>
    [System.Serializable]
    public class Answer
    {
        [SerializeField]
        private string answerName;

        [SerializeField]
        private List<int> numberAnswer = new List<int>();

        public List<int> NumberAnsewr
        {
            get
            {
				return numberAnswer;
			}
        }
    }

    protected enum AnswerType
    {
        once,
        manyAnswer,
    }

    [SerializeField]
    protected AnswerType answerType;
    [SerializeField]
    protected List<int> answer = new List<int>();

    [SerializeField]
    private List<Answer> multianswer = new List<Answer>();

    #endregion

    private string thisName;

    protected override void Awake()
    {
		// Caches the object's name for tagged result sending.
		thisName = name;
	}

    protected override void DisplayChange()
    {
        // Counters must stay below panelSprite.Count, because each one directly indexes the sprite
        // list.
        var spriteName = panelSprite[count[TouchedNo]].name;
        tenkeyDisplay[TouchedNo].spriteName = spriteName;
        base.DisplayChange();
    }

    public override void AnswerChecker()
    {
        var result = false;
        if (answerType == AnswerType.once)
        {
            result = answer.SequenceEqual(count);
        }

        else if (answerType == AnswerType.manyAnswer)
        {
            result = SomeAnswerChecker();
        }

        SendResultForManager(result);

        if (result)
        {
            Invoke("TenkeyInvail", 0.12f);
        }
		else if (!result && テンキーにランプがあるか == IsTenkeyLamp.ある)
        {
            LightOnErrorLamp(); 
		}
    }

    private void SendResultForManager(bool _result)
    {
		if(結果の送信方式 == SendResultType.結果だけ送信する)
        {
			Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetAnswerWithTenkey(_result);
		}
		else if(結果の送信方式 == SendResultType.タグ付きで送信する)
        {
			Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetAnswerWithTenkey(thisName, _result);
		}
    }

    /// <summary>
    /// True if the counters match at least one alternative exactly, in length and order. An empty
    /// multianswer list always gives false.
    /// </summary>
    protected bool SomeAnswerChecker()
    {

        var anserList = new List<bool>();
        for (int i = 0; i < multianswer.Count; i++)
        {
            var flag = count.SequenceEqual(multianswer[i].NumberAnsewr);

            anserList.Add(flag);
        }

        var result = anserList.Contains(true);
        return result;
    }
}
