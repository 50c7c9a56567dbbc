/*
 * Runs a shooting stage. With the bow selected, tapping targets records their indices, and after
 * three shots the sequence is compared in order with the answer list. A match drops the key, uses
 * up the bow and disables all targets; a mismatch clears the shots, replays the arrow tweens and
 * re-enables the targets. Tapping the door afterwards needs the key to lift its restriction.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using EscapeGameData;

public class Charges21 : GameManager {
    [Flags]
    enum StageFlag {
        none = 0,
        isTrueHit = 1 << 0,

    }
    StageFlag flag;
    [SerializeField]
    TweenPosition fallKey;
    [SerializeField]
    List<GameObject> targets = new List<GameObject>();
    [SerializeField]
    List<TweenAlpha> onTragetArrow = new List<TweenAlpha>();
    List<int> playerAnswer = new List<int>();
    [SerializeField]
    List<int> answer = new List<int>();

    SerifCharges21 SerifCharges21 { get; set; }

    // Use this for initialization
    protected override void Start() {

        Singleton<EscapeGame>.Instance.GameManager = this;

        this.SerifCharges21 = GetComponent<SerifCharges21>();
        base.Start();
    }

    protected override void TouchAction(Transform _hit) {

        if (_hit.name.Contains("Target")) Shoot(_hit);
        else if(_hit.name == "Door") DoorLockOff();
    }

    void RemoveFloorCover(Transform _hit) {
        _hit.SetActive(false);
    }

    void Shoot(Transform _hit) {

        if (!ItemManager.UseItemCheck("st51_yumi")) return;

        // Strips the prefix to get the index, so Target2 gives 2; that target's collider then goes
        // off so it cannot be shot twice.
        var num = int.Parse(_hit.name.Replace("Target", string.Empty));

        targets[num].ColliderOff();
        playerAnswer.Add(num);
        onTragetArrow[num].GetComponent<SpriteRenderer>().White();
        if (playerAnswer.Count >= 3) AnswerCheck();

    }

    void AnswerCheck() {
        // SequenceEqual checks both order and length, so shots 2, 0, 1 do not match an answer of
        // 0, 1, 2.
        bool result = playerAnswer.SequenceEqual(answer);

        if (result)
            CaseMatch();
        else
            CaseUnMatch();
    }

    void CaseMatch() {

        fallKey.PlayForward();
        ItemManager.UseItemViewDisable("st51_yumi");
        this.SerifCharges21.MatchSerif();
        targets.ForEach((t) => { t.ColliderOff(); });

    }

    void CaseUnMatch() {

        playerAnswer.Clear();

        onTragetArrow.ForEach((t) => { t.ResetToBeginning(); t.PlayForward(); });
        targets.ForEach((t) => { t.ColliderOn(); });

        this.SerifCharges21.UnMatchSerif();

        UnMatchAnswer();

    }


    void PlayFallKeyAnime() {

        if (flag.HasFlag(StageFlag.isTrueHit)) return;
        flag |= StageFlag.isTrueHit;

        fallKey.PlayForward();

    }


    public void DoorLockOff() {
        if (!ItemManager.UseItemCheck("ItemKey")) return;
        ItemManager.UseItemViewDisable("ItemKey");
        door.RestrictionOff();
    }
}
