/*
 * The OK button for a LabelTenkey: it plays an optional sound and then asks the parent to run its
 * answer check, whatever the automatic-check setting is.
 */
using UnityEngine;

[RequireComponent(typeof(UIEventTrigger))]
[RequireComponent(typeof(BoxCollider2D))]
public class LabelTenkeyOkBtn : MonoBehaviour
{
    [SerializeField]
    private LabelTenkey pearent;

    [Space(5)]
    [SerializeField]
    private EscapeGameData.IsPlaySound ボタンの音を;

    [SerializeField]
    private string 音名;

    public void CallAnswerChecker()
    {
        if(ボタンの音を == EscapeGameData.IsPlaySound.鳴らす)
        {
			AudioController.Play(音名);
		}

        pearent.AnswerChecker();
    }
}
