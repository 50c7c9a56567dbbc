/*
 * Stage-five manager for the float puzzle. Tape and pump setup arrive either as 2D taps or as
 * "SetTape"/"SetPump" events from Genta5Float, and set the matching flags that SerifGenta5 reads.
 * A "MaxAir" event from FloatPump swaps "g_st5_float_1" for "g_st5_float_2", shows it and enables
 * the float trigger. Tapping that trigger with the inflated float in use places floats[0] and
 * starts the float conversation, whose index 0 is bound to BreakFloat. BreakFloat chains two
 * camera-fade coroutines that swap floats[0] for floats[1]. Opening the door while it is still
 * restricted also starts the water and dust tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using EscapeGameData;

public class Genta5 : GameManager
{
    [FlagsAttribute]
    public enum StageFlag
    {
        none = 0,

        isSetTape = 1 << 0,
        isSetPump = 1 << 1
    }

    /// <summary>
    /// Public so SerifGenta5 can choose the float line.
    /// </summary>
    public StageFlag flag;

    [SerializeField]
    private SpriteRenderer floatTrigger;

    [SerializeField]
    private TweenScale roomWater;

    [SerializeField]
    private TweenPosition dust;

    /// <summary>
    /// Index 0 is the placed float and index 1 the burst float shown by Flush2, so at least two
    /// entries are needed.
    /// </summary>
    [SerializeField]
    private List<SpriteRenderer> floats = new List<SpriteRenderer>();

    private SerifGenta5 SerifGenta5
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
        Singleton<EscapeGame>.Instance.GameManager = this;
        SerifGenta5 = GetComponent<SerifGenta5>();

        base.Start();
    }

    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "FloatSetTrigger")
        {
            SetFloatOnWater(_hit);
        }
        else if (_hit.name == "Door")
        {
            DoorLockOff();
        }
    }

    /// <summary>
    /// アップ絵を表示してる用のスクリプトにアクセスする用のメソッド。
    /// </summary>
    /// <param name="_hit"></param>
    public override void TouchAction2D(Transform _hit)
    {
        if (_hit.name == "SetTape")
        {
            // Casting a Transform to bool uses UnityEngine.Object's implicit conversion, which is
            // true while _hit exists, so a live tap always sets the flag.
            SetTape((bool)_hit);
        }
        else if (_hit.name == "SetPump")
        {
            SetPump((bool)_hit);
        }
    }

    public override void ReceiveEventResult(string _tag, bool _result)
    {
        if (_tag == "SetTape")
        {
            SetTape(_result);
        }
        else if (_tag == "SetPump")
        {
            SetPump(_result);
        }
        else if (_tag == "MaxAir")
        {
            // _result is not checked for MaxAir; any MaxAir event triggers the swap.
            ChangeFloatUpScreen();
        }
    }

    /// <summary>
    /// ガムテいじいじした時に呼ばれる。
    /// </summary>
    /// <param name="_result">This is result.</param>
    private void SetTape(bool _result)
    {
        // A false result leaves the flag untouched, and no code here clears either flag.
        if (!_result)
        {
            return;
        }
        flag |= StageFlag.isSetTape;
    }

    /// <summary>
    /// 空気入れいじいじした時に呼ばれる。
    /// </summary>
    /// <param name="_result">This is result.</param>
    private void SetPump(bool _result)
    {
        if (!_result)
        {
            return;
        }
        flag |= StageFlag.isSetPump;
    }

    /// <summary>
    /// 浮き輪のアップ絵を膨らんだ状態に切り替える処理。
    /// </summary>
    private void ChangeFloatUpScreen()
    {
        UpScreen.HideAllUpScreen();
        ItemManager.ChangeItemState("g_st5_float_1", "g_st5_float_2");
        UpScreen.ShowItemUpScreen("g_st5_float_2");
        // Enabling the trigger collider here is what lets the inflated float be placed through
        // SetFloatOnWater.
        ActiveExtention.ColliderOn(floatTrigger);
    }

    /// <summary>
    /// 浮き輪をステージに置いて止水する。
    /// </summary>
    /// <param name="_hit">This is hit.</param>
    private void SetFloatOnWater(Transform _hit)
    {
        if (!ItemManager.UseItemCheck("g_st5_float_2", false))
        {
            return;
        }

        ItemManager.UseItemViewDisable("g_st5_float_2");
        // Hiding the tapped trigger after placing the float stops a second placement.
        ActiveExtention.SetActive(_hit, false);
        ActiveExtention.SetActive(floats[0], true);
        SerifGenta5.StartFloatEvent();
    }

    /// <summary>
    /// 浮き輪を割る。
    /// </summary>
    public void BreakFloat()
    {
        // Started by name, so renaming Flush breaks this call without a compile error.
        StartCoroutine("Flush");
    }

    /// <summary>
    /// 浮き輪を割る演出１
    /// </summary>
    IEnumerator Flush()
    {
        // Yields on the 0.4 s fade-in. The 0.2 s fade-out started next is not waited on before
        // Flush2 begins its own 0.2 s fade-in and then swaps the floats.
        yield return CameraFade.Start(CameraFade.Mode.In, 0.4f);
        CameraFade.Start(CameraFade.Mode.Out, 0.2f);
        StartCoroutine("Flush2");
    }

    /// <summary>
    /// 浮き輪を割る演出２
    /// </summary>
    IEnumerator Flush2()
    {
        yield return CameraFade.Start(CameraFade.Mode.In, 0.2f);
        ActiveExtention.SetActive(floats[0], false);
        ActiveExtention.SetActive(floats[1], true);
        CameraFade.Start(CameraFade.Mode.Out, 0.1f);
    }

    /// <summary>
    /// 浮き輪が割れたときにトリガーを再度オンにする
    /// </summary>
    private void FloatTriggerOn()
    {
        ActiveExtention.ColliderOn(floatTrigger);
    }

    /// <summary>
    /// 浮き輪のトリガーを一時的にオフにする。
    /// </summary>
    private void FloatTriggerOff()
    {
        ActiveExtention.ColliderOff(floatTrigger);
    }

    /// <summary>
    /// 割ったことで部屋に水が流れる処理
    /// </summary>
    private void FlowRoomWater()
    {
        roomWater.PlayForward();
        dust.PlayForward();
    }

    public void FadeOutRoomWater()
    {
        // Needs a TweenAlpha on the same object as roomWater.
        roomWater.GetComponent<TweenAlpha>().PlayForward();
    }

    /// <summary>
    /// 割ったことで部屋に水が流れる処理
    /// </summary>
    protected override void OpenDoor()
    {
        // Checked before base.OpenDoor runs, so the water and dust start only if the door was
        // still restricted at that moment.
        if (door.IsRestriction)
        {
            FlowRoomWater();
        }
        base.OpenDoor();
    }

    /// <summary>
    /// ステージの扉を開けることが可能かどうか決める。
    /// </summary>
    public void DoorLockOff()
    {
        // The key must be in use; it is hidden from the item view before the restriction is
        // lifted.
        if (!ItemManager.UseItemCheck("ItemKey", false))
        {
            return;
        }
        ItemManager.UseItemViewDisable("ItemKey");
        door.RestrictionOff();
    }
}
