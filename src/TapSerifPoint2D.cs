/*
 * This is the NGUI dialogue point. SendAction sends the object's full name to the dialogue setup
 * while the switch is 有効. Start caches the item manager for CaseByItemBoxState, which turns the
 * switch off while any item box is selected and back on otherwise.
 */
using UnityEngine;

/// <summary>
/// 会話ポイント
/// </summary>
[RequireComponent(typeof(UIEventTrigger))]
[RequireComponent(typeof(BoxCollider2D))]
public class TapSerifPoint2D : MonoBehaviour 
{
	ItemManager itemManager;

	enum EnableSwitch
	{
		有効,
		無効
	}

	[SerializeField]
	EnableSwitch スイッチ;

	void Start()
	{
		// The manager is cached once here, so CaseByItemBoxState depends on Start having run.
		itemManager = Singleton<EscapeGameData.EscapeGame>.Instance.ItemManager;
	}

	public void SendAction()
	{
		if(スイッチ == EnableSwitch.無効)
		{
			return;
		}

		//どういうオブジェクトだったかを判定するため、名前を含めて送る
		string ObjectName = transform.name;
		SendObjectNameToGameManager(ObjectName);
	}

	/// <summary>
	/// オブジェクトの名前をゲームマネージャーに送る
	/// </summary>
	/// <param name="_name">オブジェクトの名前</param>
	void SendObjectNameToGameManager(string _name)
	{
		if(!Singleton<EscapeGameData.EscapeGame>.Instance.SerifSetting.IsNull())
		{
			Singleton<EscapeGameData.EscapeGame>.Instance.SerifSetting.CallTapPointSerif(_name);
		}
	}

	void CaseByItemBoxState()
	{
		// A selected item box turns the switch off, so the next SendAction returns early; with no
		// selection, the switch is turned back on.
		bool result = itemManager.IsChooseAnyItemBox();

		//アイテムボックス選択中だったら無効にする
		if(result) 
		{
			SerifSwitchOff();
		}
		else//アイテムボックス選択中以外だったら
		{
			SerifSwitchOn();
		}
	}

	public void SerifSwitchOn()
	{
		スイッチ = EnableSwitch.有効;
	}

	public void SerifSwitchOff()
	{
		スイッチ = EnableSwitch.無効;
	}
}
