/*
 * Reports AwakeShootingMode with true to the current game manager.
 */
using UnityEngine;
using EscapeGameData;

public class Charges21Watch : MonoBehaviour {

    public void AwakeShootMode() {
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("AwakeShootingMode", true);
    }


}
