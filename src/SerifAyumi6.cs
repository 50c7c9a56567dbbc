using EscapeGameData;
using UnityEngine;

/// <summary>
/// ステージ６　歩美セリフ
/// </summary>
public partial class SerifAyumi6 : SerifSetting
{
}
