/*
 * Stage-six manager with a hint for where the food box is and a light ending. Tapping "Panel" on a
 * mouse-down frame turns the screen point into world space, scales it by 100 and compares it with
 * the box position scaled the same way. The difference is sorted into a Distance and a Direction,
 * and a hint line plays. An "EatFood" event closes the up-screen after 0.5 s. After 0.3 s more the
 * light turns on and widens each frame until 115 degrees, then the black panel fades.
 */
using UnityEngine;
using EscapeGameData;
using System;

public class Genta6 : GameManager
{
    [FlagsAttribute]
    private enum StageFlag
    {
        none = 0,

        /// <summary>
        /// 最後のうな重アップ以外操作を触らず過ごした時用のチェックフラグ
        /// </summary>
        isHit = 1 << 0,
    }

    private StageFlag flag;

    public enum Distance
    {
        近距離,
        中距離,
        遠距離,
    }

    /// <summary>
    /// Left unchanged when the offset is 10 or less.
    /// </summary>
    public Distance distance { get; set; }

    public enum Direction
    {
        右,
        左,
        上,
        下,
        右上,
        右下,
        左上,
        左下,
    }

    /// <summary>
    /// Left unchanged when the offset lies within 30 horizontally and 20 vertically.
    /// </summary>
    public Direction objDirection;

    [SerializeField]
    private ItemZoomPoint foodBox;

    private Vector3 boxPostion;
    private Vector3 touchPosition;

    private Vector3 DifPosition { get; set; }

    [SerializeField]
    private Light light;

    [SerializeField]
    private TweenAlpha blackPanel;

    public TweenAlpha BlackPanel
    {
        get
        {
            return blackPanel;
        }
    }

    private SerifGenta6 SerifGenta6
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
        SerifGenta6 = GetComponent<SerifGenta6>();

