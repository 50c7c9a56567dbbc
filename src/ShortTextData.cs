/*
 * Describes a single short line with a test name, display mode, side, speaking character,
 * expression and text. It carries the same per-line fields as LongTextData.LongText but stands
 * alone rather than sitting in a list.
 */
using System;
using UnityEngine;
using GameTextData;

[Serializable]
public class ShortTextData
{
    // 短文の名前　ゲーム中には表示されない
    [SerializeField, Space(5)]
    private string 短文名称;

    [SerializeField, Space(10)]
    private HowCharaShow どのように表示するか;

    [Space(1), SerializeField]
    private WhichShow どっちに表示するか;

    [SerializeField, Space(1)]
    private CharaName キャラクター;

    [SerializeField, Space(1)]
    private CharacterType キャラタイプ;

    /// <summary>
    /// Multiline enlarges the Inspector field for the text.
    /// </summary>
    [Space(10), Multiline, SerializeField]
    private string 短文のテキスト;

    public string TextTitle
    {
        get { return 短文名称; }
    }
    
    /// <summary>
    /// 台詞のどのように表示する
    /// </summary>
    public HowCharaShow HowCharaShow
    {
        get { return どのように表示するか; }
    }

    /// <summary>
    /// 右から、左からTypeA用の台詞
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

    public CharacterType Face
    {
        get { return キャラタイプ; }
    }

    public string Serif
    {
        get { return 短文のテキスト; }
    }

    
}
