/*
 * Checks text typed into a UIInput against a list of accepted answers. Start finds the label among
 * the input's children. AnswerCheck reports the result to the game manager, then handles it. On a
 * match it lights the open lamp, plays the correct sound and switches off the input and OK button
 * colliders. On a miss it flashes the error lamp for 0.8 seconds and plays the wrong sound.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// テンキーでテキストを打つタイプのロック
/// ・答え合わせタイプ
/// ・ランプ有り無し
/// </summary>
public class TextTenkey : MonoBehaviour
{
    [SerializeField]
	AnswerCheckType 答え合わせのタイプ;
    [SerializeField]
	IsTenkeyLamp テンキーにランプがあるか;
	[SerializeField]
	[Space(5)]
	protected EscapeGameData.IsPlaySound 正解の音を;
	[SerializeField]
	protected string 正解音名;
	[SerializeField]
	protected EscapeGameData.IsPlaySound 不正解の音を;
	[SerializeField]
	protected string 不正解音名;
	[Space(5)]
	[SerializeField]
    UIInput 入力UI;
    UILabel ラベル;
    [SerializeField]
    UI2DSprite OKボタン;
    [SerializeField]
	UISprite 正解ランプ;
    [SerializeField]
	UISprite エラーランプ;
	[SerializeField]
    List<string> 答え = new List<string>();

    protected enum AnswerCheckType
    {
        自動で答え合わせ, OKボタンを押して答え合わせ
    }

    protected enum IsTenkeyLamp
    {
        なし, ある
    }
	
	#region unity method

	void Start()
    {
        ラベル = 入力UI.GetComponentInChildren<UILabel>();
	}

	#endregion unity method

	public void AnswerCheck()
    {
		string _inputFromTenkey = ラベル.text;
        // Matching is exact against any entry of 答え and uses the child label's text.
        bool _ansewerLock = 答え.Contains(_inputFromTenkey);
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetAnswerWithTenkey(_ansewerLock);
        
        if (_ansewerLock)
        {
            CaseMatchText();
        }
        else
        {
            CaseUnMatchText();
        }
    }

    void CaseMatchText()
    {
		if(テンキーにランプがあるか == IsTenkeyLamp.ある){
        	正解ランプ.spriteName = "tenkey_open_on";
		}

		PlayMatchSE();
        InputInvail();
    }

	void PlayMatchSE(){
		if(正解の音を == EscapeGameData.IsPlaySound.ある){
			AudioController.Play(正解音名);
		}
	}

	void CaseUnMatchText(){

		if(テンキーにランプがあるか == IsTenkeyLamp.ある){
			LightOnErrorLamp();
		}

		PlayUnMatchSE();
	}
	
	void PlayUnMatchSE(){
		if(不正解の音を == EscapeGameData.IsPlaySound.ある){
			AudioController.Play(不正解音名);
		}
	}

    void InputInvail()
    {
        入力UI.ColliderOff();
        OKボタン.ColliderOff();
    }
	
	protected void LightOnErrorLamp()
    {
        エラーランプ.spriteName = "tenkey_error_on";
        // Invoke finds LightOffErrorLamp by its name string, so renaming that method leaves the
        // error lamp lit.
        Invoke("LightOffErrorLamp", 0.8f);
    }

	protected void LightOffErrorLamp()
    {
        エラーランプ.spriteName = "tenkey_error_off";
    }
}
