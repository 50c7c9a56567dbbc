/*
 * Stage-two manager built around a hammer puzzle. The two halves, "g_st2_hammer_1" and
 * "g_st2_hammer_2_b", combine from either side: tapping one half while the other is in use hides
 * the used one, turns the remaining one into "g_st2_hammer", shows its up-screen and sets
 * isCombination. With the hammer in use, each barrier tap shakes the scene. The fifth tap hides
 * the hammer and plays the falling-board animation; 0.8 s later it turns off the animator object's
 * collider and lifts the door restriction. The "金具入手" event from Genta2Metal sets isGetMetal,
 * which SerifGenta2 reads.
 */
using UnityEngine;
using EscapeGameData;

public class Genta2 : GameManager
{
    /// <summary>
    ///     <para>木の棒に結合済みかチェック</para>
    ///     <para>木の棒を入手済みかチェック</para>
    /// </summary>
    [System.FlagsAttribute]
    public enum StageFlag
    {
        none = 0,
        isCombination = 1 << 0,
        isGetMetal = 1 << 1,
    }

    /// <summary>
    /// Public so SerifGenta2 can choose the box line from isGetMetal.
    /// </summary>
    public StageFlag flag;

    [SerializeField]
    private Animator anime;

    /// <summary>
    /// 板を叩いた回数
    /// </summary>
    private int beetCount;

    private SerifGenta2 SerifGenta2
    {
        get; set;
    }

    // Use this for initialization
    protected override void Start()
    {
        Singleton<EscapeGame>.Instance.GameManager = this;
        SerifGenta2 = GetComponent<SerifGenta2>();

        base.Start();
    }

    /// <summary>
    /// 金槌で板を叩く処理
    /// </summary>
    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "Barrier")
        {
            BeetBarrier();
        }
    }

    /// <summary>
    /// Starで持ってるのに、
    /// onTouchで使うためのメソッド。
    /// </summary>
    /// <param name="_hit"></param>
    public override void TouchAction2D(Transform _hit)
    {
        // Tapping the stick combines using the metal part, and tapping the metal uses the stick,
        // so both orders give the same "g_st2_hammer".
        if (_hit.name == "HammerStick")
        {
            CombinationMetal();
        }
        else if (_hit.name == "Metal")
        {
            CombinationStick();
        }
    }

    public override void ReceiveEventResult(string _tag, bool _result)
    {
        if (_tag == "金具入手")
        {
            if (_result)
            {
                flag |= StageFlag.isGetMetal;
            }
        }
    }

    #region コンビネーション処理

    /// <summary>
    /// 木の棒＋金具したときのコンビネーション
    /// </summary>
    private void CombinationStick()
    {
        bool hasItem = ItemManager.UseItemCheck("g_st2_hammer_1", false);
        if (!hasItem)
        {
            return;
        }

        ItemManager.UseItemViewDisable("g_st2_hammer_1");
        // The half still held becomes "g_st2_hammer", which ShowUpHammer then shows.
        ItemManager.ChangeItemState("g_st2_hammer_2_b", "g_st2_hammer");
        ShowUpHammer();

        flag |= StageFlag.isCombination;
    }

    /// <summary>
    /// 金具＋木の棒したときのコンビネーション
    /// </summary>
    private void CombinationMetal()
    {
        bool hasItem = ItemManager.UseItemCheck("g_st2_hammer_2_b", false);
        if (!hasItem)
        {
            return;
        }

        ItemManager.UseItemViewDisable("g_st2_hammer_2_b");
        ItemManager.ChangeItemState("g_st2_hammer_1", "g_st2_hammer");
        ShowUpHammer();

        flag |= StageFlag.isCombination;
    }

    #endregion

    /// <summary>
    /// 合体した後、アップ絵を表示させる処理
    /// </summary>
    private void ShowUpHammer()
    {
        UpScreen.HideAllUpScreen();
        UpScreen.ShowItemUpScreen("g_st2_hammer");
        SerifGenta2.CombinationSerif();
    }

    #region 板叩き処理

    /// <summary>
    /// 板を金槌で叩く処理
    /// </summary>
    private void BeetBarrier()
    {
        if (!ItemManager.UseItemCheck("g_st2_hammer", false))
        {
            return;
        }

        beetCount++;
        anime.Play("全体揺れ");

        // The check is == rather than >=, so the break sequence starts only on the fifth counted
        // tap.
        if (beetCount == 5)
        {
            ItemManager.UseItemViewDisable("g_st2_hammer");
            PlayBreakBarrierAnime();
        }
    }

    /// <summary>
    /// 板を叩いて落とすアニメーションを行う
    /// </summary>
    private void PlayBreakBarrierAnime()
    {
        anime.Play("板が落ちる");
        // The 0.8 s delay lets "板が落ちる" play before the barrier collider is turned off and the door
        // is freed.
        CoroutineCommon.CallWaitForSeconds(0.8f, DoorLockOff);
    }

    #endregion

    public void DoorLockOff()
    {
        // Turning off the collider on the animator's object stops the fallen board from catching
        // taps.
        ActiveExtention.ColliderOff(anime);
        door.RestrictionOff();
    }
}
