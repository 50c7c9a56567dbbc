/*
 * Runs a keypad stage whose clue is a melody. Tapping the piano mark swaps its sprite, plays the
 * mark animation and the melody, and turns all filters on. One second later, ReStoreMarkSprite
 * restores the sprite and, until the memo is obtained, starts the memo conversation, which calls
 * GetSoundMemo through the serif component. A correct keypad answer lifts the door restriction.
 */
using System;
using UnityEngine;
using EscapeGameData;


/// <summary>
/// 3Dオブジェクトのマーク(マーク1)をタッチ
/// ピアノの音が鳴って、音をメモ出来ることがわかる
/// </summary>
public class Charges2 : GameManager {
    [Flags]
    enum StageFlag {
        none = 0,
        isGetMemo = 1 << 0,

    }
    /// <summary>
    /// Holds isGetMemo, which only GetSoundMemo sets and which is read when the mark sprite is
    /// restored.
    /// </summary>
    StageFlag flag;
    [SerializeField]
    private ItemZoomPoint itemMemo;
    [SerializeField]
    private Animation soundMark;
    [SerializeField]
    private TapSerifPoint pianoSerif;
    private SpriteRenderer pianoMark;
    /// <summary>
    /// Captured in Start so the pushed sprite can be undone afterwards.
    /// </summary>
    private Sprite originPianoSprite;
    [SerializeField]
    Sprite pushPianoMark;
    SerifCharges2 SerifCharges2 { get; set; }
    protected override void Start() {
        Singleton<EscapeGame>.Instance.GameManager = this;
        this.SerifCharges2 = GetComponent<SerifCharges2>();
        base.Start();
        pianoMark = pianoSerif.GetComponent<SpriteRenderer>();
        originPianoSprite = pianoMark.sprite;
    }
    protected override void TouchAction(Transform _hit) {
        if (_hit.name == "st32_btn_off") ChangePianoSprite();
    }

    public override void ReceiveEventResult(string _tag, bool _result) {
    }
    public override void GetAnswerWithTenkey(bool _result) {
        if (_result)
            CaseMatch();
        else
            CaseUnMatch();

    }

    void CaseMatch() {
        this.SerifCharges2.MatchSerif();
        DoorLockOff();
    }

    void CaseUnMatch() {
        this.SerifCharges2.UnMatchSerif();
        UnMatchAnswer();

    }
    void ChangePianoSprite() {
        UiManager.AllFilterOn();
        pianoMark.sprite = pushPianoMark;
        PlaySound();
        // Invoke works by method name, and the filters stay on until the restore runs.
        this.Invoke("ReStoreMarkSprite", 1);

    }
    /// <summary>
    /// Both guards stop a repeated tap from restarting the animation or overlapping the melody.
    /// </summary>
    void PlaySound() {
        if (soundMark.isPlaying) return;
        soundMark.Play();
        if (AudioController.IsPlaying("ラソソラシ")) return;
        AudioController.Play("ラソソラシ");

    }
    void ReStoreMarkSprite() {
        pianoMark.sprite = originPianoSprite;
        // Once the memo is held, only the filters are cleared; before that, the memo event runs,
        // which turns off the tap point's own line and only the UI filter.
        if (flag.HasFlag(StageFlag.isGetMemo)) {
            UiManager.AllFilterOff();
        } else {
            SoundMemoEvent();

        }
    }
    void SoundMemoEvent() {
        if (flag.HasFlag(StageFlag.isGetMemo)) return;
        CallSoundMemoEventSerif();
        pianoSerif.SerifSwitchOff();
        UiManager.UIFilterOff();

    }
    void CallSoundMemoEventSerif() {
        this.SerifCharges2.SoundMemoEvent();
    }
    /// <summary>
    /// Called from the conversation's event table; the flag is set first so later taps skip the
    /// event.
    /// </summary>
    public void GetSoundMemo() {
        flag |= StageFlag.isGetMemo;
        itemMemo.CallItemGetFunction();
    }
    void PlayPianoSound() {

    }
    public void DoorLockOff() {
        door.RestrictionOff();
    }
}
