/*
 * Relays a press to its ClockTenkey: it optionally plays a sound, takes the number from the
 * pressed object's name, and passes that number to the parent's TouchedNo.
 */
using UnityEngine;

[RequireComponent ( typeof ( BoxCollider2D ) )]
[RequireComponent ( typeof ( UIEventTrigger ) )]
public class ClockTenkeyBtn : MonoBehaviour
{
    [SerializeField]
    ClockTenkey parent;

    [SerializeField]
    string   除去する文字列;

    [SerializeField]
    EscapeGameData.IsPlaySound ボタンを押した時の音を;
    [SerializeField]
    string   音名;

    public void SendBtnNo ()
    {
        PlaySE ();
        var _name = UIEventTrigger.current.name;

        // For example, the name "btn3" with "btn" removed gives 3; any remainder that is not an
        // integer makes int.Parse throw.
        var _no = int.Parse ( _name.Replace ( 除去する文字列 , string.Empty ) );

        parent.TouchedNo = _no;
    }

    private void PlaySE ()
    {
        if ( ボタンを押した時の音を == EscapeGameData.IsPlaySound.する )
        {
            AudioController.Play ( 音名 );
        }
    }
}
