/*
 * Runs a slider lock. Each SliderTenkeyBtn reports its index through TouchedNo, whose setter
 * advances that slider's level counter and moves the slider to the matching height in
 * positionLevel. Counters either bounce between 0 and レベル数 - 1, with reverseFlag holding each
 * slider's direction, or wrap back to 0. The counters are compared with answer element by element,
 * automatically after each move or when AnswerChecker is called. The result goes to the game
 * manager with this object's name, and a match plays a sound, lights the OK lamp and switches off
 * every slider's collider.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SliderTenkey : MonoBehaviour
{
	
	string thisName;
	[SerializeField]
	SlideType スライダーの動き;
	[SerializeField]
	AnswerCheckType 答え合わせのタイプ;
	[SerializeField]
	IsTenkeyLamp テンキーにランプがあるか;
	[SerializeField]
	UISprite tenkeyOKLamp;
	[SerializeField]
	UISprite tenkeyErrorLamp;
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
	List<SliderTenkeyBtn> slider = new List<SliderTenkeyBtn>();
	[SerializeField]
	List<float> positionLevel = new List<float>();
	[SerializeField]
	int レベル数;
	int touchedNo;
	public int TouchedNo 
	{ set { touchedNo = value;
			CounterSwitch();}
	
	}
	List<int> count = new List<int>();
	List<bool> reverseFlag = new List<bool>();
	[SerializeField]
	List<int> answer = new List<int>();
	
	enum SlideType
	{
		折り返し, サイクル
	}
	enum AnswerCheckType
	{
		自動で答え合わせ, OKボタンを押して答え合わせ
	}
	enum IsTenkeyLamp
	{
		なし, ある
	}
	
	void Awake()
	{
		Init();
	}
	
	/// <summary>
	/// Both lists are built from arrays sized to slider.Count, holding 0 and false. answer
	/// therefore needs one value per slider for SequenceEqual to succeed.
	/// </summary>
	void Init()
	{
		int[] _count = new int[slider.Count];
		bool[] _flag = new bool[slider.Count];
		thisName = gameObject.name;
		count.AddList(_count);
		reverseFlag.AddList(_flag);
	}
	
	void CounterSwitch()
	{
		if (スライダーの動き == SlideType.折り返し)
		{
			PingPongCounter();
		}
		else if (スライダーの動き == SlideType.サイクル)
		{
			CycleCounter();
		}
		MoveSlider();
	}
	
	void PingPongCounter()
	{
		if (reverseFlag[touchedNo])
		{
			PingPongCountDown();
		}
		else
		{
			PingPongCountUp();
		}
	}
	
	void PingPongCountUp()
	{
		count[touchedNo] += 1;
		// With レベル数 3, presses give 1, 2 (flip), 1, 0 (flip), 1. The counter stays within 0..2 and
		// always indexes positionLevel.
		if (count[touchedNo] == レベル数 - 1)
		{
			reverseFlag[touchedNo] = true;
		}
	}
	
	void PingPongCountDown()
	{
		count[touchedNo] -= 1;
		if (count[touchedNo] == 0)
		{
			reverseFlag[touchedNo] = false;
		}
	}
	
	void CycleCounter()
	{
		count[touchedNo] += 1;
		if (count[touchedNo] >= レベル数)
		{
			count[touchedNo] = 0;
		}
	}
	
	void MoveSlider()
	{
		var _pos = slider[touchedNo].transform.localPosition;
		var _yPos = positionLevel[count[touchedNo]];
		slider[touchedNo].transform.localPosition = new Vector3(_pos.x, _yPos, _pos.z);
		if (答え合わせのタイプ == AnswerCheckType.自動で答え合わせ)
		{
			AnswerChecker();
		}
	}
	
	public void AnswerChecker()
	{
		var _isMatchLock = count.SequenceEqual(answer);
		if (_isMatchLock)
		{
			CaseMatch();
		}
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetAnswerWithTenkey(thisName, _isMatchLock);
	}
	
	void CaseMatch()
	{
		MatchSE();
		TenkeyOkLampOn();
		SliderInvail();
	}

	void MatchSE(){
		if(正解の音を == EscapeGameData.IsPlaySound.ある){
			AudioController.Play(正解音名);
		}
	}
	
	void SliderInvail()
	{
		slider.ForEach(t => t.ColliderOff());
	}
	
	void TenkeyOkLampOn()
	{
		if (テンキーにランプがあるか == IsTenkeyLamp.ある)
		{
			tenkeyOKLamp.spriteName = "tenkey_open_on";
		}
	}
	
}
