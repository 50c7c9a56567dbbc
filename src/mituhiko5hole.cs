/*
 * Tells the current game manager that the hole cover was removed, then hides the cover sprite.
 */
using UnityEngine;
using EscapeGameData;

public class Mituhiko5Hole : MonoBehaviour {
    [SerializeField]
    UI2DSprite cover;

    public void RemoveCover() {
        SendInfo();
        cover.SetActive(false);
    }

    void SendInfo() {
        EscapeGame.Instance.GameManager.ReceiveEventResult("removeHoleCover", true);
    }

}
