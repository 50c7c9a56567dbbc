/*
 * Base class for a digit-wheel lock. A button sets BtnName, and the setter parses the index left
 * after removing ボタンの名前 and "Down" from the name, then steps that wheel's counter up or down with
 * wrap-around between 0 and カウント上限値. Start creates one counter per up button. DisplayChange,
 * AnswerChecker, the lamp methods and TenkeyInvail are virtual. AnswerChecker is empty here, so
 * the actual check, whether automatic after each step or through the OK button, comes from
 * subclasses. TenkeyInvail disables the buttons and lights the open lamp.
 */
using UnityEngine;
using System.Collections.Generic;


//|=========================================================================|
//|                    3桁のテンキーロックを作るスクリプト                   |
//|=========================================================================|

public class Tenkey : MonoBehaviour
{
	[SerializeField]
	protected AnswerCheckType 答え合わせのタイプ;
	[SerializeField]
	protected IsTenkeyLamp テンキーにランプがあるか;
	[SerializeField]
	protected SendResultType 結果の送信方式;
	[SerializeField]
	[Space(5)]
	protected EscapeGameData.IsPlaySound 正解の音を;
	[SerializeField]
	protected string 正解音名;
	[SerializeField]
	protected EscapeGameData.IsPlaySound 不正解の音を;
	[SerializeField]
	protected string 不正解音;
	[SerializeField]
	[Space(5)]
	protected string ボタンの名前;
    [SerializeField]
    protected int カウント上限値;
    [SerializeField]
	protected UI2DSprite okBtn;
    [SerializeField]
	protected List<TenkeyBtn> upCountBtn = new List<TenkeyBtn>();
	[SerializeField]
	protected List<TenkeyBtn> downCountBtn = new List<TenkeyBtn>();//あえて1つのUIにupDown両方をつけていない
    [SerializeField]
	protected UISprite tenkeyOkLamp;
	[SerializeField]
	protected UISprite tenkeyErrorLamp;
	[SerializeField]
	protected List<UISprite> tenkeyDisplay = new List<UISprite>();
	protected List<int> count = new List<int>();
    protected string btnName;
    public string BtnName
    {
        get { return btnName; }
        set
        {
            btnName = value;
            OperateTenkeyBtn();
        }
    }

	protected int touchedNo;
	protected int TouchedNo{
		get{
			return touchedNo;
		}
		set
		{
			touchedNo = value;
		}
	}

    protected enum AnswerCheckType
    {
        自動で答え合わせ, OKボタンを押して答え合わせ
    }

    protected enum IsTenkeyLamp
    {
        なし, ある
    }

	protected enum SendResultType{
		結果だけ送信する, タグ付きで送信する
	}

	#region UnityMethod
	protected virtual void Awake(){}

	protected virtual void Start()
    {
		// Counters exist only after this runs, so BtnName must not be set before Start.
		CounterInit();
    }
	#endregion UnityMethod

	void CounterInit(){
		for(int i = 0; i < upCountBtn.Count ; ++i)
		{
			count.Add(0);
		}
	}

	protected virtual void OperateTenkeyBtn()
    {
        // A name such as "Key2Down" with ボタンの名前 "Key" becomes "2Down" and then "2", so wheel 2 is
        // stepped down. Any other leftover text makes int.Parse throw.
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
        // With カウント上限値 9, the counter goes 8, 9, 0 when stepping up and 0, 9, 8 when stepping
        // down, so it stays within 0..カウント上限値.
        count[TouchedNo] = (count[TouchedNo] != カウント上限値) ? count[TouchedNo] + 1 : 0;
        DisplayChange();
    }

	protected virtual void DownCount()
    {
        count[TouchedNo] = (count[TouchedNo] > 0) ? count[TouchedNo] - 1 : カウント上限値;
        DisplayChange();
    }
	
	protected virtual void DisplayChange()
    {
        if (答え合わせのタイプ == AnswerCheckType.自動で答え合わせ)
        {
            AnswerChecker();
        }
    }
	
	public virtual void AnswerChecker(){}
	
	protected virtual void LightOnErrorLamp()
    {
        tenkeyErrorLamp.spriteName = "tenkey_error_on";
        Invoke("LightOffErrorLamp", 0.8f);
	}
	
	protected virtual void LightOffErrorLamp()
    {
        tenkeyErrorLamp.spriteName = "tenkey_error_off";
	}

	protected virtual void TenkeyInvail()
    {
        for (int i = 0; i < upCountBtn.Count; ++i)
		{
			if (!upCountBtn[i].IsNull())
            {
                upCountBtn[i].InVailCollider();
            }
			// downCountBtn may be shorter than upCountBtn, so its index is checked before use.
			if (i < downCountBtn.Count && !downCountBtn[i].IsNull())
            {
                downCountBtn[i].InVailCollider();
            }
		}

		if(答え合わせのタイプ == AnswerCheckType.OKボタンを押して答え合わせ){
			okBtn.InVailCollider();
		}

		if(テンキーにランプがあるか == IsTenkeyLamp.ある){
			tenkeyOkLamp.spriteName = "tenkey_open_on";
		}
	}
}
