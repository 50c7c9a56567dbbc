/*
 * Bundles five serialized per-character holders, one of each stage-serif class, and each wraps
 * that character's list of SerifText. The five properties return the holders themselves, so
 * callers reach a character's lines through, for example, GentaStageSerif.StagePerStorage.
 */
using System;
using UnityEngine;

/// <summary>
/// ステージ毎の台詞
/// </summary>
[Serializable]
public class StageSerifPerChara
{

    /// <summary>
    /// コナン専用台詞
    /// </summary>
    [SerializeField]
    private GarviliaStageSerif コナン;

    /// <summary>
    /// 歩美専用台詞
    /// </summary>
    [SerializeField]
    private AyumiStageSerif 歩美;

    /// <summary>
    /// 元太専用台詞
    /// </summary>
    [SerializeField]
    private GentaStageSerif 元太;

    /// <summary>
    /// 光彦専用台詞
    /// </summary>
    [SerializeField]
    private MituhikoStageSerif 光彦;

    /// <summary>
    /// 灰原専用台詞
    /// </summary>
    [SerializeField]
    private HaibaraStageSerif 灰原;



    /// <summary>
    /// Property names follow the holder types, while the fields keep the Japanese names that Unity
    /// shows as Inspector labels.
    /// </summary>
    public GarviliaStageSerif GarviliaStageSerif
    {
        get
        {
            return コナン;
        }
    }

    public AyumiStageSerif AyumiStageSerif
    {
        get
        {
            return 歩美;
        }
    }

    public GentaStageSerif GentaStageSerif
    {
        get
        {
            return 元太;
        }
    }

    public MituhikoStageSerif MituhikoStageSerif
    {
        get
        {
            return 光彦;
        }
    }

    public HaibaraStageSerif HaibaraStageSerif
    {
        get
        {
            return 灰原;
        }
    }
}
