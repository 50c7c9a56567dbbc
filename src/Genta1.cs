/*
 * Stage-one manager that registers itself as the shared GameManager and reacts to scene taps and
 * FoodBox events. Tapping the fire reheats the food once, and only if "g_st1_box_ss" passes
 * UseItemCheck; this sets isRewarm. An "EatFood" event then plays the food conversation if the
 * food is not yet reheated, or hides the food if it is. "RemoveCover" lifts the box cover, and
 * tapping the door lifts its restriction only when "ItemKey" is the item in use.
 */
using UnityEngine;
using System;
using EscapeGameData;

public class Genta1 : GameManager
{
    [FlagsAttribute]
    private enum StageFlag
    {
        none = 0,

        /// <summary>
        /// 温め済みかチェック
        /// </summary>
        isRewarm = 1 << 0,
    }

    private StageFlag flag;

    private FoodBox foodBox;

    private SerifGenta1 SerifGenta1
    {
        get; set;
    }

    protected override void Awake()
    {
        // このままだとCSのenabledが切れないのでする
        base.Awake();
    }

    // Use this for initialization
    protected override void Start()
    {
        // Registered first so events sent through the singleton reach this stage.
        Singleton<EscapeGame>.Instance.GameManager = this;
        SerifGenta1 = GetComponent<SerifGenta1>();

        base.Start();

        // includeInactive true lets this find the FoodBox even while its up-screen is hidden.
        foodBox = UpScreen.ItemUpParent.GetComponentInChildren<FoodBox>(true);
    }

    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "BG_FireAnime")
        {
            RewarmFood();
        }
        else if (_hit.name == "Door")				  //	鍵アップを見せた上でついでに鍵を手に入れたことを信号として送った後にここを通して鍵を外す必要があるのでここで鍵チェック（厳密にはgameManagerに鍵は入ってないから入るまで開かないはず）
        {
            DoorLockOff();
        }
    }

    public override void ReceiveEventResult(string _tag, bool _result)
    {
        // Cover removal needs a true result; a false result is ignored.
        if (_tag == "RemoveCover" && _result != false)
        {
            RemoveBoxTop();
        }
        else if (_tag == "EatFood")
        {
            if (_result)
            {
                //	タグに"EatFood"が加わった時点でこの処理に行く
                EatFood();
            }
        }
    }

    /// <summary>
    /// アップ絵に映っているアイテムを消すのと同時に
    /// 箱のふたをとるアニメーションを行う。
    /// </summary>
    private void RemoveBoxTop()
    {
        foodBox.RemoveCover();
    }

    /// <summary>
    /// フライパンをひゆださせてごはんを温める処理
    /// </summary>
    private void RewarmFood()
    {
        // The double negation makes the method return early when isRewarm is already set, so
        // reheating happens at most once.
        bool isNotRewarmed = !MyExtention.HasFlag(flag, StageFlag.isRewarm);
        if (!isNotRewarmed)
        {
            return;
        }

        bool hasBox = ItemManager.UseItemCheck("g_st1_box_ss", false);
        if (!hasBox)
        {
            return;
        }

        SerifGenta1.RewarmSerif();
        // The flag is set only after the item check passes, so tapping the fire without the box
        // can be tried again.
        flag |= StageFlag.isRewarm;
    }

    /// <summary>
    /// ごはんをアップ絵から消す処理
    /// </summary>
    private void EatFood()
    {
        // Example: eating before reheating shows FoodEvent and leaves the food visible; eating
        // after reheating hides the food instead.
        if (!MyExtention.HasFlag(flag, StageFlag.isRewarm))
        {
            SerifGenta1.FoodEvent();
        }
        else
        {
            foodBox.GentaSt1EatFood();
        }
    }

    /// <summary>
    /// key入手済みかチェック
    /// </summary>
    public void DoorLockOff()
    {
        // The key must be the item in use. It is hidden from the item view before the door
        // restriction is lifted.
        if (!ItemManager.UseItemCheck("ItemKey", false))
        {
            return;
        }
        ItemManager.UseItemViewDisable("ItemKey");
        door.RestrictionOff();
    }
}
