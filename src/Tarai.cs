/*
 * Basin component on a UISprite. TraiAction combines the blue umbrella item with the basin, or,
 * when the umbrella check fails, flips the sprite between two images. A successful combination
 * uses the umbrella, changes item m_st1_tarai_1 into m_st1_tarai_3, and closes the other zoom
 * screens before showing that item's. It then reports a Combination event to the current
 * GameManager.
 */
using UnityEngine;
using EscapeGameData;

public class Tarai : MonoBehaviour
{

    UISprite tarai;

    bool spriteFlag;

    void Awake()
    {
        tarai = GetComponent<UISprite>();
    }

    public void TraiAction()
    {
        // 道具を火の中に投げ込む（ビーチパラソル＝a_st1_umbrella_blue_close）
        ItemManager itemManager = Singleton<EscapeGame>.Instance.ItemManager;

        if (itemManager.UseItemCheck("a_st1_umbrella_blue_close"))//傘があるか
        {
            // 合成を実行
            Combination();
        }
        // CaseNormal
        else
        {
            ChangeSprite();
        }
    }

    // tarai画像変更（do not touch ver.）
    void ChangeSprite()
    {
        // spriteFlag starts false, so the first tap shows m_st1_tarai_2 and the next goes back to
        // m_st1_tarai_1.
        if (spriteFlag)
        {
            tarai.spriteName = "m_st1_tarai_1";
            spriteFlag = false;
        }
        else
        {
            tarai.spriteName = "m_st1_tarai_2";
            spriteFlag = true;
        }
    }

    // 成功したら、傘消滅。
    void Combination()
    {
        ItemManager itemManager = Singleton<EscapeGame>.Instance.ItemManager;

        if (itemManager.UseItemCheck("a_st1_umbrella_blue_close") == false)
        {
            return;
        }

        itemManager.UseItemViewDisable("a_st1_umbrella_blue_close");
        itemManager.ChangeItemState("m_st1_tarai_1", "m_st1_tarai_3");

        Singleton<EscapeGame>.Instance.UpScreen.HideAllUpScreen();
        Singleton<EscapeGame>.Instance.UpScreen.ShowItemUpScreen("m_st1_tarai_3");
        // 結果内容送信メソッド
        SendCombination();
    }

    void SendCombination()
    {
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("Combination" , true);
    }
}
