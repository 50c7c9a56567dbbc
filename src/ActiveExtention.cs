/*
 * Extension methods that switch Unity objects between shown and hidden, clickable and unclickable,
 * and active and inactive, and that report those states. Each group changes one kind of flag.
 * Show/Hide and isRenderer work on Renderer.enabled; VailCollider, InVailCollider and
 * ColliderOn/Off on the enabled flags of Collider and Collider2D; Enable/Disable on both;
 * SetActive and ActiveSelf on the GameObject's own active flag; and Vaild/Invaild on a white or
 * gray tint plus the colliders. Every lookup calls GetComponent on the receiver's own GameObject,
 * so children are never touched and only the first component of each type changes. The class holds
 * no state, so calls can come in any order and the last call on a flag wins.
 */
using UnityEngine;
using System.Collections.Generic;
public static class ActiveExtention
{
	/// <summary>
	/// Turns on the Renderer, Collider and Collider2D of this GameObject, skipping each one that is
	/// missing, so an object with only a Collider2D just gets that collider enabled. SetActive is
	/// not called, so on an inactive GameObject the flags are set but nothing shows until the
	/// object is activated.
	/// </summary>
	static public void Enable(this GameObject _this)
	{
		if (_this.GetComponent<Renderer>() != null)
			_this.GetComponent<Renderer>().enabled = true;
		if (_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;
		if (_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	/// <summary>
	/// Sets the same three components to false while the GameObject stays active, so its scripts
	/// keep running while it is hidden and cannot be hit through its colliders.
	/// </summary>
	static public void Disable(this GameObject _this)
	{
		if (_this.GetComponent<Renderer>() != null)
			_this.GetComponent<Renderer>().enabled = false;
		if (_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;
		if (_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}


	/// <summary>
	/// Transform.GetComponent searches the Transform's own GameObject, so t.Enable() has the same
	/// effect as t.gameObject.Enable().
	/// </summary>
	static public void Enable(this Transform _this)
	{
		if (_this.GetComponent<Renderer>() != null)
			_this.GetComponent<Renderer>().enabled = true;
		if (_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;
		if (_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void Disable(this Transform _this)
	{
		if (_this.GetComponent<Renderer>() != null)
			_this.GetComponent<Renderer>().enabled = false;
		if (_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;
		if (_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}

	//-----------------------------------
	//Rendererチェック
	//-----------------------------------

	static public bool isRenderer(this GameObject _this)
	{
		// True only when a Renderer exists and its enabled flag is set, and a missing Renderer
		// gives false rather than an exception. activeSelf is not checked, so an inactive
		// GameObject whose Renderer is enabled still returns true.
		if( _this.GetComponent<Renderer>() != null
			&& _this.GetComponent<Renderer>().enabled == true)
			return true;
		return false;
	}
	static public bool isRenderer(this Transform _this)
	{
		if( _this.GetComponent<Renderer>() != null
			&& _this.GetComponent<Renderer>().enabled == true)
			return true;
		return false;
	}
	static public bool isRenderer(this tk2dSprite _this)
	{
		if( _this.GetComponent<Renderer>() != null
			&& _this.GetComponent<Renderer>().enabled == true)
			return true;
		return false;
	}
	/// <summary>
	/// Reads the SpriteRenderer's own enabled flag with no component lookup; isEnable below returns
	/// the same value.
	/// </summary>
	static public bool IsShow(this SpriteRenderer _this)
	{
		return _this.enabled;
	}
	static public bool isEnable(this SpriteRenderer _this)
	{
		return _this.enabled;
	}
	static public bool isRenderer(this UISprite _this)
	{
		return _this.enabled;

	}
	/// <summary>
	/// Returns the object's own active flag, not activeInHierarchy, so a sprite under an inactive
	/// parent still returns true when its own flag is set.
	/// </summary>
	static public bool ActiveSelf(this tk2dSprite _this)
	{
		return _this.gameObject.activeSelf;
	}
	static public bool ActiveSelf(this UISprite _this)
	{
		return _this.gameObject.activeSelf;
	}
	static public bool ActiveSelf(this UI2DSprite _this)
	{
		return _this.gameObject.activeSelf;
	}
	static public bool ActiveSelf(this UILabel _this)
	{
		return _this.gameObject.activeSelf;
	}
	static public bool ActiveSelf(this UIPanel _this)
	{
		return _this.gameObject.activeSelf;
	}
	static public bool ActiveSelf(this SpriteRenderer _this)
	{
		return _this.gameObject.activeSelf;
	}
	static public bool ActiveSelf(this Light _this)
	{
		return _this.gameObject.activeSelf;
	}
	/// <summary>
	/// Fallback for any MonoBehaviour. Where a non-generic overload above also matches, C# overload
	/// resolution picks the non-generic one, and both return the same flag.
	/// </summary>
	static public bool ActiveSelf<T> (this T _this) where T : MonoBehaviour
	{
		return _this.gameObject.activeSelf;
	}
	/// <summary>
	/// A disabled Animator is enabled before Play gets the state name and stays enabled afterwards;
	/// an Animator that is already enabled is only told to play.
	/// </summary>
	static public void PlayAnime(this Animator _this, string _name)
	{
		if(_this.enabled == false)
			_this.enabled = true;
		_this.Play(_name);
	}
	static public void Enable(this Collider2D _this)
	{
		// Extension methods can be called on a null reference, so this check lets callers pass the
		// result of GetComponent<Collider2D>() straight in. With Unity's overloaded comparison it
		// also skips a destroyed collider.
		if(_this!=null)
			_this.enabled = true;
	}
	static public void Disable(this Collider2D _this)
	{
		if(_this!=null)
			_this.enabled = false;
	}


	/// <summary>
	/// Deactivating the GameObject stops the whole object, including every component and child,
	/// whereas Disable only switches single components off.
	/// </summary>
	static public void SetActive<T> (this T _this, bool active) where T : MonoBehaviour
	{
		_this.gameObject.SetActive(active);
	}
	static public void SetActive (this Transform _this, bool active)
	{
		_this.gameObject.SetActive(active);
	}
	static public void SetActive (this SpriteRenderer _this, bool active)
	{
		_this.gameObject.SetActive(active);
	}
	static public void SetActive (this UI2DSprite _this, bool active)
	{
		_this.gameObject.SetActive(active);
	}
	static public void SetActive (this Light _this, bool active)
	{
		_this.gameObject.SetActive(active);
	}
	static public void SetActive(this tk2dSprite arg_var, bool arg_flag)
	{
		arg_var.gameObject.SetActive(arg_flag);
	}
	static public void SetActive(this UISprite arg_var, bool arg_flag)
	{
		arg_var.gameObject.SetActive(arg_flag);
	}
	static public void SetActive(this UILabel arg_var, bool arg_flag)
	{
		arg_var.gameObject.SetActive(arg_flag);
	}
	static public void SetActive(this UIPanel arg_var, bool arg_flag)
	{
		arg_var.gameObject.SetActive(arg_flag);
	}
	static public void SetActive(this tk2dSpriteAnimator arg_var, bool arg_flag)
	{
		arg_var.gameObject.SetActive(arg_flag);
	}

	//-----------------------------------
	//Enable,Disable
	//-----------------------------------
	static public void Enable(this tk2dSprite _this)
	{
		if( _this.GetComponent<Renderer>()!=null )
			_this.GetComponent<Renderer>().enabled = true;
		if( _this.GetComponent<Collider>()!=null )
			_this.GetComponent<Collider>().enabled = true;
		if( _this.GetComponent<Collider2D>()!=null )
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void Disable(this tk2dSprite _this)
	{
		if( _this.GetComponent<Renderer>()!=null )
			_this.GetComponent<Renderer>().enabled = false;
		if( _this.GetComponent<Collider>()!=null )
			_this.GetComponent<Collider>().enabled = false;
		if( _this.GetComponent<Collider2D>()!=null )
			_this.GetComponent<Collider2D>().enabled = false;

	}
	/// <summary>
	/// This overload shows its state through the tint instead of the Renderer: white when enabled,
	/// gray when disabled, with both collider types following. The Renderer's enabled flag is left
	/// as it is.
	/// </summary>
	static public void Enable(this tk2dClippedSprite _this)
	{
		_this.color = Color.white;

		if( _this.GetComponent<Collider>()!=null )
			_this.GetComponent<Collider>().enabled = true;
		if( _this.GetComponent<Collider2D>()!=null )
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void Disable(this tk2dClippedSprite _this)
	{
		_this.color = Color.gray;

		if( _this.GetComponent<Collider>()!=null )
			_this.GetComponent<Collider>().enabled = false;
		if( _this.GetComponent<Collider2D>()!=null )
			_this.GetComponent<Collider2D>().enabled = false;
	}
	/// <summary>
	/// Switches the UISprite component itself rather than a Renderer found by GetComponent, then
	/// the colliders.
	/// </summary>
	static public void Enable(this UISprite _this)
	{
		_this.enabled = true;

		if( _this.GetComponent<Collider>()!=null )
			_this.GetComponent<Collider>().enabled = true;
		if( _this.GetComponent<Collider2D>()!=null )
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void Disable(this UISprite _this)
	{
		_this.enabled = false;

		if( _this.GetComponent<Collider>()!=null )
			_this.GetComponent<Collider>().enabled = false;
		if( _this.GetComponent<Collider2D>()!=null )
			_this.GetComponent<Collider2D>().enabled = false;
	}


	static public void Enable(this SpriteRenderer _this)
	{
		// The Renderer on the SpriteRenderer's GameObject is enabled only after the IsNull() test,
		// and each collider type only when its null check finds one.
		if (_this.GetComponent<Renderer>().IsNull() == false)
			_this.GetComponent<Renderer>().enabled = true;
		if( _this.GetComponent<Collider>()!=null )
			_this.GetComponent<Collider>().enabled = true;
		if( _this.GetComponent<Collider2D>()!=null )
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void Disable(this SpriteRenderer _this)
	{
		if (_this.GetComponent<Renderer>().IsNull() == false)
			_this.GetComponent<Renderer>().enabled = false;
		if (_this.GetComponent<Collider>().IsNull() == false)
			_this.GetComponent<Collider>().enabled = false;
		if (_this.GetComponent<Collider2D>().IsNull() == false)
			_this.GetComponent<Collider2D>().enabled = false;
	}
	//-----------------------------------
	//Componetタイプの物に対応。Rendererの表示／非表示
	//-----------------------------------
	static public void Show<T> (this T _this) where T : Component
	{
		// Looks up the Renderer once and reuses it. Works for any Component receiver; for
		// Transform, SpriteRenderer, UISprite and UI2DSprite, C# prefers the non-generic overloads
		// below wherever both match.
		Renderer renderer = _this.gameObject.GetComponent<Renderer>();
		if(renderer!=null)
			renderer.enabled = true;
	}
	static public void Hide<T> (this T _this) where T : Component
	{
		Renderer renderer = _this.gameObject.GetComponent<Renderer>();
		if(renderer!=null)
			renderer.enabled = false;
	}

	//-----------------------------------
	//Rendererの表示／非表示
	//-----------------------------------
	static public void Show(this GameObject _this)
	{
		if(_this.GetComponent<Renderer>() != null)
			_this.GetComponent<Renderer>().enabled = true;
	}
	static public void Hide(this GameObject _this)
	{
		if(_this.GetComponent<Renderer>() != null)
			_this.GetComponent<Renderer>().enabled = false;
	}
	static public void Show(this Transform _this)
	{
		if(_this.gameObject.GetComponent<Renderer>() != null)
			_this.gameObject.GetComponent<Renderer>().enabled = true;
	}
	static public void Hide(this Transform _this)
	{
		if(_this.gameObject.GetComponent<Renderer>() != null)
			_this.gameObject.GetComponent<Renderer>().enabled = false;
	}
	/// <summary>
	/// Sets the SpriteRenderer's own flag directly, with no null check, so a null receiver throws.
	/// </summary>
	static public void Show(this SpriteRenderer _this)
	{
		_this.enabled = true;
	}
	static public void Hide(this SpriteRenderer _this)
	{
		_this.enabled = false;
	}
	static public void Show(this UISprite _this)
	{
		_this.enabled = true;
	}
	static public void Hide(this UISprite _this)
	{
		_this.enabled = false;
	}
	static public void Show(this UI2DSprite _this)
	{
		_this.enabled = true;
	}
	static public void Hide(this UI2DSprite _this)
	{
		_this.enabled = false;
	}

	//-----------------------------------
	//Colliderのオンオフ
	//-----------------------------------
	static public void VailCollider(this Transform _this)
	{
		// Enables only colliders and leaves the Renderer alone, so an object can be made hittable
		// without changing what is drawn. Both the 3D Collider and the Collider2D are tried, since
		// either kind may be attached.
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void VailCollider(this GameObject _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void VailCollider(this tk2dSprite _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void VailCollider(this UISprite _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void VailCollider(this UI2DSprite _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void VailCollider(this UIInput _this)
	{
		if (_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if (_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}


	static public void VailCollider(this SpriteRenderer _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}

	static public void VailCollider(this TenkeyBtn _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}

	/// <summary>
	/// Generic form for any MonoBehaviour. The typed overloads above take precedence where both
	/// match, with identical behaviour.
	/// </summary>
	static public void VailCollider<T> (this T _this) where T : MonoBehaviour
	{
		if (_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if (_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	/// <summary>
	/// Counterpart of the generic VailCollider: the same two lookups, set to false.
	/// </summary>
	static public void InVailCollider<T> (this T _this) where T : MonoBehaviour
	{
		if (_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;

		if (_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}
	/// <summary>
	/// Visits every element by index and disables its Collider and Collider2D. An empty list does
	/// nothing, while a null list, or a null entry, throws before later entries are reached. To
	/// turn them back on, call VailCollider or ColliderOn on each element.
	/// </summary>
	static public void InVailBtnCollider<T>(this List<T> _this) where T : MonoBehaviour
	{
		for(int ii=0; ii<_this.Count; ii++)
		{
			if(_this[ii].GetComponent<Collider>() != null)
				_this[ii].GetComponent<Collider>().enabled = false;

			if(_this[ii].GetComponent<Collider2D>() != null)
				_this[ii].GetComponent<Collider2D>().enabled = false;
		}
	}
	/// <summary>
	/// SpriteRenderer list version with the same loop and the same behaviour on empty lists and
	/// null entries.
	/// </summary>
	static public void InVailBtnCollider(this List<SpriteRenderer> _this)
	{
		for(int ii=0; ii<_this.Count; ii++)
		{
			if(_this[ii].GetComponent<Collider>() != null)
				_this[ii].GetComponent<Collider>().enabled = false;

			if(_this[ii].GetComponent<Collider2D>() != null)
				_this[ii].GetComponent<Collider2D>().enabled = false;
		}
	}

	/// <summary>
	/// Same effect as VailCollider(GameObject); ColliderOff below matches
	/// InVailCollider(GameObject).
	/// </summary>
	static public void ColliderOn(this GameObject _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;
		
		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void ColliderOff(this GameObject _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;
		
		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}
	/// <summary>
	/// Keeps both lookups in locals, so each component is fetched once instead of twice as in the
	/// GameObject overload above.
	/// </summary>
	static public void ColliderOn<T>(this T _this) where T : Component
	{
		Collider col1 = _this.gameObject.GetComponent<Collider>();
		Collider2D col2 = _this.gameObject.GetComponent<Collider2D>();

		if(col1 != null)
			col1.enabled = true;

		if(col2 != null)
			col2.enabled = true;

	}
	static public void ColliderOff<T>(this T _this) where T : Component
	{
		Collider col1 = _this.gameObject.GetComponent<Collider>();
		Collider2D col2 = _this.gameObject.GetComponent<Collider2D>();

		if(col1 != null)
			col1.enabled = false;
		
		if(col2 != null)
			col2.enabled = false;
	}
	static public void InVailCollider(this SpriteRenderer _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;
		
		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}
	static public void InVailCollider(this Transform _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;
		
		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}
	static public void InVailCollider(this GameObject _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;
		
		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}
	static public void InVailCollider(this tk2dSprite _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}
	static public void InVailCollider(this UISprite _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;
		
		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}
	static public void InVailCollider(this UI2DSprite _this)
	{
		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;
		
		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}


	//-----------------------------------
	//色の変更+Colliderのオンオフ
	//-----------------------------------
	static public void Invaild(this UISprite _this)
	{
		// Overwrites the color with Color.gray, which is (0.5, 0.5, 0.5) with alpha 1, so any
		// earlier tint and transparency are replaced. Then both colliders are disabled, so the
		// dimmed sprite no longer takes collider hits.
		_this.color = Color.gray;

		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}
	static public void Invaild(this UI2DSprite _this)
	{
		_this.color = Color.gray;

		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}
	static public void Vaild(this SpriteRenderer _this)
	{
		// Restores Color.white (1, 1, 1, 1), not whatever color was set before Invaild. For a
		// SpriteRenderer the color multiplies the sprite, so a texel of (1, 0.8, 0.6) draws as
		// itself here and as (0.5, 0.4, 0.3) after Invaild.
		_this.color = Color.white;

		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void Invaild(this SpriteRenderer _this)
	{
		_this.color = Color.gray;

		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = false;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = false;
	}
	static public void Vaild(this UISprite _this)
	{
		_this.color = Color.white;

		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void Vaild(this UI2DSprite _this)
	{
		_this.color = Color.white;

		if(_this.GetComponent<Collider>() != null)
			_this.GetComponent<Collider>().enabled = true;

		if(_this.GetComponent<Collider2D>() != null)
			_this.GetComponent<Collider2D>().enabled = true;
	}
	static public void Invaild(this tk2dSprite _this)
	{
		// Same gray tint and collider shutdown as the other Invaild overloads; Vaild below
		// reverses both.
		_this.color = Color.gray;
		if(_this.GetComponent<Collider>()!=null )
			_this.GetComponent<Collider>().enabled = false;
		if(_this.GetComponent<Collider2D>()!=null )
			_this.GetComponent<Collider2D>().enabled = false;

	}
	static public void Vaild(this tk2dSprite _this)
	{
		_this.color = Color.white;

		if(_this.GetComponent<Collider>()!=null )
			_this.GetComponent<Collider>().enabled = true;
		if(_this.GetComponent<Collider2D>()!=null )
			_this.GetComponent<Collider2D>().enabled = true;
	}
}
