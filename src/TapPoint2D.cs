/*
 * Forwards an NGUI press to the game manager's 2D touch handler, passing the transform of the
 * trigger whose event is firing.
 */
using UnityEngine;

/// <summary>
/// タップポイント。
/// タップが反応したら今タップしたやつをゲームマネージャーに送る。
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(UIEventTrigger))]
public class TapPoint2D : MonoBehaviour
{
	public void OnPressObject()
	{
		//今タップしたオブジェクトを取る
		Transform _transform = UIEventTrigger.current.transform;
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.TouchAction2D(_transform);
	}
}
