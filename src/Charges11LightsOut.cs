/*
 * Lights-out panel whose lit and unlit looks are two sprite names set in the inspector. A match
 * also switches the ten-key lamp to its open sprite.
 */
using UnityEngine;

public class Charges11LightsOut : LightsOut
{
    [SerializeField]
    string 光るパネル名;
    [SerializeField]
    string 元のパネル名;

    [SerializeField]
    UISprite tenkeyOkLamp;

    protected override void LightChangeer()
    {
        // Every panel is redrawn from its lightFlag before the answer is checked.
        for (int i = 0; i < grid.Count; i++)
        {
            if (lightFlag[i]) grid[i].spriteName = 光るパネル名;
            else grid[i].spriteName = 元のパネル名;
        }

        AnswerChecker();

        // Runs after the check, so the check sees the grid number from this move.
        ResetGridNo();
    }

    protected override void MatchPanel()
    {
        base.MatchPanel();

        tenkeyOkLamp.spriteName = "tenkey_open_on";
    }
}
