/*
 * Handles clicks on a 3D scenery object that can give an item. Two restriction fields decide
 * whether a click does nothing, opens a close-up or gives the item, and other scripts can change
 * them through the public switch methods. OnMouseUp checks the close-up restriction, takes the
 * close-up name from the object name, reports the tapped background to the item manager, and then
 * either gives the item at once or opens the close-up. CallItemGetFunction is public. It plays the
 * sound and gives the item by number or by sprite, unless getting is restricted.
 */
using UnityEngine;
using EscapeGameData;

/// <summary>
/// アイテムをZoomで見るポイント
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class ItemZoomPoint : MonoBehaviour 
{
	/// <summary>
	/// アップ制限
	/// </summary>
	enum UpRestriction
	{
		制限解除,
		制限中,
		特定条件下のみ,
		アイテムGet時のみ制限,
	}

	/// <summary>
	/// アイテムゲット制限
	/// </summary>
	enum ItemGetRestriction
	{
		入手制限解除,
		入手制限中,
		特定条件下のみ,
	}

	/// <summary>
	/// アイテム入手経路
	/// </summary>
	enum ItemGetMode
	{
		数字,
		画像,
	}

	/// <summary>
	/// This is the condition for the 特定条件下のみ setting; if no delegate is assigned, IsTrue treats the
	/// condition as false.
	/// </summary>
	public delegate bool IsTrueDelegate();
	public IsTrueDelegate isTrueDelegate;

	#region SerializeField
	[Space(3)]
	[SerializeField]
	UpRestriction アップ制限;

	[Space(3)]
	[SerializeField]
	ItemGetRestriction アイテムゲット制限;

	[Space(5)]
	[SerializeField]
	ItemGetMode 入手経路;

	[SerializeField]
	ItemGetType itemGetType;

	/// <summary>
	/// アイテム番号
	/// </summary>
	[SerializeField]
	int アイテム番号;

	/// <summary>
	/// 取得アイテム画像
	/// </summary>
	[SerializeField]
	Sprite アイテム画像;

	[Space(5)]
	[SerializeField]
	IsPlaySound 入手した時音を;

	/// <summary>
	/// 入手した時、鳴らす音の名前
	/// </summary>
	[SerializeField]
	string 音名;
	#endregion

	/// <summary>
	/// アップ画面のオブジェクト
	/// </summary>
	string UpObjectName{ get; set; }

	/// <summary>
	/// アップ制限中？
	/// ※アップ制限が制限中の場合はtrue
	/// </summary>
	public bool IsUpRestriction
	{
		// This is true only for 制限中; 特定条件下のみ and アイテムGet時のみ制限 both read as false here.
		get{ return アップ制限 == UpRestriction.制限中; }
	}

	/// <summary>
	/// アイテム入手制限中？
	/// </summary>
	public bool IsItemGetREstriction
	{
		// Only 入手制限中 counts, so the 特定条件下のみ value reads as not restricted here.
		get{ return アイテムゲット制限 == ItemGetRestriction.入手制限中; }
	}

	void OnMouseUp()
	{
		//アップ制限が「制限中」だったら何もしない
		if(アップ制限 == UpRestriction.制限中)
		{
			return;
		}

		//アップ制限が特定条件下のみにもかかわらずTrueではなかったら何もしない
		if(アップ制限 == UpRestriction.特定条件下のみ)
		{
			if(!IsTrue())
			{
				return;
			}
		}

		//アップ画面のオブジェクトを探し出す
		UpObjectName = transform.name.Replace("BG_", string.Empty);

		//ゲームマネージャーが存在していたら、いま押されたアイテム背景オブジェクトを送る
		if(!Singleton<EscapeGame>.Instance.IsNull())
		{
			// UpObjectName was set just above by removing the BG_ prefix (BG_Vase becomes Vase).
			// It keeps that value, so later calls to CallItemGetFunction use the name from the
			// last accepted click.
			Singleton<EscapeGame>.Instance.ItemManager.TapItemBgObject = transform.gameObject;
		}

		//タップしたら直接入手する状態だったら
		if(itemGetType == ItemGetType.タップしたら直接入手する)
		{
			//アイテム取得関数を呼び出す
			CallItemGetFunction();
		}
		else if(itemGetType == ItemGetType.アップ画面を挟む)
		{
			//アップ画面を表示する
			Singleton<EscapeGame>.Instance.UpScreen.ShowItemUpScreen(UpObjectName);
		}
	}

	//--------------- 外部操作関数 ----------------

	/// <summary>
	/// アップ制限をONにする
	/// </summary>
	public void UpRestrictionOn()
	{
		アップ制限 = UpRestriction.制限中;
	}

	/// <summary>
	/// アップ制限をOFFにする
	/// </summary>
	public void UpRestrictionOff()
	{
		アップ制限 = UpRestriction.制限解除;
	}

	/// <summary>
	/// アイテム入手制限をONにする
	/// </summary>
	public void ItemGetRestrictionOn()
	{
		アイテムゲット制限 = ItemGetRestriction.入手制限中;
	}

	/// <summary>
	/// アイテム入手制限をOFFにする
	/// </summary>
	public void ItemGetRestrictionOff()
	{
		アイテムゲット制限 = ItemGetRestriction.入手制限解除;
	}

	/// <summary>
	/// すべてのアップ・入手制限を解除する
	/// </summary>
	public void AllRestrictionOff()
	{
		UpRestrictionOff();
		ItemGetRestrictionOff();
	}

	//コールバックメソッドがNullじゃなかったらそのメソッド返り値を返す
	bool IsTrue()
	{
		if(isTrueDelegate == null)
		{
			return false;
		}

		return isTrueDelegate();
	}

	/// <summary>
	/// ゲット画面呼び出し関数
	/// </summary>
	public void CallItemGetFunction()
	{
		//アップ制限が特定条件下のみ && Trueじゃなかったら
		if(アップ制限 == UpRestriction.特定条件下のみ && !IsTrue())
		{
			// The condition is checked again here because this public method can be reached
			// without going through OnMouseUp.
			return;
		}

		//アップ制限が解除かつ入手制限中なら
		bool result = アップ制限 == UpRestriction.制限解除 && アイテムゲット制限 == ItemGetRestriction.入手制限中;

		//アップ画面を表示する
		if(result)
		{
			// For example, 制限解除 with 入手制限中 opens the close-up, and the next check then returns
			// without giving the item. 制限中 with 入手制限中 neither shows nothing nor gives anything.
			Singleton<EscapeGame>.Instance.UpScreen.ShowItemUpScreen(UpObjectName);
		}

		//入手制限がON、または特定条件下のみでTrueじゃなかったら、ここで関数を終了させる
		if(アイテムゲット制限 == ItemGetRestriction.入手制限中 || (アイテムゲット制限 == ItemGetRestriction.特定条件下のみ && !IsTrue()))
		{
			return;
		}

		//SEを再生する
		PlayItemGetSE();

		//アイテムを入手する段階に移行
		ItemGetFaze();
	}

	/// <summary>
	/// 入手した時のSEを再生する（設定によってOff/Onが決まる）
	/// </summary>
	void PlayItemGetSE()
	{
		// The sound plays only when its switch is ON and a name is set, and it plays before the
		// item is handed over.
		if(入手した時音を == IsPlaySound.ON && 音名 != string.Empty)
		{
			AudioController.Play(音名);
		}
	}

	/// <summary>
	/// アイテムゲット段階
	/// </summary>
	void ItemGetFaze()
	{
		// Any other ItemGetMode value gives nothing.
		if(入手経路 == ItemGetMode.数字)
		{
			SendItemNumber();
		}
		else if(入手経路 == ItemGetMode.画像)
		{
			SendSprite();
		}
	}

	/// <summary>
	/// アイテム番号を送る
	/// </summary>
	void SendItemNumber()
	{
		// Items given by number always use ScreenUp.OFF, whatever the close-up restriction is.
		Singleton<EscapeGame>.Instance.ItemManager.ItemGet(アイテム番号, ItemManager.ScreenUp.OFF);
	}

	/// <summary>
	/// アイテム画像を送る
	/// </summary>
	void SendSprite()
	{
		//アイテムゲット時にアップ制限がかかる設定だったら
		if(アップ制限 == UpRestriction.アイテムGet時のみ制限)
		{
			// Only アイテムGet時のみ制限 passes ScreenUp.OFF for sprite items; every other setting passes
			// On.
			Singleton<EscapeGame>.Instance.ItemManager.ItemGet(アイテム画像, ItemManager.ScreenUp.OFF);
		}
		else//それ以外だったら
		{
			Singleton<EscapeGame>.Instance.ItemManager.ItemGet(アイテム画像, ItemManager.ScreenUp.On);
		}
	}
}
