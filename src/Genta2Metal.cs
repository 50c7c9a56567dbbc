/*
 * Sends the "金具入手" event with result true to the current GameManager, where Genta2 sets
 * isGetMetal.
 */
using UnityEngine;
using EscapeGameData;

public class Genta2Metal : MonoBehaviour
{
    public void SendGetMetalAction()
    {
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("金具入手", true);
    }
}
