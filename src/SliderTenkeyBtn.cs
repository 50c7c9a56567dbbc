/*
 * Forwards a knob touch to its SliderTenkey. After an optional sound, it strips 除去したい文字列 from the
 * name of the object that UIEventTrigger.current reports and assigns the parsed number to
 * parent.TouchedNo, which moves that slider.
 */
using UnityEngine;

[RequireComponent(typeof(UIEventTrigger))]
[RequireComponent(typeof(BoxCollider2D))]
public class SliderTenkeyBtn : MonoBehaviour
{
	[SerializeField]
	SliderTenkey parent;
	[SerializeField]
	string 除去したい文字列;
	[SerializeField]
	[Space(5)]
	EscapeGameData.IsPlaySound つまみに触れた時に音を;
	[SerializeField]
	string 音名;
	
	public void SendBtnNo()
	{
		PlaySE();

		string _btnName = UIEventTrigger.current.name.Replace(除去したい文字列, string.Empty);
		int _no = int.Parse(_btnName);
		parent.TouchedNo = _no;
	}

	void PlaySE(){
		if(つまみに触れた時に音を == EscapeGameData.IsPlaySound.ある){
			AudioController.Play(音名);
		}
	}
}
