/*
 * Coroutines and one-shot helpers that move Unity objects along their local axes. LightMove_Y
 * eases a SpriteRenderer to an absolute y with steps that shrink near the end. The Move_Y
 * overloads interpolate linearly to an absolute y over a set time. X_Move and Y_Move shift a
 * position by a relative offset at once. The coroutines change only y, keep x and z from the
 * start, must be run with StartCoroutine, and call the optional callback when the move ends.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 特定の処理だけをモジュールにして、まとめ上げたオブジェクト
/// </summary>
public static class MyAction
{
    // Y軸移動
    public static IEnumerator LightMove_Y(SpriteRenderer _sprite ,float _time , float _tragetPos,  System.Action cb = null)
    {
        float pos = 0f;
        float addTime = 0f;

        Vector3 orignPos = _sprite.transform.localPosition;
        float startPos = _sprite.transform.localPosition.y;

        while (addTime < _time)
        {
            // Each step adds the frame time scaled by the time still remaining, plus 0.001, so
            // steps shrink as addTime nears _time while the constant keeps it advancing; with
            // _time 1 and a 0.016 s frame, addTime goes from 0 to 0.017, then to about 0.034.
            addTime += Time.deltaTime * (_time - addTime) + 0.001f;

            float progression = addTime / _time;
            pos = Mathf.Lerp(startPos, _tragetPos, progression);
            _sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);

            // Once less than 0.01 remains, addTime is set to _time so the loop ends after this
            // frame instead of creeping on through ever smaller steps.
            bool isNear = (_time - addTime < 0.01) ? true : false;
            if (isNear)
            {
                addTime = _time;
            }

            yield return null;
        }

        _sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);
        if (cb != null)
        {
           cb();
        }

        yield break;
    }

    /// <summary>
    /// _moveValue is an absolute target y, not an offset, and is interpolated from the starting y;
    /// Mathf.Lerp clamps its factor to 0..1, so the frame that pushes addTime past _time lands
    /// exactly on the target: with _time 0.5 and 0.2 s frames the factor runs 0.4, 0.8, then 1.2
    /// clamped to 1, and the loop stops at addTime 0.6.
    /// </summary>
    public static IEnumerator Move_Y<T>(T _sprite, float _time, float _moveValue, System.Action cb = null) where T : MonoBehaviour
    {
        float pos = 0f;
        float addTime = 0f;

        Vector3 orignPos = _sprite.transform.localPosition;

        float startPos = _sprite.transform.localPosition.y;

        while (addTime <= _time)
        {
            addTime += Time.deltaTime;
            pos = Mathf.Lerp(startPos, _moveValue, addTime / _time);
            _sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);

            yield return null;
        }
        _sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);

        if (cb != null)
        {
            cb();
        }

        yield break;
    }

    /// <summary>
    /// Same linear move as the generic version; for a UISprite argument, C# overload resolution
    /// prefers this non-generic overload.
    /// </summary>
    public static IEnumerator Move_Y(UISprite _sprite, float _time, float _moveValue, System.Action cb = null)
    {
        float pos = 0f;
        float addTime = 0f;

        Vector3 orignPos = _sprite.transform.localPosition;

        float startPos = _sprite.transform.localPosition.y;

        while (addTime <= _time)
        {
            addTime += Time.deltaTime;
            pos = Mathf.Lerp(startPos, _moveValue, addTime / _time);
            _sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);

            yield return null;
        }
        _sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);

        if (cb != null)
        {
            cb();
        }

        yield break;
    }

    public static IEnumerator Move_Y(UI2DSprite _sprite, float _time, float _moveValue, System.Action cb = null)
    {

        float pos = 0f;
        float addTime = 0f;

        Vector3 orignPos = _sprite.transform.localPosition;

        float startPos = _sprite.transform.localPosition.y;

        while (addTime <= _time)
        {
            addTime += Time.deltaTime;
            pos = Mathf.Lerp(startPos , _moveValue , addTime / _time);
            _sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);

            yield return null;
        }
        _sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);

        if (cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// SpriteRenderer is not a MonoBehaviour, so the generic overload cannot take it, and this copy
    /// repeats the same linear move.
    /// </summary>
    public static IEnumerator Move_Y(SpriteRenderer _sprite, float _time, float _moveValue, System.Action cb = null)
    {
        float pos = 0f;
        float addTime = 0f;

        Vector3 orignPos = _sprite.transform.localPosition;

        float startPos = _sprite.transform.localPosition.y;

        while (addTime <= _time)
        {
            addTime += Time.deltaTime;
            pos = Mathf.Lerp(startPos, _moveValue, addTime / _time);
            _sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);

            yield return null;
        }
        _sprite.transform.localPosition = new Vector3(orignPos.x, pos, orignPos.z);

        if (cb != null)
        {
            cb();
        }
    }

    // X軸移動
    public static void X_Move(GameObject _object, float _value = 0f)
    {
        // Adds _value to the current local x, and the default 0 leaves the position as it is;
        // Vector3 is a struct, so a new vector has to be written back to localPosition.
        Vector3 dimentions = _object.transform.localPosition;
        _object.transform.localPosition = new Vector3(dimentions.x + _value, dimentions.y, dimentions.z);
    }

    public static void X_Move(tk2dSprite _object, float _value = 0f)
    {
        Vector3 dimentions = _object.transform.localPosition;
        _object.transform.localPosition = new Vector3(dimentions.x + _value, dimentions.y, dimentions.z);
    }

    public static void X_Move(UISprite _object, float _value = 0f)
    {
        Vector3 dimentions = _object.transform.localPosition;
        _object.transform.localPosition = new Vector3(dimentions.x + _value, dimentions.y, dimentions.z);
    }

    // Y軸移動
    public static void Y_Move(GameObject _object, float _value = 0f)
    {
        // Same relative shift as X_Move, applied to local y.
        Vector3 dimentions = _object.transform.localPosition;

        _object.transform.localPosition = new Vector3(dimentions.x, dimentions.y + _value, dimentions.z);
    }

    public static void Y_Move(tk2dSprite _object, float _value = 0f)
    {
        Vector3 dimentions = _object.transform.localPosition;

        _object.transform.localPosition = new Vector3(dimentions.x, dimentions.y + _value, dimentions.z);
    }

    public static void Y_Move(UISprite _object, float _value = 0f)
    {
        Vector3 dimentions = _object.transform.localPosition;

        _object.transform.localPosition = new Vector3(dimentions.x, dimentions.y + _value, dimentions.z);
    }

    public static void Y_Move(UIInput _object, float _value = 0f)
    {
        Vector3 dimentions = _object.transform.localPosition;

        _object.transform.localPosition = new Vector3(dimentions.x, dimentions.y + _value, dimentions.z);
    }
}
