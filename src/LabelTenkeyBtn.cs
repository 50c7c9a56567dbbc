/*
 * A keypad button that plays its optional click sound, then passes the name of the triggering
 * UIEventTrigger's object to its LabelTenkey. The name is what encodes the slot and direction.
 */
using UnityEngine;

[RequireComponent(typeof(UIEventTrigger))]
[RequireComponent(typeof(BoxCollider2D))]
public class LabelTenkeyBtn : MonoBehaviour
{
    [SerializeField]
    private LabelTenkey pearent;

    [SerializeField]
    [Space(5)]
    private EscapeGameData.IsPlaySound ボタンの音を;

    [SerializeField]
    private string 音名;

    public void SendBtnName()
    {
        if(ボタンの音を == EscapeGameData.IsPlaySound.鳴らす)
        {
			AudioController.Play(音名);
		}

		string btnname = UIEventTrigger.current.name;
        pearent.BtnName = btnname;
    }
}
