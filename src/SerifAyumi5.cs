using EscapeGameData;
using UnityEngine;

/// <summary>
/// ステージ５　歩美セリフ
/// </summary>
public partial class SerifAyumi5 : SerifSetting
{
}
