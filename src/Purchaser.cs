/*
 * The static Instance points at the last Purchaser to run Awake. Both requests go to BillingStore
 * with a callback, and only a success is passed on to EscapeGame; a failure is just logged.
 * s_Price copies BillingStore.Price once, when the class is first used.
 */
using UnityEngine;
using EscapeGameData;

/// <summary>
/// 課金（買い切り）の窓口。ストアに購入と復元を頼み、成功したら EscapeGame に知らせる。
/// </summary>
public class Purchaser : MonoBehaviour
{
    /// <summary>シーンにある窓口</summary>
    public static Purchaser Instance;

    /// <summary>ストアが返す表示用の価格</summary>
    public static string s_Price = BillingStore.Price;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>買い切りの商品を買う</summary>
    public void BuyNonConsumable()
    {
        BillingStore.Buy(success => OnResult(success, "購入"));
    }

    /// <summary>買った記録を戻す</summary>
    public void RestorePurchases()
    {
        BillingStore.Restore(success => OnResult(success, "復元"));
    }

    void OnResult(bool success, string what)
    {
        // what is the label 購入 or 復元, used only in the log text.
        if (!success)
        {
            Debug.Log(what + "に失敗しました。");
            return;
        }
        Debug.Log(what + "に成功しました。");
        Singleton<EscapeGame>.Instance.ReceiveChargingResult();
    }
}
