/*
 * Gates a bolt-turning step on the wrench item. Without the wrench, the stage manager gets a
 * "BoltSerif" event. With it, the wrench view is disabled, the first bolt sprite is hidden, the
 * second is shown, and a "SpinBolt" event is sent.
 */
using UnityEngine;
using System.Collections.Generic;
using EscapeGameData;

public class Caster : MonoBehaviour {

    ItemManager itemManager;
    [SerializeField]
    private List<UI2DSprite> bolt = new List<UI2DSprite>();//ボルト系のオブジェクト
    // Use this for initialization
    void Start() {
        itemManager = EscapeGame.Instance.ItemManager;
    }

    //検索した棒系のオブジェクトを制御
    public void SpinBolt() {
        if (!itemManager.UseItemCheck("m_st2_wrench", false)) {//渡すオブジェクトは持っているアイテム
            EscapeGame.Instance.GameManager.ReceiveEventResult("BoltSerif", true);
            return;
        }
        itemManager.UseItemViewDisable("m_st2_wrench");
        bolt[0].SetActive(false);
        bolt[1].Show();
        EscapeGame.Instance.GameManager.ReceiveEventResult("SpinBolt", true);
    }
}
