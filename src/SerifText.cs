using System;
using UnityEngine;
using GameTextData;

/// <summary>
/// セリフデータ　タイトル、短文、会話文
/// </summary>
[Serializable]
public class SerifText
{

    [SerializeField, Space(5)]
    private string 名称;

    /// <summary>
    /// 短文
    /// </summary>
    [SerializeField, Space(5)]
    private ShortTextData[] 短文;

    /// <summary>
    /// 会話文
    /// </summary>
    [SerializeField, Space(5)]
    private LongTextData[] 会話文;

    public string SerifTitle
    {
        get { return 名称; }
    } 

    /// <summary>
    /// 短文データ
    /// </summary>
    public ShortTextData[] ShortTextData
    {
        get{ return 短文; }
    }
     
    /// <summary>
    /// 会話文データ
    /// </summary>
    public LongTextData[] Conversation
    {
        get { return 会話文; }
    }

    
}
