/*
 * Up-screen float where the tape and pump are applied. SetTape and SetPump each need their item
 * ("g_st5_tape_ss" or "g_st5_pump_ss_1") to be in use; each then hides that item from the view,
 * updates the sprites and sends "SetTape" or "SetPump" to the GameManager. FloatPump reads
 * IsSetTape before it counts strokes.
 */
using UnityEngine;
using EscapeGameData;

public class Genta5Float : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite tape;

    [SerializeField]
    private UI2DSprite pump;

    [SerializeField]
    private UI2DSprite setPumpTrigger;

    private FloatPump floatPump;

    public bool IsSetTape
    {
        get; private set;
    }

    private void Start()
    {
        // Taken from the pump sprite's object, so a FloatPump must sit on that object.
        floatPump = pump.GetComponent<FloatPump>();
    }

    public void SetTape()
    {
        ItemManager itemManager = Singleton<EscapeGame>.Instance.ItemManager;
        bool hasTape = itemManager.UseItemCheck("g_st5_tape_ss", false);
        if (!hasTape)
        {
            return;
        }

        itemManager.UseItemViewDisable("g_st5_tape_ss");
        // Tints the tape sprite white to show the tape is applied.
        ColorExtention.White(tape);
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("SetTape", true);
        // Set after the event is sent, and never set back to false.
        IsSetTape = true;
    }

    public void SetPump()
    {
        ItemManager itemManager = Singleton<EscapeGame>.Instance.ItemManager;
        bool hasPump = itemManager.UseItemCheck("g_st5_pump_ss_1", false);
        if (!hasPump)
        {
            return;
        }

        itemManager.UseItemViewDisable("g_st5_pump_ss_1");
        ActiveExtention.SetActive(pump, true);
        // The set-pump trigger is hidden once the pump is shown in its place.
        ActiveExtention.SetActive(setPumpTrigger, false);
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("SetPump", true);
    }
}
