/*
 * Drives the stage two dialogue. Start shows the opening conversation 0.2 s later. Spike taps and
 * the driver item get short lines, but the spike line is skipped while the driver is in use,
 * because Ayumi2 then removes the spike instead.
 */
using EscapeGameData;
using System;
using UnityEngine;

/// <summary>
/// ステージ２　歩美セリフ
/// </summary>
public class SerifAyumi2 : SerifSetting
{
    #region プロパティ
    /// <summary>
    /// Ayumi2 Managerにアクセス
    /// </summary>
    private Ayumi2 Manager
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
        Manager = GetComponent<Ayumi2>();

        // Invoked by name after the 0.2 s delay, so the method name must stay as it is.
        Invoke("SetStartSerif", 0.2f);
    }
    /// <summary>
    /// 最初の台詞を設定
    /// </summary>
    private void SetStartSerif()
    {
        if (最初の会話を表示するか == IsEnableConversation.しない) return;

        // The conversation data is loaded before the event table is filled and the conversation
        // starts.
        LoadStageConversationSerif("ステージ開始イベント");

        //台詞配置
        int[] key = { 1 };
        Action[] value = { () => { } };

        eventDictionary.AddTable(key, value);
        SetConversaion(StageConversation, SerifCounter);
    }

    /// <summary>
    /// 短文との連携
    /// </summary>
    /// <param name="_objectName"></param>
    public override void CallTapPointSerif(string _objectName)
    {
        // Contains is used, so every numbered spike name triggers the same line.
        if (_objectName.Contains("a_st2_spike"))
        {
            SpikeSerif();
        }
        else if (_objectName == "ItemDriver")
        {
            DriverSerif();
        }
    }

    #region タップ台詞

    /// <summary>
    /// スパイクのゴニョゴニョ
    /// </summary>
    private void SpikeSerif()
    {
        // No line plays while the driver is in use, because that tap is taken as removing a spike.
        if (ItemManager.UseItemCheck("a_st2_driver",false)) return;

        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("ネジ台詞");
    }

    /// <summary>
    /// ドライバーをゲットしたときの台詞
    /// </summary>
    private void DriverSerif()
    {
        Serif.EnableUpSerif(string.Empty);
        LoadSetStageShortSerif("ドライバー台詞");
    }
    #endregion
}
