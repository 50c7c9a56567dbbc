/*
 * Swaps one named item for another through the item manager, closes every close-up view, opens the
 * close-up named for the new state, and then plays the configured sound if its switch is ON.
 */
using UnityEngine;
using EscapeGameData;
using System;

/// <summary>
/// 使用アイテム入替ポイント
/// アップ画面を開かずに入れ替える場合はOff・・省略する
/// アップ画面が表示される時に入れ替える場合はOn
/// </summary>
[RequireComponent(typeof(UnityEngine.BoxCollider2D))]
[RequireComponent(typeof(UIEventTrigger))]
public class ChangeItemStatePoint : MonoBehaviour
{
	[SerializeField]
	string 古いアイテムの名;

	[SerializeField]
	string 新しいアイテムの名;

	[SerializeField]
	String 新しいアップ画面の名;

	[SerializeField]
	IsPlaySound 入れ替える時音を;

	[SerializeField]
	string 音名;

	public void ChangeItemState()
	{
		Singleton<EscapeGame>.Instance.ItemManager.ChangeItemState(古いアイテムの名, 新しいアイテムの名);
		// All close-ups are hidden first, so only the new close-up is left open.
		Singleton<EscapeGame>.Instance.UpScreen.HideAllUpScreen();
		Singleton<EscapeGame>.Instance.UpScreen.ShowItemUpScreen(新しいアップ画面の名);

		if(入れ替える時音を == IsPlaySound.ON)
		{
			AudioController.Play(音名);
		}
	}
}
