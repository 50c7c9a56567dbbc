/*
 * Plays the "tenkey" sound and asks the linked Tenkey to check the entered answer.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(UIEventTrigger))]
public class TenkeyOkBtn : MonoBehaviour
{
    [SerializeField]
    Tenkey pearent;

    public void CallAnswerChecker()
    {
		AudioController.Play("tenkey");
		pearent.AnswerChecker();
    }
}
