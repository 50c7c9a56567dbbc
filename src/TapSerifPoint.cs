/*
 * Clicking a 3D object sends its full name to the dialogue setup while the switch is 有効. Other
 * scripts can flip the switch with SerifSwitchOn and SerifSwitchOff.
 */
using UnityEngine;

/// <summary>
/// 会話ポイント。
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class TapSerifPoint : MonoBehaviour 
{
	enum EnableSwitch
	{
		有効,
		無効
	}

	[SerializeField]
	EnableSwitch スイッチ;

	void OnMouseDown()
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
		// The name is sent only when the dialogue setup is not null; otherwise the click does
		// nothing.
		if(!Singleton<EscapeGameData.EscapeGame>.Instance.SerifSetting.IsNull())
		{
			Singleton<EscapeGameData.EscapeGame>.Instance.SerifSetting.CallTapPointSerif(_name);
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
