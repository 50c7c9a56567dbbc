/*
 * Drives the stage one dialogue. Start loads conversation set 0, shows the opening conversation
 * 0.2 s later, and hooks the tutorial to the next text window close; the hook removes itself after
 * one run. CallTapPointSerif maps tapped object names to short lines. Ayumi1 calls FireOffSerif
 * when the fire goes out.
 */
using EscapeGameData;
using System;
using UnityEngine;

/// <summary>
/// ステージ１　歩美セリフ
/// </summary>
public class SerifAyumi1 : SerifSetting
{
    #region プロパティ
    /// <summary>
    /// Ayumi1にアクセス
    /// </summary>
    private Ayumi1 Manager
    {
        get;
        set;
    }
    #endregion

    /// <summary>
    /// 4 Updateより前に
    /// </summary>
    protected override void Start()
    {
        base.Start();

        //祖父クラスからマネージャー取得
        Manager = GetComponent<Ayumi1>();

        //セットイベント番号
        LoadStageConversationSerif(0);

        // Invoked by name after 0.2 s, so renaming SetStartSerif stops the opening conversation
        // without a compile error.
        Invoke("SetStartSerif", 0.2f);

        //会話スタート前にチュートリアルを開始
        this.Serif.onCloseTextWindow += ShowTutorialWindow;
    }

    /// <summary>
    /// チュートリアルを表示
    /// </summary>
    private void ShowTutorialWindow()
    {
        EscapeGame.Instance.Tutorial.LectureToBeginner();
        // The handler removes itself, so the tutorial is shown only on the first window close.
        this.Serif.onCloseTextWindow -= ShowTutorialWindow;
    }
    /// <summary>
    /// 最初の台詞を設定
    /// </summary>
    private void SetStartSerif()
    {

        // When the inspector setting says not to show the first conversation, nothing is queued.
        if (最初の会話を表示するか == IsEnableConversation.しない) return;
        //台詞配置
        int[] key = { 1 };
        // Key 1 is paired with an empty action, so that event step does nothing extra.
        Action[] value = { () => { } };

        eventDictionary.AddTable(key, value);
        // The conversation is started only after the event table has been filled.
        SetConversaion(StageConversation, SerifCounter);
    }

    /// <summary>
    /// 短文との連携
    /// </summary>
    /// <param name="_objectName"></param>
    public override void CallTapPointSerif(string _objectName)
    {
        //火の邪魔
        if (_objectName == "Door" || _objectName == "BG_FireAnime")
        {
            // The door and the fire animation both get the same "fire in the way" line.
            DoorSerif();
        }
        //傘set青
        else if (_objectName == "umbrella_blue_open")
        {
            BlueUmbrellaSerif();
        }
        //傘set赤
        else if (_objectName == "umbrella_red_open")
        {
            RedUmbrellaSerif();
        }
    }

    #region タップ台詞
    /// <summary>
    /// タッチのみの台詞　ドア
    /// </summary>
    private void DoorSerif()
    {
        // Every short line in this class calls EnableUpSerif with an empty string before loading
        // its text.
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("火が邪魔");
    }

    /// <summary>
    /// タッチのみの台詞　青傘
    /// </summary>
    private void BlueUmbrellaSerif()
    {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("傘青アップ");
    }

    /// <summary>
    /// タッチのみの台詞　赤傘
    /// </summary>
    private void RedUmbrellaSerif()
    {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("傘赤アップ");
    }

    /// <summary>
    /// 火が消えた時のセリフ
    /// </summary>
    public void FireOffSerif()
    {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("火が消える");
    }
    #endregion

    /// <summary>
    /// 正解パターンの場合はこっち
    /// </summary>
    public override void MatchSerif()
    {
        base.MatchSerif();
        LoadSetCommonShortSerif("歩美正解");
    }

    /// <summary>
    /// 間違いパターンの時はこっち
    /// </summary>
    public override void UnMatchSerif()
    {
        base.UnMatchSerif();
        LoadSetCommonShortSerif("歩美不正解");
    }
}
