/*
 * Controls a door whose opening and closing motion is a TweenPosition on the same object. The door
 * starts closed. Open works only when the stage state allows it; it then plays the material's
 * sound, turns on all UIManager filters and plays the tween forward. Close plays the tween back
 * and locks the door again, so RestrictionOff must run before the next Open. FlushClose snaps the
 * door shut with no sound and leaves the lock state unchanged.
 */
using UnityEngine;
using EscapeGameData;

public class Door : MonoBehaviour
{
    /// <summary>
    /// ドアの材質のタイプ
    /// </summary>
    [System.Flags]
    private enum MaterialOfDoor
    {
        木製,
        金属製
    }

    [SerializeField]
    private MaterialOfDoor 材質;

    [SerializeField]
    private SpriteRenderer door;

    // サウンドを使用するか
    [Space(10), SerializeField]
    private IsPlaySound ドアが開く時の音を;

    [SerializeField]
    private IsPlaySound ドアが開かない時の音を;

    private TweenPosition doorTween;

    public TweenPosition DoorTween
    {
        get
        {
            return doorTween;
        }
    }

    [Space(10), SerializeField]
    private tk2dSprite doorLamp;

    /// <summary>
    /// ステージ状態
    /// </summary>
    private enum StageState
    {
        戸開き不可,
        戸開き可
    }

    /// <summary>
    /// 戸開き判定するもの
    /// </summary>
    [SerializeField]
    private StageState stageState;

    /// <summary>
    /// ドアが開けるか
    /// </summary>
    public bool IsRestriction
    {
        get
        {
            // True means the door may open; besides the Inspector value, only RestrictionOff sets
            // this state, while Close and RestrictionOn clear it.
            return stageState == StageState.戸開き可;
        }

    } 


    private void Awake()
    {
        DoorInit();
    }

    /// <summary>
    /// 空け閉めの初期化
    /// </summary>
    private void DoorInit()
    {
        doorTween = GetComponent<TweenPosition>();
        if (doorTween != null)
        {
            // The tween length comes from the saved open_door_duration preference, or 1.5 seconds
            // when none is stored.
            float duration = PlayerPrefs.GetFloat("open_door_duration", 1.5f);
            doorTween.duration = duration;
        }
    }

    /// <summary>
    /// ドアを開く
    /// </summary>
    public void Open()
    {
        // ドアが開いているならドアは開かれない
        if (IsOpenDoor)
        {
            return;
        }

        // もしドアが開かれていないなら警告音を出して開けない
        if (stageState == StageState.戸開き不可)
        {
            // A refused open plays only the not-open sound and leaves every state untouched.
            NotOpenDoorSE();
            return;
        }

        // ドアがあかれたときの音
        DoorSE();
        // ドアすべてのフィルターをオン
        FillterOn();

        doorTween.PlayForward();

        // ドアは開かれている
        IsOpenDoor = true;
    }

    /// <summary>
    /// 閉める
    /// </summary>
    public void Close()
    {
        if (!IsOpenDoor)
        {
            return;
        }

        DoorSE();
        doorTween.PlayReverse();
        // Closing relocks the door but does not change the lamp sprite.
        stageState = StageState.戸開き不可;
        IsOpenDoor = false;
    }

    /// <summary>
    /// Se音を鳴らす
    /// </summary>
    public void DoorSE()
    {
        // The open-sound setting also governs Close, which plays the same clip as opening.
        if (ドアが開く時の音を == IsPlaySound.再生しない)
        {
            return;
        }

        if (材質 == MaterialOfDoor.木製)
        {
            AudioController.Play("door_open");
        }
        else if (材質 == MaterialOfDoor.金属製)
        {
            AudioController.Play("irondoor_open");
        }
    }


    /// <summary>
    /// 開かない音
    /// </summary>
    public void NotOpenDoorSE()
    {
        if (ドアが開かない時の音を == IsPlaySound.再生しない)
        {
            return;
        }

        if(材質 == MaterialOfDoor.木製)
        {
            AudioController.Play("door_not_open");
        }
        else if (材質 == MaterialOfDoor.金属製)
        {
            AudioController.Play("irondoor_not_open");
        }
    }


    /// <summary>
    /// ドアを一瞬で閉じた状態に戻す
    /// </summary>
    public void FlushClose()
    {
        if (!IsOpenDoor)
        {
            return;
        }
        // Moving to the tween's start position and resetting the tween leaves the door shut and
        // ready for the next PlayForward.
        transform.localPosition = doorTween.from;
        doorTween.ResetToBeginning();
        IsOpenDoor = false;
    }

    /// <summary>
    /// ドアすべてのフィルターをオンにする
    /// </summary>
    private void FillterOn()
    {
        Singleton<EscapeGame>.Instance.UIManager.AllFilterOn();
    }

    /// <summary>
    /// ドアすべてのフィルターをオフにする
    /// </summary>
    public void FillterOff()
    {
        Singleton<EscapeGame>.Instance.UIManager.AllFilterOff();
    }

    /// <summary>
    /// ドアを開けれるようにする
    /// </summary>
    public void RestrictionOff()
    {
        // The lamp sprite changes together with the state, so the door shows whether it can open.
        stageState = StageState.戸開き可;
        doorLamp.SetSprite("bg_lamp_open");
    }

    /// <summary>
    /// ドアを開けれないようにする制限がかかる
    /// </summary>
    public void RestrictionOn()
    {
        stageState = StageState.戸開き不可;
        doorLamp.SetSprite("bg_lamp_error");
    }

    /// <summary>
    /// ドアが開いているか
    /// </summary>
    public bool IsOpenDoor
    {
        get;
        private set;
    }
}
