/*
 * Stage-one dialogue set up beside Genta1. Start plays the opening conversation 0.2 s later unless
 * 最初の会話を表示するか is しない. It also subscribes a one-shot handler that shows the beginner tutorial the
 * first time a text window closes. Genta1 calls RewarmSerif and FoodEvent, and tapping "ItemKey"
 * plays the key line. The Match and UnMatch overrides add the 元太正解 or 元太不正解 common line after the
 * base behaviour.
 */
using EscapeGameData;
using UnityEngine;
using System;

public class SerifGenta1 : SerifSetting
{
    private Genta1 Manager
    {
        get; set;
    }

    /// <summary>
    /// MonoBehaviour.Start
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Manager = GetComponent<Genta1>();
        // Called by name, so the string must match SetStartSerif.
        Invoke("SetStartSerif", 0.2f);
        Serif.onCloseTextWindow += ShowTutorialWindow;
    }

    /// <summary>
    /// 最初の会話に対してチュートリアルを表示する
    /// </summary>
    private void ShowTutorialWindow()
    {
        Singleton<EscapeGame>.Instance.Tutorial.LectureToBeginner();
        // The handler removes itself, so the tutorial shows only once.
        Serif.onCloseTextWindow -= ShowTutorialWindow;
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

        // Both tables are empty, so no action is bound to any line of this conversation.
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
        if (_objectName == "ItemKey")
        {
            KeySerif();
        }
    }

    /// <summary>
    /// うな重を拡大して食べたときに呼ばれる。
    /// </summary>
    public void FoodEvent()
    {
        LoadStageConversationSerif("うな重アップ");

        int[] indices = { };
        Action[] actions = { };

        MyExtention.AddTable(eventDictionary, indices, actions);

        SetConversaion(StageConversation, SerifCounter);
    }

    /// <summary>
    /// 鍵の拡大を行った時に呼ばれる。
    /// </summary>
    public void KeySerif()
    {
        // Calls base.MatchSerif, which skips this class's override, so the 元太正解 line is not loaded
        // before 鍵アップ.
        base.MatchSerif();
        LoadSetStageShortSerif("鍵アップ");
    }

    /// <summary>
    /// コンビネーして温めした時に呼ばれる。
    /// </summary>
    public void RewarmSerif()
    {
        // base.MatchSerif here too, so only 温まった loads as the stage line.
        base.MatchSerif();
        LoadSetStageShortSerif("温まった");
    }

    /// <summary>
    /// 選択して正解した答えの台詞が表示される処理。
    /// </summary>
    public override void MatchSerif()
    {
        base.MatchSerif();
        LoadSetCommonShortSerif("元太正解");
    }

    /// <summary>
    /// 選択して不正解した答えの台詞が表示される処理。
    /// </summary>
    public override void UnMatchSerif()
    {
        base.UnMatchSerif();
        LoadSetCommonShortSerif("元太不正解");
    }
}
