/*
 * Stage-four manager that drives a wall-ball animator from three tap targets. "g_st4_wall_ball_0"
 * plays KickBall_0 and "g_st4_wall_ball_1" plays KickBall_2, with no item check for either.
 * "g_st4_wall_lid" needs "ItemKey" in use; it then hides the key and the lid and plays KickBall_1.
 * DoorLockOff only lifts the door restriction, while DoorBreak also deactivates the door object.
 */
using UnityEngine;
using System;
using EscapeGameData;

public class Genta4 : GameManager
{
    [FlagsAttribute]
    private enum StageFlag
    {
        none = 0,
    }

    private StageFlag flag;

    [SerializeField]
    private Animator ballAnime;

    [SerializeField]
    private ZoomPoint shelfBottom;

    private SerifGenta4 SerifGenta4
    {
        get; set;
    }

    protected override void Awake()
    {
        // CSのenabledが切れないのでする
        base.Awake();
    }

    // Use this for initialization
    protected override void Start()
    {
        Singleton<EscapeGame>.Instance.GameManager = this;
        SerifGenta4 = GetComponent<SerifGenta4>();

        base.Start();
    }

    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "g_st4_wall_ball_0")
        {
            PlayFirstBallAnime();
        }
        else if (_hit.name == "g_st4_wall_lid")
        {
            OpenWallLid(_hit);
        }
        else if (_hit.name == "g_st4_wall_ball_1")
        {
            PlayThreadBallAnime();
        }
    }

    public override void TouchAction2D(Transform _hit)
    {
    }

    /// <summary>
    /// バンッっていう音がなって
    /// 鍵がボールにかぶさる、
    /// みたいな演出をするメソッド。
    /// </summary>
    private void PlayFirstBallAnime()
    {
        ballAnime.Play("KickBall_0");
    }

    private void OpenWallLid(Transform _hit)
    {
        // Without the key in use the tap does nothing and the lid stays in place.
        if (!ItemManager.UseItemCheck("ItemKey", false))
        {
            return;
        }

        ItemManager.UseItemViewDisable("ItemKey");
        // Hiding the tapped lid removes this tap target, so KickBall_1 can only be started once
        // per lid.
        ActiveExtention.SetActive(_hit, false);
        PlaySecoundBallAnime();
    }

    private void PlaySecoundBallAnime()
    {
        ballAnime.Play("KickBall_1");
    }

    /// <summary>
    /// シューズアップが出て
    /// そこで明らかになったキーを手にすると、
    /// バンッっていう音がなるメソッド。
    /// </summary>
    private void PlayThreadBallAnime()
    {
        ballAnime.Play("KickBall_2");
    }

    /// <summary>
    /// 吹き飛ばしてドア開けて脱出する処理
    /// </summary>
    public void DoorBreak()
    {
        door.RestrictionOff();
        // The restriction is lifted before the door object is deactivated.
        ActiveExtention.SetActive(door, false);
    }

    /// <summary>
    /// ドアを開けて脱出する処理
    /// </summary>
    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
