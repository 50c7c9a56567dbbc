/*
 * Shows the second note sprite on demand; noteMemo needs at least two entries.
 */
using System.Collections.Generic;
using UnityEngine;
using EscapeGameData;

public class Charges14UpNote : MonoBehaviour {

	[SerializeField] private List<UI2DSprite> noteMemo = new List<UI2DSprite>();

	public void ShowMemo2(){
		noteMemo[1].Show();
	}
}
