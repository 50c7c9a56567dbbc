/*
 * Controls the light box close-up. A tap asks the game manager to place a memo when an item is
 * chosen and no single memo is showing; otherwise it toggles the light and reports the new state
 * as "LightSwitch". onLightMemo holds Memo1, Memo2 and Memo1_2 at indices 0, 1 and 2.
 */
using System.Collections.Generic;
using UnityEngine;
using EscapeGameData;

public class Charges14UpLight : MonoBehaviour {

	private ItemManager itemManager;


	[SerializeField] private UI2DSprite baseLight;
	[SerializeField] private Sprite lightSprite;
	private Sprite originLightSprite;
	[SerializeField] private UI2DSprite underMemo;
	[SerializeField] private List<GameObject> onLightMemo = new List<GameObject>();

	public UI2DSprite UnderMemo {
		get {
			return underMemo;
		}
	}

	public bool IsLightOn {
		get;
		private set;
	}

	/// <summary>
	/// Caches the starting sprite so LightOff can restore it.
	/// </summary>
	private void Awake(){
		originLightSprite = baseLight.sprite2D;
	}

	private void Start(){
		itemManager = Singleton<EscapeGameData.EscapeGame>.Instance.ItemManager;
	}

	public void ShowMemo1(){
		onLightMemo[0].SetActive(true);
	}

	public void ShowMemo2(){
		onLightMemo[1].SetActive(true);
	}

	public void ShowMemo1_2(){
		onLightMemo[2].SetActive(true);
	}

	public void HideMemo1(){
		onLightMemo[0].SetActive(false);
	}

	public void HideMemo2(){
		onLightMemo[1].SetActive(false);
	}

	public void HideMemo1_2(){
		onLightMemo[2].SetActive(false);
	}

	public void RemoveMemo(){
		onLightMemo.ForEach(t=>t.SetActive(false));
	}
		
	private void LightOn(){
		baseLight.sprite2D = lightSprite;
		IsLightOn = true;
	}

	private void LightOff(){
		baseLight.sprite2D = originLightSprite;
		IsLightOn = false;
	}

	/// <summary>
	/// The report is sent after the toggle, so it carries the new state.
	/// </summary>
	private void LightSwitch(){
		if (IsLightOn) {
			LightOff();
		} else {
			LightOn ();
		}
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.ReceiveEventResult("LightSwitch",IsLightOn );
	}

	/// <summary>
	/// A tap while a single memo is showing toggles the light, even with an item chosen.
	/// </summary>
	public void TapLightAction(){
		bool _isDisplay = onLightMemo[0].activeSelf || onLightMemo[1].activeSelf;
		if (itemManager.IsChooseAnyItemBox() && !_isDisplay) {
			SendActionforGameManager();
		} else {
			LightSwitch();
		}
	}

	private void SendActionforGameManager(){
		Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.ReceiveEventResult("tapLight",true);
	}
}
