/*
 * Static helpers shared across scenes: a PlayerPrefs flag, parsing a number from an object's name,
 * switching off colliders on groups of sprites, and coroutines for press effects, blinking, tap
 * scaling and timed fades of volume, alpha and color. The coroutines do nothing until run with
 * StartCoroutine, and each keeps only local state, so several can run at once on different
 * targets. Every fade follows one pattern: record the start values, lerp toward the target each
 * frame by elapsed time over duration, set the exact target, then invoke the optional callback.
 * Color and alpha targets are given in 0–255 and divided by 255.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class MyEffect
{
    /// <summary>
    /// Stores the flag under the key AnswerReview; isReviewed reads the same key.
    /// </summary>
    public static void SetReviewMemory ()
    {
        PlayerPrefs.SetString ( "AnswerReview" , "ReviewOK" );
    }

    public static bool isReviewed ()
    {
        // A missing key returns the empty default, which never equals the stored flag, so the
        // result is false until SetReviewMemory has run.
        string review = PlayerPrefs.GetString ( "AnswerReview" , string.Empty );
        return review == "ReviewOK";
    }

    /// <summary>
    /// Writes a boxed int 0 into every slot of the array it receives.
    /// </summary>
    public static void ResetValue ( params object[] _value )
    {
        for ( int i = 0; i < _value.Length; i++ )
        {
            _value[ i ] = 0;
        }
    }

    /// <summary>
    /// Parses the part of the name from index _no onward. For example, the name "Item12" with _no 4
    /// gives 12. A non-numeric remainder, or a _no past the end of the name, throws.
    /// </summary>
    public static int GetObjectNo ( Transform _hit , int _no )
    {
        return int.Parse ( _hit.name.Substring ( _no ) );
    }

    /// <summary>
    /// Writes string.Empty into every slot of the array it receives.
    /// </summary>
    public static void ResetValue ( params string[] _value )
    {
        for ( int i = 0; i < _value.Length; i++ )
        {
            _value[ i ] = string.Empty;
        }
    }

    /// <summary>
    /// Applies the InVailCollider extension to each argument in turn; the three overloads differ
    /// only in the sprite type they accept.
    /// </summary>
    public static void InvailCollider ( params GameObject[] _sprite )
    {
        for ( int i = 0; i < _sprite.Length; i++ )
        {
            _sprite[ i ].InVailCollider ();
        }
    }

    public static void InvailCollider ( params tk2dSprite[] _sprite )
    {
        for ( int i = 0; i < _sprite.Length; i++ )
        {
            _sprite[ i ].InVailCollider ();
        }
    }

    public static void InvailCollider ( params UISprite[] _sprite )
    {
        for ( int i = 0; i < _sprite.Length; i++ )
        {
            _sprite[ i ].InVailCollider ();
        }
    }

    /// <summary>
    /// Calls Invaild, waits _time seconds (0.1 by default), calls Vaild, and then writes back the
    /// color captured at the start. A null sprite ends the coroutine immediately.
    /// </summary>
    public static IEnumerator PushEffect ( SpriteRenderer _sprite , float _time = 0.1f )
    {
        if ( _sprite == null ) yield break;

        var _color = _sprite.color;
        _sprite.Invaild ();
        yield return new WaitForSeconds ( _time );
        _sprite.Vaild ();

        _sprite.color = _color;
    }

    /// <summary>
    /// The same press effect for a tk2d sprite, without saving or restoring its color.
    /// </summary>
    public static IEnumerator PushEffect ( tk2dSprite _sprite , float _time = 0.1f )
    {
        if ( _sprite == null ) yield break;

        _sprite.Invaild ();
        yield return new WaitForSeconds ( _time );
        _sprite.Vaild ();
    }

    /// <summary>
    /// Shows the sprite named _oneName for _time seconds, then switches to _twoName, which stays
    /// shown afterwards.
    /// </summary>
    public static IEnumerator PushChangeEffect ( tk2dSprite _sprite , string _oneName , string _twoName , float _time = 0.1f )
    {
        if ( _sprite == null ) yield break;
        _sprite.SetSprite ( _oneName );
        yield return new WaitForSeconds ( _time );
        _sprite.SetSprite ( _twoName );
    }

    /// <summary>
    /// Shows the renderer for _time seconds and then hides it, whether or not it was visible
    /// before.
    /// </summary>
    public static IEnumerator PushShowEffect ( SpriteRenderer _sprite , float _time = 0.1f )
    {
        if ( _sprite == null ) yield break;

        _sprite.Show ();
        yield return new WaitForSeconds ( _time );
        _sprite.Hide ();
    }

    /// <summary>
    /// Activates the sprite, tints it red (197, 17, 17 out of 255) and flips its visibility every
    /// 0.05 s, _flushCount times; the default of 10 flips takes 0.5 s. Afterwards the sprite is
    /// made visible but deactivated, whatever state it started in.
    /// </summary>
    public static IEnumerator RedFlush ( tk2dSprite _sprite , int _flushCount = 10 )
    {
        if ( !_sprite.ActiveSelf () )
        {
            _sprite.SetActive ( true );
        }
        _sprite.color = new Color ( 197 / 255f , 17 / 255f , 17 / 255f );
        for ( int i = 0; i < _flushCount; i++ )
        {
            if ( _sprite.isRenderer () )
            {
                _sprite.Hide ();
            }
            else
            {
                _sprite.Show ();
            }
            yield return new WaitForSeconds ( 0.05f );
        }
        _sprite.Show ();
        if ( _sprite.ActiveSelf () )
        {
            _sprite.SetActive ( false );
        }
    }

    /// <summary>
    /// The same blink as RedFlush, but with a white tint.
    /// </summary>
    public static IEnumerator WhiteFlush ( tk2dSprite _sprite , int _flushCount = 10 )
    {
        if ( !_sprite.ActiveSelf () )
        {
            _sprite.SetActive ( true );
        }
        _sprite.color = new Color ( 1f , 1f , 1f );
        for ( int i = 0; i < _flushCount; i++ )
        {
            if ( _sprite.isRenderer () )
            {
                _sprite.Hide ();
            }
            else
            {
                _sprite.Show ();
            }
            yield return new WaitForSeconds ( 0.05f );
        }
        _sprite.Show ();
        if ( _sprite.ActiveSelf () )
        {
            _sprite.SetActive ( false );
        }
    }

    /// <summary>
    /// Each frame draws an int from 0 to 99, because Range excludes its int maximum, and shows the
    /// sprite when the value is at least _rate. With _rate 30, the sprite shows on about 70% of
    /// frames. The drawn value is never negative, so the loop ends only when the coroutine is
    /// stopped or its host is disabled.
    /// </summary>
    public static IEnumerator RandomFlushEffect ( tk2dSprite _sprite , int _rate = 30 )
    {
        int _no = 0;
        while ( _no > -1 )
        {
            Debug.Log ( "move ============== " );
            _no = UnityEngine.Random.Range ( 0 , 100 );
            if ( _no >= _rate )
            {
                _sprite.Show ();
            }
            else
            {
                _sprite.Hide ();
            }
            yield return null;
        }
    }

    /// <summary>
    /// Disables the collider, enlarges x and y by 10% for 0.1 s, then restores x and y and
    /// re-enables the collider; z is set to 1 both times. With the collider off, a second tap
    /// cannot start another run that would record the enlarged scale as its original.
    /// </summary>
    public static IEnumerator TapScaleEffect ( tk2dSprite _sprite )
    {
        Vector3 _originScale = _sprite.scale;
        _sprite.InVailCollider ();
        _sprite.scale = new Vector3 ( _sprite.scale.x * 1.1f , _sprite.scale.y * 1.1f , 1f );
        yield return new WaitForSeconds ( 0.1f );
        _sprite.scale = new Vector3 ( _originScale.x , _originScale.y , 1f );
        _sprite.VailCollider ();
    }

    /// <summary>
    /// Fades the volume of the AudioController category named _name from its current level to
    /// _targetV over _time seconds, then sets the target exactly and calls cb.
    /// </summary>
    public static IEnumerator SoundFade ( string _name , float _time , float _targetV = 0f , System.Action cb = null )
    {
        float _addTime = 0f;
        float _startVolume = AudioController.GetCategoryVolume ( _name );

        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            // Mathf.Lerp clamps t to 0–1, so the frame that passes _time lands exactly on the
            // target. With _time 0, the single pass divides by zero, t becomes infinity, and the
            // clamp makes it 1.
            float _v = Mathf.Lerp ( _startVolume , _targetV , _addTime / _time );
            AudioController.SetCategoryVolume ( _name , _v );
            yield return null;
        }
        AudioController.SetCategoryVolume ( _name , _targetV );
        if ( cb != null ) { cb (); }
    }

    /// <summary>
    /// The start alpha is already in 0–1 while _targetA is in 0–255; for example, _targetA 128 ends
    /// at about 0.502.
    /// </summary>
    public static IEnumerator AlphaFade ( SpriteRenderer _sprite , float _time , float _targetA = 255 , System.Action cb = null )
    {
        float _addTime = 0f;
        float _startA = _sprite.color.a;

        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            float _a = Mathf.Lerp ( _startA , _targetA / 255 , _addTime / _time );
            _sprite.color = new Color ( _sprite.color.r , _sprite.color.g , _sprite.color.b , _a );
            yield return null;
        }
        _sprite.color = new Color ( _sprite.color.r , _sprite.color.g , _sprite.color.b , _targetA / 255 );
        if ( cb != null ) { cb (); }
    }

    /// <summary>
    /// Fades several renderers at once, each from its own captured start alpha to the same target,
    /// so they all reach it on the same frame.
    /// </summary>
    public static IEnumerator AlphaFade ( SpriteRenderer[] _sprite , float _time , float _targetA = 255 , System.Action cb = null )
    {
        float _addTime = 0f;
        var _startA = new List<float> ();
        for ( int i = 0 ; i < _sprite.Length ; i++ )
        {
            _startA.Add ( _sprite[ i ].color.a );
        }

        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            for ( int i = 0 ; i < _startA.Count ; i++ )
            {
                float _a = Mathf.Lerp ( _startA[ i ] , _targetA / 255 , _addTime / _time );
                _sprite[ i ].color = new Color ( _sprite[ i ].color.r , _sprite[ i ].color.g , _sprite[ i ].color.b , _a );
            }
            yield return null;
        }

        for ( int i = 0 ; i < _startA.Count ; i++ )
        {
            _sprite[ i ].color = new Color ( _sprite[ i ].color.r , _sprite[ i ].color.g , _sprite[ i ].color.b , _targetA / 255 );
        }
        if ( cb != null ) { cb (); }
    }

    /// <summary>
    /// The tk2d variant treats a start alpha above 1 as 0–255 and divides it by 255 before lerping;
    /// for example, 200 becomes about 0.784.
    /// </summary>
    public static IEnumerator AlphaFade_tk2d<T> ( T _sprite , float _time , float _targetA = 255 , System.Action cb = null ) where T : tk2dBaseSprite
    {
        float _addTime = 0f;
        float _startA = _sprite.color.a;
        if ( _startA > 1f ) _startA /= 255f;

        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            float _a = Mathf.Lerp ( _startA , _targetA / 255 , _addTime / _time );
            _sprite.color = new Color ( _sprite.color.r , _sprite.color.g , _sprite.color.b , _a );
            yield return null;
        }
        _sprite.color = new Color ( _sprite.color.r , _sprite.color.g , _sprite.color.b , _targetA / 255 );
        if ( cb != null ) { cb (); }
    }

    /// <summary>
    /// Fades any UIRect through its alpha property, applying the same above-1 normalization to the
    /// start value.
    /// </summary>
    public static IEnumerator AlphaFade<T> ( T _sprite , float _time , float _targetA = 255 , System.Action cb = null ) where T : UIRect
    {
        float _addTime = 0f;
        float _startA = _sprite.alpha;
        if ( _startA > 1f ) _startA /= 255f;
        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            float _a = Mathf.Lerp ( _startA , _targetA / 255 , _addTime / _time );
            _sprite.alpha = _a;
            yield return null;
        }
        _sprite.alpha = _targetA / 255;
        if ( cb != null ) { cb (); }
    }

    /// <summary>
    /// The UILabel variant fades the alpha of color and keeps RGB, without normalizing the start
    /// value.
    /// </summary>
    public static IEnumerator AlphaFade ( UILabel _sprite , float _time , float _targetA = 255 , System.Action cb = null )
    {
        float _addTime = 0f;
        float _startA = _sprite.color.a;

        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            float _a = Mathf.Lerp ( _startA , _targetA / 255 , _addTime / _time );
            _sprite.color = new Color ( _sprite.color.r , _sprite.color.g , _sprite.color.b , _a );
            yield return null;
        }
        _sprite.color = new Color ( _sprite.color.r , _sprite.color.g , _sprite.color.b , _targetA / 255 );

        if ( cb != null ) { cb (); }
    }

    /// <summary>
    /// Fades RGB toward the 0–255 targets, white by default, and keeps alpha unchanged each frame.
    /// For example, targets 255, 0, 0 end at pure red.
    /// </summary>
    public static IEnumerator ColorFade ( SpriteRenderer _sprite , float _time , float _targetR = 255f , float _targetG = 255f , float _targetB = 255f , System.Action cb = null )
    {
        float _addTime = 0f;
        float _startR = _sprite.color.r;
        float _startG = _sprite.color.g;
        float _startB = _sprite.color.b;
        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            float _r = Mathf.Lerp ( _startR , _targetR / 255 , _addTime / _time );
            float _g = Mathf.Lerp ( _startG , _targetG / 255 , _addTime / _time );
            float _b = Mathf.Lerp ( _startB , _targetB / 255 , _addTime / _time );
            _sprite.color = new Color ( _r , _g , _b , _sprite.color.a );

            yield return null;
        }
        _sprite.color = new Color ( _targetR / 255 , _targetG / 255 , _targetB / 255 , _sprite.color.a );
        if ( cb != null ) { cb (); }
    }

    /// <summary>
    /// Stores each renderer's start RGB in parallel lists, so every renderer blends from its own
    /// color to the shared target.
    /// </summary>
    public static IEnumerator ColorFade ( SpriteRenderer[] _sprite , float _time , float _targetR = 255f , float _targetG = 255f , float _targetB = 255f , System.Action cb = null )
    {
        float _addTime = 0f;
        int _count = _sprite.Length;
        var _startR = new List<float> ();
        var _startG = new List<float> ();
        var _startB = new List<float> ();
        for ( int j = 0; j < _sprite.Length; j++ )
        {
            _startR.Add ( _sprite[ j ].color.r );
            _startG.Add ( _sprite[ j ].color.g );
            _startB.Add ( _sprite[ j ].color.b );
        }
        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            for ( int i = 0 ; i < _startR.Count ; i++ )
            {
                float _r = Mathf.Lerp ( _startR[ i ] , _targetR / 255 , _addTime / _time );
                float _g = Mathf.Lerp ( _startG[ i ] , _targetG / 255 , _addTime / _time );
                float _b = Mathf.Lerp ( _startB[ i ] , _targetB / 255 , _addTime / _time );
                _sprite[ i ].color = new Color ( _r , _g , _b , _sprite[ i ].color.a );
            }
            yield return null;
        }
        for ( int i = 0 ; i < _startR.Count ; i++ )
        {
            _sprite[ i ].color = new Color ( _targetR / 255 , _targetG / 255 , _targetB / 255 , _sprite[ i ].color.a );
        }
        if ( cb != null ) { cb (); }
    }

    /// <summary>
    /// Applies the same RGB fade as the SpriteRenderer version to a tk2dSprite's color; the
    /// UISprite, UI2DSprite and UILabel overloads that follow work the same way.
    /// </summary>
    public static IEnumerator ColorFade ( tk2dSprite _sprite , float _time , float _targetR = 255f , float _targetG = 255f , float _targetB = 255f , System.Action cb = null )
    {
        float _addTime = 0f;
        float _startR = _sprite.color.r;
        float _startG = _sprite.color.g;
        float _startB = _sprite.color.b;
        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            float _r = Mathf.Lerp ( _startR , _targetR / 255 , _addTime / _time );
            float _g = Mathf.Lerp ( _startG , _targetG / 255 , _addTime / _time );
            float _b = Mathf.Lerp ( _startB , _targetB / 255 , _addTime / _time );
            _sprite.color = new Color ( _r , _g , _b , _sprite.color.a );

            yield return null;
        }
        _sprite.color = new Color ( _targetR / 255 , _targetG / 255 , _targetB / 255 , _sprite.color.a );
        if ( cb != null ) { cb (); }
    }

    public static IEnumerator ColorFade ( UISprite _sprite , float _time , float _targetR = 255f , float _targetG = 255f , float _targetB = 255f , System.Action cb = null )
    {
        float _addTime = 0f;
        float _startR = _sprite.color.r;
        float _startG = _sprite.color.g;
        float _startB = _sprite.color.b;

        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            float _r = Mathf.Lerp ( _startR , _targetR / 255 , _addTime / _time );
            float _g = Mathf.Lerp ( _startG , _targetG / 255 , _addTime / _time );
            float _b = Mathf.Lerp ( _startB , _targetB / 255 , _addTime / _time );
            _sprite.color = new Color ( _r , _g , _b , _sprite.color.a );

            yield return null;
        }
        _sprite.color = new Color ( _targetR / 255 , _targetG / 255 , _targetB / 255 , _sprite.color.a );
        if ( cb != null ) { cb (); }
    }

    public static IEnumerator ColorFade ( UI2DSprite _sprite , float _time , float _targetR = 255f , float _targetG = 255f , float _targetB = 255f , System.Action cb = null )
    {
        float _addTime = 0f;
        float _startR = _sprite.color.r;
        float _startG = _sprite.color.g;
        float _startB = _sprite.color.b;

        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            float _r = Mathf.Lerp ( _startR , _targetR / 255 , _addTime / _time );
            float _g = Mathf.Lerp ( _startG , _targetG / 255 , _addTime / _time );
            float _b = Mathf.Lerp ( _startB , _targetB / 255 , _addTime / _time );
            _sprite.color = new Color ( _r , _g , _b , _sprite.color.a );

            yield return null;
        }
        _sprite.color = new Color ( _targetR / 255 , _targetG / 255 , _targetB / 255 , _sprite.color.a );
        if ( cb != null ) { cb (); }
    }

    public static IEnumerator ColorFade ( UILabel _sprite , float _time , float _targetR = 255f , float _targetG = 255f , float _targetB = 255f , System.Action cb = null )
    {
        float _addTime = 0f;
        float _startR = _sprite.color.r;
        float _startG = _sprite.color.g;
        float _startB = _sprite.color.b;
        while ( _addTime <= _time )
        {
            _addTime += Time.deltaTime;
            float _r = Mathf.Lerp ( _startR , _targetR / 255 , _addTime / _time );
            float _g = Mathf.Lerp ( _startG , _targetG / 255 , _addTime / _time );
            float _b = Mathf.Lerp ( _startB , _targetB / 255 , _addTime / _time );
            _sprite.color = new Color ( _r , _g , _b , _sprite.color.a );

            yield return null;
        }
        _sprite.color = new Color ( _targetR / 255 , _targetG / 255 , _targetB / 255 , _sprite.color.a );

        if ( cb != null ) { cb (); }
    }

    /// <summary>
    /// Greys the sprite and disables its Collider and Collider2D where present, waits _time
    /// seconds, then re-enables them and sets the color to white rather than to its earlier color.
    /// </summary>
    public static IEnumerator OneTimeColliderOff ( tk2dSprite _sprite , float _time )
    {
        _sprite.color = Color.gray;
        if ( _sprite.GetComponent<Collider> () != null )
        {
            _sprite.GetComponent<Collider> ().enabled = false;
        }
        if ( _sprite.GetComponent<Collider2D> () != null )
        {
            _sprite.GetComponent<Collider2D> ().enabled = false;
        }
        yield return new WaitForSeconds ( _time );
        if ( _sprite.GetComponent<Collider> () != null )
        {
            _sprite.GetComponent<Collider> ().enabled = true;
        }
        if ( _sprite.GetComponent<Collider2D> () != null )
        {
            _sprite.GetComponent<Collider2D> ().enabled = true;
        }
        _sprite.color = Color.white;
    }

    /// <summary>
    /// The UISprite version of the same timed disable: grey while blocked, white afterwards.
    /// </summary>
    public static IEnumerator OneTimeColliderOff ( UISprite _sprite , float _time )
    {
        _sprite.color = Color.gray;
        if ( _sprite.GetComponent<Collider> () != null )
        {
            _sprite.GetComponent<Collider> ().enabled = false;
        }
        if ( _sprite.GetComponent<Collider2D> () != null )
        {
            _sprite.GetComponent<Collider2D> ().enabled = false;
        }
        yield return new WaitForSeconds ( _time );
        if ( _sprite.GetComponent<Collider> () != null )
        {
            _sprite.GetComponent<Collider> ().enabled = true;
        }
        if ( _sprite.GetComponent<Collider2D> () != null )
        {
            _sprite.GetComponent<Collider2D> ().enabled = true;
        }
        _sprite.color = Color.white;
    }
}
