/*
 * Extends the clock puzzle so that a correct time reveals a keyhole, and the puzzle opens only
 * when the st40_key item is used. On a match the UI filter goes on, and 0.8 s later the three
 * hands are hidden and the keyhole shown with the filter off. UseKey then plays a sound, disables
 * the key's view, runs the base lamp behaviour and sends openKey to the stage manager.
 */
using EscapeGameData;
using UnityEngine;

public class Charges10ClockTenkey : ClockTenkey
{
    [SerializeField] UI2DSprite keyHole;

    ItemManager itemManager;
    UIManager uiManager;


    protected override void CaseAnswerMatch()
    {
        base.CaseAnswerMatch();

        uiManager.UIFilterOn();

        // Invoke looks HidePins up by name, so renaming that method stops the keyhole from
        // appearing.
        Invoke("HidePins", 0.8f);
    }

    protected override void Start()
    {
        itemManager = Singleton<EscapeGame>.Instance.ItemManager;
        uiManager = Singleton<EscapeGame>.Instance.UIManager;
    }

    void HidePins()
    {
        shortPin.SetActive(false);
        longPin.SetActive(false);
        secPin.SetActive(false);

        ShowKeyHole();
    }

    void ShowKeyHole()
    {
        keyHole.SetActive(true);

        uiManager.UIFilterOff();
    }

    public void UseKey()
    {
        if (!itemManager.UseItemCheck("st40_key")) return;

        AudioController.Play("clock_remove");

        itemManager.UseItemViewDisable("st40_key");

        // The override below is empty, so the base lamp behaviour runs only through this explicit
        // base call, when the key is used.
        base.TenkeyOKLampOn();

        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("openKey", true);
    }

    /// <summary>
    /// Intentionally left empty: a lamp request during the answer match does nothing.
    /// </summary>
    protected override void TenkeyOKLampOn()
    {
    }
}
