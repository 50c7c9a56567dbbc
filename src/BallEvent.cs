/*
 * Offers two actions: one enables the collider of this object's SpriteRenderer through ColliderOn,
 * and the other swaps the roof switch to its pressed sprite.
 */
using UnityEngine;
using EscapeGameData;

public class BallEvent : MonoBehaviour
{

    // switch画像
    [SerializeField]
    private SpriteRenderer roofSwitch;

    // Switchを押した時の画像
    [SerializeField]
    private Sprite pushBtnSprite;

    /// <summary>
    /// Colliderをオンにする
    /// </summary>
    public void BallColliderOn()
    {
        GetComponent<SpriteRenderer>().ColliderOn();
    }

    /// <summary>
    /// Switchの画像を変える
    /// </summary>
    public void ChangeRoofSwitch()
    {
        roofSwitch.sprite = pushBtnSprite;
    }

}
