/*
 * Stage manager that chains several steps through one flag field. A shake of the examiner,
 * reported as a true ten-key answer, swaps its sprite and makes the wall cover tappable. Removing
 * the cover sets isRemoveCover, which the goggle's condition delegate reads, and the hole's
 * condition requires the goggle item. The "removeHoleCover" event then hides the hole cover,
 * closes every up view and plays the water scale tween.
 */
using UnityEngine;
using EscapeGameData;

public class Mituhiko5 : GameManager {
    [System.Flags]
    public enum StageFlag {
        none = 0,
        isRemoveCover = 1,
        isMixLiquid = 1 << 1,
    }

    public StageFlag flag;

    SerifMituhiko5 SerifMituhiko5 { get; set; }

    [SerializeField]
    SpriteRenderer bgExminer;
    [SerializeField]
    Sprite afterSprite;


    [SerializeField]
    SpriteRenderer wallCover;
    [SerializeField]
    ItemZoomPoint goggle;

    [SerializeField]
    ZoomPoint hole;

    [SerializeField]
    SpriteRenderer bgHoleCover;

    [SerializeField]
    TweenScale water;

    protected override void Start() {

        EscapeGame.Instance.GameManager = this;
        SerifMituhiko5 = GetComponent<SerifMituhiko5>();
        base.Start();
        // Wired after base.Start, so later calls to these delegates read this stage's flag and
        // inventory.
        goggle.isTrueDelegate = GetGoggleCondition;
        hole.isTrueDelegate = RemoveHoleCoverCondition;
    }

    bool GetGoggleCondition() {
        return flag.HasFlag(StageFlag.isRemoveCover);
    }

    bool RemoveHoleCoverCondition() {

        // When the goggle is missing, the dialogue plays as a side effect and false is returned.
        bool result = ItemManager.UseItemCheck("k_st5_Goggle", false);

        if (!result) {
            SerifMituhiko5.CantSeeHoleCover();
        }
        return result;
    }

    protected override void TouchAction(Transform _hit) {
        string name = _hit.name;
        if (name == "g_st4_wall_lid") {
            RemoveWallCover();
        }

    }

    public override void ReceiveEventResult(string _tag, bool _result) {

        if (_tag == "removeHoleCover") {
            CaseRemoveFloorHoleCover();
        }
    }

    /// <summary>
    /// A false result does nothing in this stage.
    /// </summary>
    public override void GetAnswerWithTenkey(bool _result) {
        if (_result) {
            CaseMixture();
        }
    }

    void CaseMixture() {

        flag |= StageFlag.isMixLiquid;
        ChangeSpriteBgExminer();
    }

    void ChangeSpriteBgExminer() {
        bgExminer.sprite = afterSprite;
        bgExminer.ColliderOff();
        wallCover.ColliderOn();
        SerifMituhiko5.LiquidSerif();

    }

    void RemoveWallCover() {
        wallCover.SetActive(false);
        flag |= StageFlag.isRemoveCover;
    }

    void CaseRemoveFloorHoleCover() {
        //床の栓の蓋を消す
        bgHoleCover.Hide();
        //拡大画面を全部閉じる
        UpScreen.HideAllUpScreen();
        //ターゲットを消す 
        hole.ColliderOff();
        //スケールを替える
        ChangeWaterScale();
    }

    void ChangeWaterScale() {
        water.PlayForward();
    }

    //水を消す
    public void FadeOutWater() {
        // Expects a TweenAlpha on the same object as the water scale tween.
        TweenAlpha waterAlpha = water.GetComponent<TweenAlpha>();
        waterAlpha.PlayForward();

    }


    public void DoorLockOff() {
        door.RestrictionOff();
    }
}
