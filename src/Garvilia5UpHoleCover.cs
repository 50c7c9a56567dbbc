/*
 * Up-screen hole cover that exposes its cover sprite and, through SendAction, sends the
 * RemoveCover tag to whichever manager the singleton holds.
 */
using UnityEngine;

public class Garvilia5UpHoleCover : MonoBehaviour {

    [SerializeField]
    UI2DSprite cover;
    public UI2DSprite Cover { get { return cover; } }

    public void SendAction() {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.ReceiveEventResult( "RemoveCover", true );
    }
}
