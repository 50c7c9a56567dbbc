/*
 * Lets the player set the st31_tooth item into a sprite: if ItemManager's UseItemCheck accepts the
 * item, its item view is disabled, the tooth sprite is shown with its collider off, and the
 * current GameManager receives the isSetTooth event.
 */
using EscapeGameData;
using UnityEngine;

public class Charge1UpKid1 : MonoBehaviour
{
    /// <summary>
    /// Read-only access to the same sprite that SetTooth reveals.
    /// </summary>
    public UI2DSprite MiniTooth { get { return setTooth; } }

    [SerializeField] UI2DSprite setTooth;

    ItemManager itemManager;

    void Start()
    {
        itemManager = Singleton<EscapeGame>.Instance.ItemManager;
    }

    public void SetTooth()
    {
        if (!itemManager.UseItemCheck("st31_tooth")) return;

        itemManager.UseItemViewDisable("st31_tooth");

        // はめた歯を表示する
        setTooth.White();

        // コライダーを切る
        setTooth.ColliderOff();

        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("isSetTooth", true);
    }
}
