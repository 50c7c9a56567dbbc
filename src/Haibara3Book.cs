/*
 * Handles taps on the stage 3 book. If the purple tube passes the item check, AddWater consumes
 * it, reverses the second symbol tween, plays all symbol tweens 1.2 seconds later and reports
 * "UseLiquid". Otherwise it reports "TapBook", which makes the stage manager say the book line.
 */
using UnityEngine;
using System.Collections.Generic;
using EscapeGameData;



public class Haibara3Book : MonoBehaviour
{
	ItemManager itemManager;
	List<TweenAlpha> symbols = new List<TweenAlpha>(); //内容

    void Start()
    {
		itemManager = EscapeGame.Instance.ItemManager;

		SearchSymbols();
    }

	void SearchSymbols() => symbols = transform.GetOptionalChildren<TweenAlpha>("Symbol");

    public void AddWater()
    {
		if( itemManager.UseItemCheck("h_st3_tube_purple", false))
		{
			itemManager.UseItemViewDisable("h_st3_tube_purple");
			ShowWaterStain();
		}
		else
			EscapeGame.Instance.GameManager.ReceiveEventResult("TapBook", true);
    }

    void ShowWaterStain()
    {
        symbols[1].PlayReverse();

        Invoke("ChangeSymbol", 1.2f);

        EscapeGame.Instance.GameManager.ReceiveEventResult("UseLiquid", true);
    }

    void ChangeSymbol()
    {
        symbols.ForEach(t => t.PlayForward());
    }

}
