/*
 * Lets the player set the st31_tooth item into a sprite: if UseItemCheck accepts it, the item view
 * is disabled, the sprite is shown with its collider off, and the current GameManager receives
 * isSetTooth.
 */
using EscapeGameData;
using UnityEngine;

public class Charge1UpKid2 : MonoBehaviour
{
    [SerializeField] UI2DSprite tooth;

    ItemManager itemManager;
    UpScreen upScreen;

    void Start()
    {
        itemManager = Singleton<EscapeGame>.Instance.ItemManager;
    }

    public void SetTooth()
    {
        if (!itemManager.UseItemCheck("st31_tooth")) return;

        itemManager.UseItemViewDisable("st31_tooth");

        // はめた歯を表示する
        tooth.White();

        // コライダーを切る
        tooth.ColliderOff();

        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("isSetTooth", true);
    }
}
