/*
 * Holds one named reaction with two line lists: one for a correct previous answer and one for an
 * incorrect one. Its nested LongText is a separate type from LongTextData.LongText and is smaller,
 * holding only the character, the expression and the text, without a display mode or side.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 反応テキスト
/// </summary>
[Serializable]
public class ReactionText
{

    /// <summary>
    /// リアクション名　テスト用
    /// ゲーム中は表示されない
    /// </summary>
    [SerializeField]
    private string リアクション名;

    /// <summary>
    /// Trueリアクション　前の台詞で答えを正解した
    /// </summary>
    [SerializeField]
    private List<LongText> Trueリアクション = new List<LongText>();

    /// <summary>
    /// Badリアクション　前の台詞で答えを不正解した
    /// </summary>
    [SerializeField]
    private List<LongText> Badリアクション = new List<LongText>();

    /// <summary>
    /// TrueText and BadText return the serialized lists themselves, not copies.
    /// </summary>
    public List<LongText> TrueText
    {
        get { return Trueリアクション; }
    }

    public List<LongText> BadText
    {
        get { return Badリアクション; }
    }

    /// <summary>
    /// リアクションの会話文
    /// </summary>
    [Serializable]
    public class LongText
    {
        [SerializeField]
        private GameTextData.CharaName キャラクター;

        // 表示するキャラの表情
        [SerializeField]
        private GameTextData.CharacterType 表情;

        [SerializeField, Multiline]
        private string 台詞;

        public GameTextData.CharaName Chara
        {
            get { return キャラクター; }
        }

        public GameTextData.CharacterType Face
        {
            get { return 表情; }
        }

        public string Serif
        {
            get { return 台詞; }
        }
    }
}
