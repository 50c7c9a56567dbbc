/*
 * A keypad whose digits are text labels. Each pair of up/down buttons changes one counter. The
 * buttons set BtnName, which parses the slot index and direction, wraps the counter, then calls
 * DisplayChange and, in automatic mode, the virtual AnswerChecker. Subclasses supply the actual
 * answer logic, and they use TenkeyInvail and the error-lamp methods to lock the keys or flash
 * feedback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LabelTenkey : MonoBehaviour
{
    #region Inspector

    [SerializeField]
    protected AnswerCheckType 答え合わせのタイプ;

    [SerializeField]
    protected IsTenkeyLamp テンキーにランプがあるか;

    [SerializeField]
    protected SendResultType 結果の送信方式;

    [SerializeField]
    protected string 送信タグ;

    [Space(5)]
    [SerializeField]
    protected EscapeGameData.IsPlaySound 正解の音を;

    [SerializeField]
    protected string 正解音名;

    [SerializeField]
    protected EscapeGameData.IsPlaySound 不正解の音を;

    [SerializeField]
    protected string 不正解音名;

    [SerializeField]
    protected List<LabelTenkeyBtn> upCountBtn = new List<LabelTenkeyBtn>();

    [SerializeField]
    protected List<LabelTenkeyBtn> downCountBtn = new List<LabelTenkeyBtn>();

    [Space(5)]
    [SerializeField]
    protected string ボタンの名前;

    [SerializeField]
    protected List<UILabel> ラベル = new List<UILabel>();

    /// <summary>
    /// Inclusive maximum for every counter; counting wraps between 0 and this value.
    /// </summary>
    [SerializeField]
    protected int カウント上限値;

    [SerializeField]
    protected UI2DSprite okBtn;

    [SerializeField]
    protected UISprite tenkeyOkLamp;

    [SerializeField]
    protected UISprite tenkeyErrorLamp;

    protected enum SendResultType
    {
        結果だけ送信する,
        タグ付きで送信する,
    }

    protected enum IsTenkeyLamp
    {
        なし,
        ある,
    }

    protected enum AnswerCheckType
    {
        自動で答え合わせ,
        OKボタンを押して答え合わせ,
    }

    #endregion

    protected string btnName;
    protected int touchedNo;

    /// <summary>
    /// One entry per up button, filled with zeros in CounterInit. Its length is the number of
    /// slots.
    /// </summary>
    protected List<int> count = new List<int>(); 

    protected int TouchedNo
    {
        get
        {
            return touchedNo;
        }
        set
        {
			touchedNo = value;
		}
    }

    protected virtual void Start()
    {
        CounterInit();
    }

    protected virtual void CounterInit()
    {
        for (int i = 0; i < upCountBtn.Count; i++)
        {
            count.Add(0);
        }
    }

	public string BtnName
    {
        get
        {
			return btnName;
		}
		// Setting the name immediately triggers the press handling, so each assignment counts as
		// one button press.
		set
        {
			btnName = value;
            OperateTenkeyBtn();
        }
    }

    protected virtual void OperateTenkeyBtn()
    {
        // Removes the configured prefix and "Down" and parses what remains as the slot index. For
        // example, with prefix "Btn", "Btn2Down" gives slot 2 and "Btn2" also gives slot 2. Any
        // other leftover characters make int.Parse throw.
        TouchedNo = int.Parse(btnName.Replace(ボタンの名前, string.Empty).Replace("Down", string.Empty));
        if (btnName.Contains("Down"))
        {
            DownCount();
        }
        else
        {
            UpCount();
        }
    }

    protected virtual void UpCount()
    {
        // Wraps upward: with a limit of 9, a counter at 9 goes to 0, otherwise it adds 1.
        count[TouchedNo] = count[TouchedNo] != カウント上限値 ? count[TouchedNo] + 1 : 0;
        DisplayChange();
    }

    protected virtual void DownCount()
    {
        // Wraps downward: a counter at 0 goes to the limit, for example 9.
        count[TouchedNo] = count[TouchedNo] > 0 ? count[TouchedNo] - 1 : カウント上限値;
        DisplayChange();
    }

    protected virtual void DisplayChange()
    {
        if (答え合わせのタイプ == AnswerCheckType.自動で答え合わせ)
        {
            AnswerChecker();
        }
    }

    public virtual void AnswerChecker() { }

    /// <summary>
    /// Locks input by turning off the colliders on every non-null up and down button. It also turns
    /// off the OK button's collider, but only in OK-button mode. When a lamp exists, it switches
    /// the lamp to its open sprite.
    /// </summary>
    protected virtual void TenkeyInvail()
    {
        upCountBtn.ForEach(t =>
        {
            if (!t.IsNull())
            {
				t.ColliderOff();
			}
        });

        downCountBtn.ForEach(t =>
        {
            if (!t.IsNull())
            {
                t.ColliderOff();
            }
        });

        if (答え合わせのタイプ == AnswerCheckType.OKボタンを押して答え合わせ)
        {
            okBtn.ColliderOff();
        }

        if (テンキーにランプがあるか == IsTenkeyLamp.ある)
        {
            tenkeyOkLamp.spriteName = "tenkey_open_on";
        }
    }

    /// <summary>
    /// Shows the error sprite and switches it back off by name after 0.8 seconds.
    /// </summary>
    protected void LightOnErrorLamp()
    {
        tenkeyErrorLamp.spriteName = "tenkey_error_on";
        Invoke("LightOffErrorLamp", 0.8f);
    }

    protected void LightOffErrorLamp()
    {
        tenkeyErrorLamp.spriteName = "tenkey_error_off";
    }
}
