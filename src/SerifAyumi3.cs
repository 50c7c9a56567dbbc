using EscapeGameData;
using System;
using UnityEngine;

/// <summary>
/// ステージ３　歩美セリフ
/// </summary>
public partial class SerifAyumi3 : SerifSetting
{
}
