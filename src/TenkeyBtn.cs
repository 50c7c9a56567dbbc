/*
 * Plays its sound only when enabled and 音名 is not empty. It then passes the name of the object
 * UIEventTrigger.current reports to the Tenkey's BtnName, which steps the matching counter.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(UIEventTrigger))]
public class TenkeyBtn : MonoBehaviour
{
	[SerializeField]
	Tenkey pearent;
	[SerializeField]
	[Space(5)]
	EscapeGameData.IsPlaySound ボタンの音を;
	[SerializeField]
	string 音名;

	public void SendBtnName()
	{
		if(ボタンの音を == EscapeGameData.IsPlaySound.ある && 音名 != string.Empty){
			
			AudioController.Play(音名);
		}

		string _name = UIEventTrigger.current.name;
		pearent.BtnName = _name;
	}
}
