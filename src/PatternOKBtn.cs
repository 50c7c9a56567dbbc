/*
 * The OK button for a PatternTenkey: it plays the fixed "tenkey" clip and asks the parent to check
 * the input so far.
 */
using UnityEngine;

[RequireComponent(typeof(UIEventTrigger))]
[RequireComponent(typeof(BoxCollider2D))]
public class PatternOKBtn : MonoBehaviour
{
	[SerializeField]
	private PatternTenkey parent;

	public void SendAnswerCheckSignal()
    {
        AudioController.Play("tenkey");
        parent.AnswerChenker();
    }
}
