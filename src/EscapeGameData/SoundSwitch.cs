/*
 * ON is 0, so an unset field means the sound plays.
 */
namespace EscapeGameData
{
    /// <summary>画面を替える時の音を鳴らすか</summary>
    public enum SoundSwitch
    {
        ON,
        OFF,
    }
}
