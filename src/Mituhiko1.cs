/*
 * Stage manager for a tub puzzle. Tapping "SetTarai" places the lid if the player holds
 * m_st1_tarai_3: the fire sprite is hidden, the cover is shown and the door unlocks. Without the
 * lid, a dialogue line plays instead. A "Combination" event result triggers its own line.
 */
using UnityEngine;
using EscapeGameData;

public class Mituhiko1 : GameManager {

    [System.Flags]
    enum StageFlag {
        none = 0,
        isHit = 1,//ターゲットをタップしたかどうか
    }

    StageFlag flag;

    SerifMituhiko1 SerifMituhiko1 { get; set; }

    [SerializeField]
    tk2dSprite fire;
    [SerializeField]
    SpriteRenderer cover;


    protected override void Start() {

        EscapeGame.Instance.GameManager = this;
        SerifMituhiko1 = GetComponent<SerifMituhiko1>();
        base.Start();
    }

    protected override void TouchAction(Transform _hit) {


        if (_hit.name == "SetTarai") {

            // Taps on the tub are ignored while door.IsRestriction is true.
            if (door.IsRestriction) {
                return;
            }

            PutOnCover();
        }



    }

    /// <summary>
    /// _result is not consulted, so any "Combination" event plays the line.
    /// </summary>
    public override void ReceiveEventResult(string _tag, bool _result) {

        if (_tag == "Combination") {
            SerifMituhiko1.CombinationSerif();
        }
    }

    //たらいにふたをしめる
    void PutOnCover() {
        //ふたを持っているか
        bool iscover = ItemManager.UseItemCheck("m_st1_tarai_3", false);

        if (iscover) {
            ItemManager.UseItemViewDisable("m_st1_tarai_3");
            fire.SetActive(false);
            cover.Show();
            DoorLockOff();

        } else {
            SerifMituhiko1.SoHot();
        }

    }

    //ドアの開放
    public void DoorLockOff() {

        door.RestrictionOff();
    }

}
