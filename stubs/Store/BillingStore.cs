// Stand-in for the phone's billing store (the in-app purchase service Purchaser talks to).
// It answers UNPAID: a purchase or a restore fails. Only a test switches `paid` (by reflection).
using System;

public static class BillingStore
{
	// 支払い済みとして答えるか（テストだけが切り替える）
	private static bool paid = false;

	/// <summary>ストアが返す表示用の価格</summary>
	public static string Price
	{
		get { return "¥120"; }
	}

	/// <summary>買い切りの商品を買う。結果（成功したか）を onResult で返す</summary>
	public static void Buy(Action<bool> onResult)
	{
		onResult(paid);
	}

	/// <summary>買った記録を戻す。結果（戻せたか）を onResult で返す</summary>
	public static void Restore(Action<bool> onResult)
	{
		onResult(paid);
	}
}
