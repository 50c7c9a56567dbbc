/*
 * Stage-five dialogue. It has the delayed opening conversation, up-screen lines for the tape, the
 * pump, the key and both float states, and the float conversation. FloatSerif1 reads Genta5's
 * isSetTape flag to choose between the taped float and the holed deflated float. StartFloatEvent
 * binds Genta5.BreakFloat to index 0 of the float conversation, so the burst sequence starts from
 * that conversation.
 */
using EscapeGameData;
using UnityEngine;
using System;

public class SerifGenta5 : SerifSetting
{
    private Genta5 Manager
    {
        get; set;
    }

    /// <summary>
    /// MonoBehaviour.Start
    /// </summary>
    protected override void Start()
    {
        base.Start();
        // Must sit on the same object as Genta5, because FloatSerif1 and StartFloatEvent both use
        // Manager.
        Manager = GetComponent<Genta5>();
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

        SetConversaion(StageConversation, SerifCounter);
    }

    /// <summary>
    /// 触った時の台詞が入る処理
    /// </summary>
    public override void CallTapPointSerif(string _objectName)
    {
        if (_objectName == "ItemTape")
        {
            TapeSerif();
        }
        else if (_objectName == "ItemPump")
        {
            PumpSerif();
        }
        else if (_objectName == "ItemFloat")
        {
            FloatSerif1();
        }
        else if (_objectName == "ItemFloat2")
        {
            FloatSerif2();
        }
        else if (_objectName == "ItemKey")
        {
            KeySerif();
        }
    }

    /// <summary>
    /// ガムテを拡大した時に呼ばれる。
    /// </summary>
    private void TapeSerif()
    {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("ガムテアップ");
    }

    /// <summary>
    /// 空気入れを拡大した時に呼ばれる。
    /// </summary>
    private void PumpSerif()
    {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("空気入れアップ");
    }

    /// <summary>
    /// しぼんだ穴開き浮き輪を拡大した時に呼ばれる。
    /// </summary>
    private void FloatSerif1()
    {
        Serif.EnableUpSerif(string.Empty);

        bool isSet = MyExtention.HasFlag(Manager.flag, Genta5.StageFlag.isSetTape);

        // Example: once SetTape has run with a true result, this shows the taped line instead of
        // the holed one.
        if (isSet)
        {
            LoadSetStageShortSerif("ガムテで塞いだしぼんだ浮き輪アップ");
        }
        else
        {
            LoadSetStageShortSerif("しぼんだ穴開き浮き輪アップ");
        }
    }

    /// <summary>
    /// 浮き輪を拡大した時に呼ばれる。
    /// </summary>
    private void FloatSerif2()
    {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("膨らんだ浮き輪アップ");
    }

    /// <summary>
    /// 鍵を拡大した時に呼ばれる。
    /// </summary>
    public void KeySerif()
    {
        MatchSerif();
        LoadSetStageShortSerif("鍵アップ");
    }

    /// <summary>
    /// 膨らみきった浮き輪をコンタクトしたときに呼ばれる。
    /// </summary>
    public void StartFloatEvent()
    {
        LoadStageConversationSerif("浮き輪イベント");

        // The single entry binds index 0 to BreakFloat on the Manager read at this call.
        int[] indices = { 0 };
        Action[] actions = { Manager.BreakFloat };

        MyExtention.AddTable(eventDictionary, indices, actions);

        // Set after the table is filled, so the binding is already there when the conversation
        // reaches index 0.
        SetConversaion(StageConversation, SerifCounter);
    }
}
