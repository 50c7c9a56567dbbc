/*
 * Up-screen food box that hides its cover or food sprite and passes cover removal and eating to
 * the current GameManager as "RemoveCover" and "EatFood" with result true. The stage manager
 * decides what eating does; Genta1 answers by calling GentaSt1EatFood.
 */
using UnityEngine;
using EscapeGameData;

public class FoodBox : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite cover;
    [SerializeField]
    private UI2DSprite food;

    /// <summary>
    /// カバーを取る処理
    /// </summary>
    public void RemoveCover()
    {
        ActiveExtention.SetActive(cover, false);
    }

    /// <summary>
    /// ごはんを食べる処理（消すかはステージが決める）
    /// </summary>
    public void EatFood()
    {
        SendEatAction();
    }

    /// <summary>
    /// 元太が次のステージに行けないようにして退屈な時間をなくす用
    /// </summary>
    public void GentaSt1EatFood()
    {
        ActiveExtention.SetActive(food, false);
    }

    /// <summary>
    /// The tag strings sent here must match the ones the stage managers check in
    /// ReceiveEventResult.
    /// </summary>
    public void SendRemoveAction()
    {
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("RemoveCover", true);
    }

    public void SendEatAction()
    {
        Debug.Log("move check function at food box ！！！！！！！！！！！！！！！！！！！！！！！！！！！ ");
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("EatFood", true);
    }
}
