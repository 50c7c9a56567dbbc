/*
 * Starting the bad ending stores its flag in PlayerPrefs and deletes the true-ending flag. It then
 * fades the sprite to transparent over 2.5 seconds, disables the sprite's collider, and logs a
 * clear-stage entry.
 */
using UnityEngine;
using System.Collections;
using ActTransmission;

public class BadEnd : MonoBehaviour {
	[SerializeField] 
	private UISprite fadeSprite;
	
	void Start(){
		PlayerPrefs.SetString("FromToBadEnd", "true");
		if(PlayerPrefs.HasKey("FromToTrueEnd"))
			PlayerPrefs.DeleteKey("FromToTrueEnd");

		if(!ActiveExtention.ActiveSelf(fadeSprite))
			ActiveExtention.SetActive(fadeSprite, true);
		IEnumerator iterator = MyEffect.AlphaFade<UISprite>(fadeSprite, 2.5f, 0f, ()=> {fadeSprite.InVailCollider();});
		StartCoroutine(iterator);

        PostData log = new PostData("clearstage", 21);
        StartCoroutine(DataTransmission.LogToServer(false, log));
	}
}
