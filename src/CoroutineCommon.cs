/*
 * Gives static callers a place to run coroutines. The static constructor runs on first use of the
 * class and creates a persistent GameObject that carries the single instance. Every static method
 * starts or stops coroutines on that instance. The helpers wait one frame or a number of seconds
 * and then invoke an optional action.
 */
using UnityEngine;
using System.Collections;
using System;

public class CoroutineCommon : MonoBehaviour
{
    private static readonly CoroutineCommon instance;

    /// <summary>
    /// DontDestroyOnLoad keeps the host object alive across scene loads, so pending delayed calls
    /// survive a scene change.
    /// </summary>
    static CoroutineCommon() {
         var gameObject = new GameObject("CoroutineCommon");
         DontDestroyOnLoad(gameObject);
         instance = gameObject.AddComponent<CoroutineCommon>();
    }
     
    /// <summary>
    /// 一フレーム待つ
    /// </summary>
    /// <param name="action"></param>
    public static void CallWaitForOneFrame(Action action)
    {
        instance.StartCoroutine(DoCallWaitForOneFrame(action));
    }

    /// <summary>
    ///  任意の秒数後にメソッドを呼ぶ。
    /// </summary>
    /// <param name="seconds"></param>
    /// <param name="action"></param>
    public static void CallWaitForSeconds(float seconds, Action action)
    {
        instance.StartCoroutine(DoCallWaitForSeconds(seconds, action));
    }
        
    private static IEnumerator DoCallWaitForOneFrame(Action action)
    {
        // Yielding 0 resumes on the next frame.
        yield return 0;
        if (action != null)
        {
            action();
        }
    }

    private static IEnumerator DoCallWaitForSeconds(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// 引数として渡されたコルーチンを開始する。
    /// </summary>
    /// <param name="ienumerator"></param>
    public static void Start(IEnumerator ienumerator)
    {
        if (ienumerator != null && instance != null)
        {
            instance.StartCoroutine(ienumerator);
        }
    }

    /// <summary>
    /// 引数として渡されたコルーチンを終了する。
    /// </summary>
    /// <param name="ienumerator"></param>
    public static void Stop(IEnumerator ienumerator)
    {
        if (ienumerator != null && instance != null)
        {
            // StopCoroutine with an IEnumerator stops only a coroutine that was started from that
            // same enumerator object, such as one passed to Start.
            instance.StopCoroutine(ienumerator);
        }
    }

    /// <summary>
    /// 任意の秒数後にメソッドを呼ぶ。
    /// </summary>
    /// <param name="seconds">秒数</param>
    /// <param name="action">呼び出すメソッド</param>
    /// <returns></returns>
    public static IEnumerator ICallWait(float seconds, Action action = null)
    {
        // This method starts nothing itself; the caller must run or yield the returned enumerator
        // for the wait and the action to happen.
        yield return DoCallWaitForSeconds(seconds, action);

    }
}
