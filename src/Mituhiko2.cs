/*
 * Stage manager for a barrier puzzle driven by two flags. Caster's "SpinBolt" event sets
 * isSpinBolt, and picking up the chair sets isGetChair; only with both set can the mini shelf be
 * dragged. Placing the chair clears isGetChair and locks the shelf again. The bar becomes gettable
 * only when the shelf sits at x >= 4.1 with the chair placed. With the bar held, tapping spikes
 * removes them one at a time, hides each plate once its last spike is gone, and unlocks the door
 * when none remain.
 */
using UnityEngine;
using System.Collections.Generic;
using EscapeGameData;

public class Mituhiko2 : GameManager {

    [System.Flags]
    enum StageFlag {
        none = 0,
        isSpinBolt = 1,
        isGetChair = 2,
    }
    StageFlag flag;

    SerifMituhiko2 SerifMituhiko2 { get; set; }

    [SerializeField]
    ItemZoomPoint chair;
    [SerializeField]
    DrugAction minishelf;
    [SerializeField]
    ZoomPoint shelfBottom;
    [SerializeField]
    GameObject setChairCollider;
    [SerializeField]
    ItemZoomPoint bar;
    /// <summary>
    /// Filled in Start from barrier's children matching these prefixes. Spikes are removed from
    /// spiks as they are pulled, so its count decides the unlock.
    /// </summary>
    List<SpriteRenderer> plats = new List<SpriteRenderer>();
    List<SpriteRenderer> spiks = new List<SpriteRenderer>();
    [SerializeField]
    Transform barrier;


    // Use this for initialization
    protected override void Start() {

        EscapeGame.Instance.GameManager = this;
        SerifMituhiko2 = GetComponent<SerifMituhiko2>();
        base.Start();
        GetPlateObject();
        GetSpikeObject();



    }


    void GetPlateObject() {
        plats = barrier.GetOptionalChildren<SpriteRenderer>("a_st2_plate_", true);

    }
    void GetSpikeObject() {
        spiks = barrier.GetOptionalChildren<SpriteRenderer>("m_st2_spike_", true);
    }

    //何をタップしたか
    protected override void TouchAction(Transform _hit) {
        //タップした当たり判定の名前
        string name = _hit.name;

        if (name == "BG_m_st2_chair_1") {
            GetChiar();
        } else if (name == "SetChair") {
            SetChair();
        } else if (name.Contains("m_st2_spike_")) {
            RemoveSpike(_hit);
        }

    }




    public override void ReceiveEventResult(string _tag, bool _result) {

        // A SpinBolt event with a false result is ignored; BoltSerif plays whatever _result is.
        if (_tag == "SpinBolt" && _result != false) {
            ReceiveSpinBoltEvent();
        } else if (_tag == "BoltSerif") {
            //ファイルから会話セリフをロードして登録
            SerifMituhiko2.BoltSerif(); ;
        }
    }

    void RemoveSpike(Transform _hit) {

        //使用可能なアイテムを扱う場合、enumを使って片隅に入れて置いたほうが認識しやすい             
        if (!ItemManager.UseItemCheck("m_st2_bar", false)) {//使用可能なアイテムでないならreturn
            SerifMituhiko2.TapPlateSerif();
            return;
        }

        _hit.SetActive(false);
        string hitName = _hit.name;
        // The tapped spike is looked up by its exact name and dropped from spiks before
        // RemovePlate checks whether others on the same plate remain.
        SpriteRenderer deleteSpike = spiks.SearchList(hitName);
        spiks.Remove(deleteSpike);
        RemovePlate(_hit);
        DestroyDriver();
    }

    void RemovePlate(Transform _hit) {
        string headWord = "m_st2_spike_";
        // The plate number is the first character after the prefix. For example, "m_st2_spike_3b"
        // becomes "3b" and then "3", so the plate stays up while any spike matching
        // "m_st2_spike_3" remains.
        string plateNum = _hit.name.Replace(headWord, string.Empty).Substring(0, 1);
        string spikeName = PublicMethod.StringBuild(headWord, plateNum);
        if (IsExistenceSpike(spikeName)) {
            return;
        }
        string plateName = PublicMethod.StringBuild("a_st2_plate_", plateNum);

        SpriteRenderer hitPlate = plats.SearchList(plateName);
        hitPlate.Hide();

    }

    bool IsExistenceSpike(string _name) {

        SpriteRenderer spike = spiks.ContainList(_name);
        return spike != null;
    }


    //スパイクを全部消したらドアのロックを解除
    void DestroyDriver() {

        var isEmpty = spiks.Count == 0;
        if (isEmpty) {
            ItemManager.UseItemViewDisable("m_st2_bar");
            DoorLockOff();
        }
    }



    void SetChair() {

        //判定範囲指定
        Vector3 barrierPos = minishelf.transform.localPosition;
        // The chair can be set only with the shelf's local x at most 1.62 or at least 4.1. At x =
        // 3.0 the tap just logs and returns.
        bool isErea = barrierPos.x <= 1.62f || barrierPos.x >= 4.1f;

        if (!isErea) {
            Debug.Log("tanaga zyamade okenai !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            return;
        }
        if (!ItemManager.UseItemCheck("m_st2_chair_2", false)) {
            return;
        }

        ItemManager.UseItemViewDisable("m_st2_chair_2");

        chair.SetActive(true);
        setChairCollider.ColliderOff();

        //ドラッグを制限する
        DrugRestrictionOn();
        // Clearing isGetChair here means DrugRestrictionOff refuses to free the shelf again until
        // the chair is picked up anew.
        flag &= ~StageFlag.isGetChair;
        GetBarRestrictionOff();
    }

    void GetBarRestrictionOff() {
        Vector3 barrierPos = minishelf.transform.localPosition;
        // With the shelf at x = 4.5 and the chair placed, the bar's restrictions are lifted. At x
        // = 1.0 the chair still goes down, but the bar stays locked.
        var parameta = barrierPos.x >= 4.1f && !flag.HasFlag(StageFlag.isGetChair);
        if (!parameta)
            return;
        bar.UpRestrictionOff();
        bar.ItemGetRestrictionOff();

    }
    void GetBarRestrictionOn() {

        bar.UpRestrictionOn();
        bar.ItemGetRestrictionOn();

    }

    void GetChiar() {
        flag |= StageFlag.isGetChair;

        //ドラッグの制限を解除
        DrugRestrictionOff();
        GetBarRestrictionOn();
        setChairCollider.ColliderOn();
    }


    void ReceiveSpinBoltEvent() {

        flag |= StageFlag.isSpinBolt;

        //ドラッグの制限を解除
        DrugRestrictionOff();

    }
    void DrugRestrictionOff() {
        if (!flag.HasFlag(StageFlag.isSpinBolt) || !flag.HasFlag(StageFlag.isGetChair))
            return;
        minishelf.DrugClamp = DrugAction.DragClamp.x_y軸;
        shelfBottom.ColliderOff();
    }
    void DrugRestrictionOn() {
        minishelf.DrugClamp = DrugAction.DragClamp.不許可;
    }

    //ドアロックの解除
    public void DoorLockOff() {
        setChairCollider.SetActive(false);
        door.RestrictionOff();
    }

}
