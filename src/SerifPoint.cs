/*
 * Clicking starts the dialogue named after this object once its Serif_ prefix is removed, so
 * Serif_Door gives Door.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class SerifPoint : MonoBehaviour 
{
	void OnMouseDown()
	{
		string serifName = transform.name.Replace("Serif_", string.Empty);
		Singleton<EscapeGameData.EscapeGame>.Instance.SerifSetting.RoomPointSerif(serifName);
	}
}
