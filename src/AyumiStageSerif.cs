/*
 * Wraps a serialized list of SerifText for one character; StagePerStorage returns that live list,
 * not a copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 歩美 キャラ個人で言う台詞のデータ
/// </summary>
[Serializable]
public class AyumiStageSerif
{
    // ステージ毎の会話リスト
    [SerializeField, Space(5)]
    private List<SerifText> 各ステージ = new List<SerifText>();

    public List<SerifText> StagePerStorage
    {
        get { return 各ステージ; }
    }
}