        base.Start();
        // Scaled by 100 to match touchPosition, so DifPosition uses the same units; read once,
        // after base.Start.
        boxPostion = foodBox.transform.position * 100;
    }

    protected override void TouchAction(Transform _hit)
    {
        if (_hit.name == "Panel")
        {
            GetTouchedPosition();
        }
        else if (_hit.name == "BG_g_st1_box_ss")
        {
            HitSerif();
        }
    }

    public override void TouchAction2D(Transform _hit)
    {
    }

    public override void ReceiveEventResult(string _tag, bool _result)
    {
        if (_tag == "RemoveCover" && _result)
        {
            UpScreen.ItemUpParent.GetComponentInChildren<FoodBox>(true).RemoveCover();
        }
        else if (_tag == "EatFood")
        {
            if (_result)
            {
                Invoke("UpClose", 0.5f);
            }
        }
    }

    /// <summary>
    /// 何もせずスロットを触っていた時の台詞呼び処理
    /// </summary>
    private void HitSerif()
    {
        // When the box up-screen is not restricted, the black panel collider is turned off and the
        // food line plays.
        if (!foodBox.IsUpRestriction)
        {
            ActiveExtention.ColliderOff(blackPanel);
            SerifGenta6.FoodSerif();
        }

        // Runs on every box tap whatever the branch above did; the flag makes the hit line and the
        // delayed RestrictionOff happen only once.
        bool isHit = MyExtention.HasFlag(flag, StageFlag.isHit);
        if (isHit)
        {
            return;
        }

        flag |= StageFlag.isHit;
        SerifGenta6.HitSerif();
        // Called by name after 0.8 s; renaming RestrictionOff would break this without a compile
        // error.
        Invoke("RestrictionOff", 0.8f);
    }

    private void RestrictionOff()
    {
        foodBox.UpRestrictionOff();
        foodBox.ItemGetRestrictionOff();
    }

    //	マウス座標を出してマウスでタッチしたら座標を出すようにした
    /// <summary>
    /// 触った場所の座標を取得する処理
    /// </summary>
    private void GetTouchedPosition()
    {
        // Only the frame of a mouse-down counts; a Panel tap handled on any other frame does
        // nothing.
        if (Input.GetMouseButtonDown(0))
        {
            touchPosition = PlayerAction.Tk2dCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition) * 100;
            CulucurateDifPosition();
        }
    }

    /// <summary>
    /// うな重の座標と画面がタッチしてきた座標を元に、
    /// うな重の座標を割り出す。
    /// </summary>
    private void CulucurateDifPosition()
    {
        // Example: box at world (1.0, 0.5) gives boxPostion (100, 50); a touch at world (2.5, 0.5)
        // gives (250, 50), so DifPosition is (150, 0).
        DifPosition = touchPosition - boxPostion;
        JudgeDistance();
    }

    /// <summary>
    /// 求めたうな重の座標を元に、
    /// うな重がどれだけ移動したかを判定する
    /// （近距離、中距離、遠距離）
    /// </summary>
    private void JudgeDistance()
    {
        // Measured in the scaled units; the example offset (150, 0) gives 150, which is 中距離.
        float Far = DifPosition.magnitude;

        // Bands: above 10 up to 90 inclusive is near, above 90 up to 180 is middle, and above 180
        // is long.
        bool Near = Far > 10 && Far <= 90;
        bool Middle = Far > 90 && Far <= 180;
        bool Long = Far > 180;

        if (Near)
        {
            distance = Distance.近距離;
        }
        else if (Middle)
        {
            distance = Distance.中距離;
        }
        else if (Long)
        {
            distance = Distance.遠距離;
        }

        JudgeDirection();
    }

    /// <summary>
    /// 求めたうな重の座標を基準に、
    /// うな重がどの方向へと移動したか判定する
    /// </summary>
    private void JudgeDirection()
    {
        float vx = DifPosition.x;
        float vy = DifPosition.y;

        // Negative x maps to the 右 values and positive x to the 左 values; negative y maps to 上.
        // The example (150, 0) sets only Right and gives 左.
        bool Left = vx < -30;
        bool Right = vx > 30;
        bool Upper = vy < -20;
        bool Lower = vy > 20;

        if (Left && !Upper && !Lower)
        {
            objDirection = Direction.右;
        }
        else if (Right && !Upper && !Lower)
        {
            objDirection = Direction.左;
        }
        else if (Upper && !Left && !Right)
        {
            objDirection = Direction.上;
        }
        else if (Lower && !Left && !Right)
        {
            objDirection = Direction.下;
        }
        else if (Left && Upper)
        {
            objDirection = Direction.右上;
        }
        else if (Left && Lower)
        {
            objDirection = Direction.右下;
        }
        else if (Right && Upper)
        {
            objDirection = Direction.左上;
        }
        else if (Right)
        {
            if (Lower)
            {
                objDirection = Direction.左下;
            }
        }
        // Plays even when neither distance nor objDirection was changed.
        SerifGenta6.HintSerif();
    }

    /// <summary>
    /// 時間差で呼ばれ、
    /// アップ画面を消してライトの演出を始める処理。
    /// </summary>
    private void UpClose()
    {
        // Runs 0.5 s after the EatFood event.
        ItemManager.UseItemViewDisable("g_st1_box_ss");
        UpScreen.HideItemUp();
        Invoke("LightIn", 0.3f);
    }

    private void LightIn()
    {
        // The filter stays on while the light widens and LightFade turns it off at the end.
        UiManager.AllFilterOn();
        light.enabled = true;
        PlayerAction.updateDelegate += LightFade;
    }

    private void LightFade()
    {
        // Widens by 40 degrees per second; from 35 degrees it reaches 115 after 2 s.
        light.spotAngle += Time.deltaTime * 40;
        if (light.spotAngle >= 115)
        {
            PanelFadeOut();
            // Unhooked as soon as the angle reaches 115, so the panel fade and filter removal run
            // once.
            PlayerAction.updateDelegate -= LightFade;
            UiManager.AllFilterOff();
        }
    }

    private void PanelFadeOut()
    {
        blackPanel.PlayForward();
    }

    public void DoorLockOff()
    {
        door.RestrictionOff();
    }
}
