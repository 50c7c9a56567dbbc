/*
 * Shows floating damage text on screen using pooled text objects, then raises and fades it and
 * returns the objects to the pool. Popup limits how many animations run at once through the shared
 * count and starts Execute as a coroutine. Execute lowers count when it ends, and Init resets it.
 * In per-character mode each character gets its own pooled object placed relative to the first
 * one, and only the first one is moved during the rise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/******************************************
 ダメージ文字のクラス
******************************************/

public class PopupDamageGen : BaseObject
{
    [SerializeField]
    GameObject textobj;

    /// <summary>
    /// Number of Execute coroutines still running; Popup starts no new one once this reaches 20.
    /// </summary>
    private int count;

    private bool loop=true;

    public void Init()
    {
        count = 0;
    }

    public void Popup(Vector2 screenpos, string text,bool onestr = true,float scale=1.0f)
    {
        // Requests past 20 running popups are dropped silently, not queued.
        if (count < 20)
        {
            count++;
            StartCoroutine(Execute(screenpos, text, onestr,scale));
        }
    }

    IEnumerator Execute(Vector2 screenpos, string text, bool onestr,float scale)
    {
        var texts = new List<NumberTextScript>();
        var strs = text;

        Transform target = null;
        if (onestr)
        {
            for (int i = 0; i < strs.Length; i++)
            {
                var t = ObjectPool.GetGameObject(textobj).GetComponent<NumberTextScript>();
                var scales = Vector3.zero;
                // Only the first character is placed at screenpos under this object. Each later
                // one is given the first character's transform and an offset of Width times its
                // index to the right.
                if (i == 0)
                {
                    target = t.CacheTransform;
                    t.SetTransForm(CacheTransform, screenpos);
                }
                else t.SetTransForm(target, scales + Vector3.right * t.Width * i);
                t.Text = strs[i].ToString();
                texts.Add(t);
                yield return new WaitForSeconds(0.03f);
            }

            // Waits until every character object reports IsFinish before the shared rise and fade
            // begin.
            while (!texts.TrueForAll(t => t.IsFinish))
                yield return null;
        }
        else
        {
            var t = ObjectPool.GetGameObject(textobj).GetComponent<NumberTextScript>();
            t.SetTransForm(CacheTransform, Vector3.zero);
            var tempscale = Vector3.one* scale;
            tempscale.z = 1.0f;
            t.LocalScale = tempscale;
            t.Text = text;
            texts.Add(t);
        }
        yield return new WaitForSeconds(0.1f);
        var starttime = Time.timeSinceLevelLoad;
        var interval = 0.5f;
        var diff = Time.timeSinceLevelLoad - starttime;
        // The rise aims 256 units above the start. Moving dist per second gives about 256 units
        // per second of frame time.
        var targetpos = texts[0].LocalPosition + Vector3.up * 256.0f;
        var dist = Vector3.Distance(targetpos, texts[0].LocalPosition);
        while (diff <= interval)
        {
            texts[0].LocalPosition += Vector3.up * Time.deltaTime * dist;
            var distance = Vector3.Distance(targetpos, texts[0].LocalPosition);

            // Elapsed time and alpha are updated only while at least 35% of the 256-unit rise
            // remains.
            if ((distance / dist) >= 0.35f)
            {
                diff = Time.timeSinceLevelLoad - starttime;

                
                for (int i = 0; i < texts.Count; i++)
                {
                    // Alpha goes linearly from 1 to 0 over interval; at diff 0.25 of 0.5 it is
                    // 0.5.
                    var alpha = Mathf.Lerp(1.0f, 0, diff / interval);
                    texts[i].Alpha = alpha;
                }
                

            }

            yield return null;
        }

        for (int i = 0; i < texts.Count; i++)
        {
            ObjectPool.ReleaseGameObject(texts[i].CacheGameObject, false);
            if (i >= 1)
                texts[i].Parent = CacheTransform;
        }
        texts.Clear();
        // Guarded so that a count reset by Init while popups still run cannot go below zero.
        if (count > 0)
            count--;
    }
}
