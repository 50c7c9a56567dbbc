/*
 * Counts pump strokes on the float up-screen and reports a fully inflated float to the active
 * stage manager. Start saves the normal sprite and hooks PumpUpdate into the shared PlayerAction
 * update delegate, so a countdown runs every frame until Compression unhooks it. PushingPump
 * counts strokes only after the Genta5Float reports the tape as set. Every fifth stroke calls
 * Compression, which unhooks the update and sends "MaxAir" through the GameManager. The countdown
 * drains at half speed; when it passes -0.05 it lowers airPressure by one, never below zero, and
 * restarts from startTime.
 */
using UnityEngine;
using EscapeGameData;

public class FloatPump : MonoBehaviour
{
    [SerializeField]
    private Genta5Float genta5Float;
    [SerializeField]
    private float startTime;
    /// <summary>
    /// Time left before the next decompression step; TimerInit resets it to startTime.
    /// </summary>
    private float countDownTimer;

    /// <summary>
    /// DeCompression keeps this at zero or above.
    /// </summary>
    private int airPressure = 0;

    /// <summary>
    /// 空気入れで上下に動かすごとにカウントする
    /// </summary>
    private int pushCount = 0;

    [SerializeField]
    private UI2DSprite itemFloat;

    private Sprite originFloat;

    [SerializeField]
    private Sprite swellFloat;

    // Use this for initialization
    private void Start()
    {
        TimerInit();
        // Saved here so SwellMotion can put the normal sprite back after its 0.2 s swap.
        originFloat = itemFloat.sprite2D;

        Singleton<EscapeGame>.Instance.PlayerAction.updateDelegate += PumpUpdate;
    }

    /// <summary>
    /// 空気入れ用のアップデート
    /// </summary>
    private void PumpUpdate()
    {
        CountDownTime();
    }

    /// <summary>
    /// タイマーの初期化
    /// </summary>
    private void TimerInit()
    {
        countDownTimer = startTime;
    }

    /// <summary>
    /// フレーム単位で撮られる減圧
    /// </summary>
    private void CountDownTime()
    {
        // Halving deltaTime makes the timer fall by one unit every two real seconds. With
        // startTime 3 it has to drop 3.05 units to pass -0.05, so a step happens about every 6.1
        // s.
        countDownTimer -= Time.deltaTime / 2f;
        if (countDownTimer <= -0.05)
        {
            DeCompression();
            TimerInit();
        }
    }

    /// <summary>
    /// 空気入れを押したときに呼ぶ
    /// </summary>
    public void PushingPump()
    {
        // Strokes made before the tape is set are dropped and do not count.
        if (!genta5Float.IsSetTape)
        {
            return;
        }

        PushCount();
    }

    /// <summary>
    /// 空気入れを押した数を取り、
    /// 規定数以上だったら加圧処理を行う
    /// </summary>
    private void PushCount()
    {
        pushCount++;
        // Example: the fifth accepted call makes pushCount 5, resets it to 0 and compresses, so
        // Compression fires once per five accepted strokes.
        if (pushCount >= 5)
        {
            pushCount = 0;
            Compression();
        }
    }

    /// <summary>
    /// 空気圧を加える行い、
    /// アップデートを解除する処理を行う
    /// </summary>
    private void Compression()
    {
        Singleton<EscapeGame>.Instance.PlayerAction.updateDelegate -= PumpUpdate;
        SendEvent();
    }

    /// <summary>
    /// 膨らんだ浮き輪の圧迫感を演出させるため、
    /// 浮き輪をダランとさせる。
    /// </summary>
    private void SwellMotion()
    {
        itemFloat.sprite2D = swellFloat;
        // Shows the swollen sprite for 0.2 s, then the delayed callback puts back the sprite saved
        // in Start.
        CoroutineCommon.CallWaitForSeconds(0.2f, () =>
        {
            itemFloat.sprite2D = originFloat;
        });
    }

    /// <summary>
    /// 浮き輪の空気を減らす処理
    /// </summary>
    private void DeCompression()
    {
        if (airPressure <= 0)
        {
            return;
        }

        airPressure--;
    }

    /// <summary>
    /// 膨らみきったことを信号として送り、
    /// アップの終了を行う
    /// </summary>
    private void SendEvent()
    {
        Singleton<EscapeGame>.Instance.GameManager.ReceiveEventResult("MaxAir", true);
    }
}
