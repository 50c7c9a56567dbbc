/*
 * A generic coroutine reads a MonoBehaviour's local position, then yields null every frame in a
 * loop with no exit.
 */
using UnityEngine;
using System.Collections;

public static class Motion
{
    public static IEnumerator MoveSoft<T>(T _object , float _time = 1f , float _targetPos = 0f ) where T : MonoBehaviour
    {
        Vector3 dimentions = _object.transform.localPosition;

        float originPos = 0;
        float distance = _targetPos - originPos;

        while (true)
        {
            yield return null;
        }
    }
}
