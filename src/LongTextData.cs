/*
 * Stores one named conversation as an ordered list of lines. Each nested LongText line records how
 * and on which side it is shown, which character speaks, with which expression, and the text. All
 * members are read-only views of values set in the Inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameTextData;

/// <summary>
/// 会話文->配列で会話文を持つ
/// </summary>
[Serializable]
public class LongTextData
{
    // テキストの名前 テスト用 プレイ中に表示される事はない
    [SerializeField, Space(5)]
    private string 会話文名称;

    [Space(5), SerializeField]
    private List<LongText> 会話文 = new List<LongText>();

    public string SerifTitle
    {
        get { return 会話文名称; }
    }
    /// <summary>
    /// Returns the live list, so edits made through it change this asset's data.
    /// </summary>
    public List<LongText> longText
    {
        get { return 会話文; }
    }

    /// <summary>
    /// 会話文のデータ
    /// </summary>
    [Serializable]
    public class LongText
    {
        // どのように表示するか  
        [SerializeField, Space(10)]
        private HowCharaShow どのように表示するか;

        // 右に表示か左に表示か
        [Space(1), SerializeField]
        private WhichShow どっちに表示するか;

        // 表示するキャラクター 
        [SerializeField, Space(1)]
        private CharaName キャラクター;

        // 表示するキャラの表情
        [SerializeField, Space(1)]
        private CharacterType キャラタイプ;

        /// <summary>
        /// Multiline gives the spoken text a taller text box in the Inspector.
        /// </summary>
        [Multiline, SerializeField, Space(10)]
        private string 台詞;

        /// <summary>
        /// 台詞がどのように表示するか
        /// </summary>
        public HowCharaShow HowCharaShow
        {
            get { return どのように表示するか; }
        }

        /// <summary>
        /// 右から、左からTypeA用の会話文
        /// </summary>
        public WhichShow WhichShow
        {
            get { return どっちに表示するか; }
        }


        /// <summary>
        /// 表示するキャラ
        /// </summary>
        public CharaName Chara
        {
            get { return キャラクター; }
        }

        /// <summary>
        /// Exposes the CharacterType expression chosen for this line.
        /// </summary>
        public CharacterType Face
        {
            get { return キャラタイプ; }
        }

        public string Serif
        {
            get { return 台詞; }
        }
    }

}
