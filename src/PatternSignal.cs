/*
 * Cycles a SpriteRenderer through the sprite list with Invoke: each sprite stays for 表示時間, and
 * after the last one it waits 待機時間 before restarting at index 0. Setting playOrStop cancels any
 * pending Invoke; 再生 restarts from the first sprite, and 停止 leaves the current sprite shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class PatternSignal : MonoBehaviour {

    public enum PlayOrStop
    {
        再生,
        停止
    }
    [SerializeField]
    PlayOrStop シグナル表示;

    [SerializeField]
    List<Sprite> sprite = new List<Sprite>();
    public PlayOrStop playOrStop
    {
        get { return シグナル表示; }
        set
        {
            シグナル表示 = value;
            CancelInvoke("Signal");
            if(value==PlayOrStop.再生)
            {
                count = 0;
                Signal();
            }
        }
    }
    SpriteRenderer image;
    [SerializeField]
    float 表示時間;
    [SerializeField]
    float 待機時間;
    int count;
    void Start()
    {
        image = GetComponent<SpriteRenderer>();
        PlaySignal();

    }

    void Signal()
    {
        if (シグナル表示 == PlayOrStop.停止) return;
        image.sprite = sprite[count];
        // The last sprite stays for 待機時間 instead of 表示時間, because ResetSequence schedules the next
        // call.
        if (count == sprite.Count-1)
        {
            ResetSequence();
        }
        else
        {
            count += 1;
            Invoke("Signal", 表示時間);
        }
    }
    void ResetSequence()
    {
        count = 0;
        Invoke("Signal", 待機時間);
    }
    public void PlaySignal()
    {
        playOrStop = PlayOrStop.再生;
    }
    public void StopSignal()
    {
        playOrStop = PlayOrStop.停止;
    }
}
