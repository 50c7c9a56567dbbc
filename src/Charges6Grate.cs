/*
 * Lets the player pull the board's spikes while st36_key_1 passes UseItemCheck. Each tap hides one
 * spike, and the fourth removal hides the board and reports spikeRemove to the stage manager.
 */
using System.Collections.Generic;

using UnityEngine;

using EscapeGameData;


public class Charges6Grate : MonoBehaviour
{
	List<UI2DSprite> spike = new List<UI2DSprite>();
	[SerializeField]
    UI2DSprite board;
    int removeCount = 0;
    ItemManager itemManager;
    
    void Start()
    {
        itemManager = Singleton<EscapeGame>.Instance.ItemManager;
        spike = board.transform.GetOptionalChildren<UI2DSprite>("spike");
    }

	public void RemoveSpike()
	{
		if(! itemManager.UseItemCheck("st36_key_1"))
			return;

		int no = GetSpikeNo();
		spike[no].SetActive(false);
		++removeCount;
		if(removeCount == 4)
			RemoveBoard();
	}
    int GetSpikeNo()
	{
		string spike = UIEventTrigger.current.name;
		// Turns the tapped object's name into a list index, so spike2 gives 2. Any other form of
		// name makes int.Parse throw.
		int no = int.Parse(spike.Replace("spike", string.Empty));
		return no;
	}

    void RemoveBoard()
    {
        itemManager.UseItemViewDisable("st36_key_1");
        board.SetActive(false);
        SendAllRemoveSpikeFlag();
    }
    void SendAllRemoveSpikeFlag()
    {
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("spikeRemove", true);
    }
}
