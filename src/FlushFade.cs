/*
 * Runs MyEffect.AlphaFade over the assigned sprites as a coroutine on this object; its completion
 * callback deactivates each sprite that is still active.
 */
using UnityEngine;
using System.Collections;

public class FlushFade : MonoBehaviour
{
    // フェードするスプライト
    [SerializeField]
    private SpriteRenderer[] badSprite;

    public void FadeSprite()
    {
        IEnumerator corotine = MyEffect.AlphaFade(badSprite, 3, 0, () =>
        {
            for (int i = 0; i < badSprite.Length; i++)
            {
                if (badSprite[i].ActiveSelf())
                {
                    badSprite[i].SetActive(false);
                }
            }
        });
        StartCoroutine(corotine);
    }
}
