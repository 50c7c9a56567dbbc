using EscapeGameData;
using UnityEngine;

/// <summary>
/// ステージ４　歩美セリフ
/// </summary>
public partial class SerifAyumi4 : SerifSetting
{
}
