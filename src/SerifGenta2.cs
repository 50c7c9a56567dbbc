/*
 * Stage-two dialogue. It plays the delayed opening conversation unless that is disabled, provides
 * the combination line for Genta2, and picks a box line from Genta2's isGetMetal flag when "Box"
 * is tapped.
 */
using EscapeGameData;
using UnityEngine;
using System;

public class SerifGenta2 : SerifSetting
{
    private Genta2 Manager
    {
        get; set;
    }

    /// <summary>
    /// MonoBehaviour.Start
    /// </summary>
    protected override void Start()
    {
        base.Start();
        // Must sit on the same object as Genta2, because BoxSerif reads Manager.flag.
        Manager = GetComponent<Genta2>();
        Invoke("SetStartSerif", 0.2f);
    }

    /// <summary>
    /// 最初の会話を表示する処理。
    /// スクリプト生成の時に実行される。
    /// </summary>
    private void SetStartSerif()
    {
        if (最初の会話を表示するか == SerifBase.IsEnableConversation.しない)
        {
            return;
        }

        LoadStageConversationSerif("ステージ開始イベント");

        int[] indices = { };
        Action[] actions = { };

        MyExtention.AddTable(eventDictionary, indices, actions);

        SetConversaion(StageConversation, SerifCounter);
    }

    /// <summary>
    /// 触った時の台詞が入る処理
    /// </summary>
    public override void CallTapPointSerif(string _objectName)
    {
        if (_objectName == "Box")
        {
            BoxSerif();
        }
    }

    /// <summary>
    /// コンビネーした時に呼ばれる。
    /// </summary>
    public void CombinationSerif()
    {
        // No MatchSerif override is declared here, so the inherited one runs before the stage
        // line.
        MatchSerif();
        LoadSetStageShortSerif("アイテム合成した時");
    }

    /// <summary>
    /// 押し入れの隙間アップの後に呼ばれる台詞
    /// </summary>
    public void BoxSerif()
    {
        Serif.EnableUpSerif(string.Empty);

        // The two booleans are exact opposites, so exactly one line loads: 物入り without the metal
        // and 物無し once it is taken.
        bool isNone = !MyExtention.HasFlag(Manager.flag, Genta2.StageFlag.isGetMetal);
        bool isNexist = MyExtention.HasFlag(Manager.flag, Genta2.StageFlag.isGetMetal);

        if (isNone)
        {
            LoadSetStageShortSerif("ダンボールアップ（物入り）");
        }
        else if (isNexist)
        {
            LoadSetStageShortSerif("ダンボールアップ（物無し）");
        }
    }
}
