/*
 * A lights-out cell button: it plays an optional sound, removes a configured substring from the
 * triggering object's name, and passes the parsed number to LightsOut as the pressed cell.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(UIEventTrigger))]
public class LightsOutBtn : MonoBehaviour
{
    [SerializeField]
    private LightsOut parent;

    [SerializeField]
    private string 除去する文字列;

    [SerializeField]
    private EscapeGameData.IsPlaySound ボタンを押した時の音を;

    [SerializeField]
    private string 音名;

    public void SendBtnNo()
    {
        PlaySE();
        var btnName = UIEventTrigger.current.name;
        // Example: with "Cell" removed, an object named "Cell7" becomes cell 7. Any other
        // characters left over make int.Parse throw.
        int no = int.Parse(btnName.Replace(除去する文字列, string.Empty));
        parent.TouchedNo = no;
    }

    private void PlaySE()
    {
        if(ボタンを押した時の音を == EscapeGameData.IsPlaySound.鳴らす)
        {
			AudioController.Play(音名);
		}
    }
}
