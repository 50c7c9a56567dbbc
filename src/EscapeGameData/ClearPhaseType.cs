/*
 * popUp is 0 and fade is 1, so an unset value means popUp.
 */
namespace EscapeGameData
{
    /// <summary>クリア後のつなぎの見せ方（サーバー設定 show_joint_type）</summary>
    public enum ClearPhaseType
    {
        popUp,
        fade,
    }
}
