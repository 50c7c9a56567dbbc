/*
 * This is the 2D, NGUI-driven version of the item point, and a press arrives through the public
 * OnPressObject. It uses the same close-up and get restrictions, which other scripts can set. A
 * press checks the close-up restriction, stores the close-up name taken from the object name,
 * reports the tapped background to the item manager, and then either gives the item at once or
 * opens the close-up. Here the item-giving path is private, so only a press can reach it.
 * ColliderOn enables the BoxCollider2D directly, while ColliderOff goes through a Transform
 * extension.
 */
using UnityEngine;
using EscapeGameData;
using System;

/// <summary>
/// アイテムをZoomで見るポイント
/// </summary>
[RequireComponent(typeof(UnityEngine.BoxCollider2D))]
[RequireComponent(typeof(UIEventTrigger))]
public class ItemZoomPoint2D : MonoBehaviour 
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
	/// This is the condition for 特定条件下のみ; if no delegate is assigned, IsTrue returns false and
	/// presses are ignored.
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
	/// アイテム入手制限中？
	/// </summary>
	public bool IsGetRestriction
	{
		// Only 入手制限中 counts, because this enum has no condition-based get restriction.
		get{  return アイテムゲット制限 == ItemGetRestriction.入手制限中;}
	}

	public void OnPressObject()
	{
		//アップ制限が制限中だったら終了
		if(アップ制限 == UpRestriction.制限中)
		{
			return;
		}

		//アップ制限が特定条件下のみにもかかわらずTrueじゃなかったら終了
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
			// A press on BG_Key has already stored Key as UpObjectName; that name is used whenever
			// the close-up opens later in this press.
			Singleton<EscapeGame>.Instance.ItemManager.TapItemBgObject = transform.gameObject;
		}

		//タップしたら直接取得
		if(itemGetType == ItemGetType.タップしたら直接入手する)
		{
			// No second condition check runs on this path; the 特定条件下のみ check above is the only
			// one.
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

	/// <summary>
	/// This method is reached only from OnPressObject, so UpObjectName is always set before it is
	/// used.
	/// </summary>
	void CallItemGetFunction()
	{
		//アップ制限が解除かつ入手制限中なら
		bool result = アップ制限 == ItemZoomPoint2D.UpRestriction.制限解除 && アイテムゲット制限 == ItemGetRestriction.入手制限中;

		//アップ画面を表示する
		if(result)
		{
			// 制限解除 with 入手制限中 opens the close-up and then returns below. 制限中 never reaches this
			// method.
			Singleton<EscapeGame>.Instance.UpScreen.ShowItemUpScreen(UpObjectName);
		}

		//入手制限がONだったら、ここで関数を終了させる
		if(アイテムゲット制限 == ItemGetRestriction.入手制限中)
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
		// item is given.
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
		// Items given by number always pass ScreenUp.OFF.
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
			// Only アイテムGet時のみ制限 passes OFF for sprite items; every other setting passes On.
			Singleton<EscapeGame>.Instance.ItemManager.ItemGet(アイテム画像, ItemManager.ScreenUp.OFF);
		}
		else//それ以外だったら
		{
			Singleton<EscapeGame>.Instance.ItemManager.ItemGet(アイテム画像, ItemManager.ScreenUp.On);
		}
	}

	/// <summary>
	/// コールバックメソッドがNullじゃなかったらそのメソッド返り値を返す
	/// </summary>
	bool IsTrue()
	{
		if(isTrueDelegate == null)
		{
			return false;
		}

		return isTrueDelegate();
	}

	/// <summary>
	/// コライダーを有効化する
	/// </summary>
	public void ColliderOn()
	{
		// This uses the BoxCollider2D that RequireComponent guarantees is present.
		GetComponent<BoxCollider2D>().enabled = true;
	}

	/// <summary>
	/// コライダーを無効化する
	/// </summary>
	public void ColliderOff()
	{
		transform.ColliderOff();
	}
}
