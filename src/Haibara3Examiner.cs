/*
 * Combines the blue and red test tubes in either order. Each method needs the poured tube to pass
 * UseItemCheck, consumes it, and turns the other tube into mix_1 (blue into red) or mix_2 (red
 * into blue). It then shows the result in the up screen and passes its name with AddBlue or AddRed
 * to the GameManager, where the stage 3 manager starts the shaking step.
 */
using UnityEngine;
using EscapeGameData;



//このスクリプトは
//青と赤の試験管の組み合わせパターンを
//検証して実装してあります。
public class Haibara3Examiner : MonoBehaviour {

    ItemManager itemManager;
	UpScreen upScreen;

    // Use this for initialization
    void Start()
    {
		itemManager = EscapeGame.Instance.ItemManager;
		upScreen = EscapeGame.Instance.UpScreen;
    }

    public void CombinationFromBlueToRed()
    {
		if( itemManager.UseItemCheck("h_st3_tube_blue", false) == false)
			return;
		
		itemManager.UseItemViewDisable("h_st3_tube_blue");

		itemManager.ChangeItemState("h_st3_tube_red", "h_st3_tube_mix_1");

		upScreen.HideAllUpScreen();

		upScreen.ShowItemUpScreen("h_st3_tube_mix_1");

		EscapeGame.Instance.GameManager.ReceiveName("AddBlue", "h_st3_tube_mix_1");
    }

    public void CombinationFromRedToBlue()
    {
		if( itemManager.UseItemCheck("h_st3_tube_red", false) == false)
			return;

        itemManager.UseItemViewDisable("h_st3_tube_red");

        itemManager.ChangeItemState("h_st3_tube_blue", "h_st3_tube_mix_2");

        upScreen.HideAllUpScreen();
        upScreen.ShowItemUpScreen("h_st3_tube_mix_2");

		EscapeGame.Instance.GameManager.ReceiveName("AddRed", "h_st3_tube_mix_2");
    }

}
