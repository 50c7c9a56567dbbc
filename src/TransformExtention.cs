/*
 * Extension helpers that set local position or rotation on GameObjects, components, Vector3 values
 * and lights. Most of them replace one coordinate of transform.localPosition and keep the others.
 */
using UnityEngine;

public static class TransformExtention{

	public static void MoveToCameraPos( this GameObject _this, Vector3 _pos ){
		// Adds 3.2 to x and 4.8 to y and keeps the current z, so (0, 0, 5) becomes (3.2, 4.8) at
		// the object's own z.
		_this.transform.localPosition = new Vector3( _pos.x + 3.2f, _pos.y + 4.8f, _this.transform.localPosition.z );
	}

	/// <summary>
	/// Replaces the whole local rotation, so any X or Y rotation is reset to 0.
	/// </summary>
	public static void SetEulerAngle_Z<T>( this T _this, float _angle )where T : MonoBehaviour{
		_this.transform.localRotation = Quaternion.Euler( 0, 0, _angle );
	}

	/// <summary>
	/// Uses ref so the caller's variable itself changes. As with the Color helpers, it works on a
	/// local or a field but not on a property.
	/// </summary>
	public static void SetX(this ref Vector3 _this, float x){
		_this = new Vector3(x, _this.y, _this.z);
	}
	
	public static void SetY(this ref Vector3 _this, float y){
		_this = new Vector3(_this.x, y, _this.z);
	}
	
	public static Vector3 GetPos(this SpriteRenderer _this){
		return _this.transform.localPosition;
	}
	
	public static void SetYPos(this SpriteRenderer _this, float _yPos){
		_this.transform.localPosition = new Vector3(_this.transform.localPosition.x, _yPos, _this.transform.localPosition.z);	
	}
	
	public static void SetXPos(this SpriteRenderer _this, float _xPos){
		_this.transform.localPosition = new Vector3(_xPos, _this.transform.localPosition.y, _this.transform.localPosition.z);	
	}	
	public static void SetYPos(this GameObject _this, float _yPos){
		_this.transform.localPosition = new Vector3(_this.transform.localPosition.x, _yPos, _this.transform.localPosition.z);	
	}
	public static void SetXPos(this GameObject _this, float _xPos){
		Vector3 tmpPosition = _this.transform.localPosition;
		_this.transform.localPosition = new Vector3( _xPos, tmpPosition.y, tmpPosition.z );	
	}
	public static void SetXPos< T >(this T _this, float _xPos)where T : MonoBehaviour{
		Vector3 tmpPosition = _this.transform.localPosition;
		_this.transform.localPosition = new Vector3( _xPos, tmpPosition.y, tmpPosition.z );	
	}
	public static void SetPos< T >(this T _this, Vector3 _Pos)where T : MonoBehaviour{
		_this.transform.localPosition = _Pos;
	}
	public static void PosZero(this GameObject _this){
		_this.transform.localPosition = Vector3.zero;	
	}
	
	/// <summary>
	/// Uses the world position, not the local one, and returns pixel coordinates from the given
	/// camera.
	/// </summary>
	public static Vector3 ScreenPos(this Transform _this, Camera camera)
	{
		return camera.WorldToScreenPoint (_this.position);
	}

	/// <summary>
	/// Clamps x to 0.5–5.9 and y to 2–7 and fixes z at -1.2, so (10, 1, 0) places the light at
	/// (5.9, 2, -1.2).
	/// </summary>
	public static void SetLightPos( this Light _light, Vector3 _pos ){
		float xPos = Mathf.Clamp( _pos.x, 0.5f, 5.9f );
		float yPos = Mathf.Clamp( _pos.y, 2f, 7f );
		_light.transform.localPosition = new Vector3( xPos, yPos, -1.2f );	
	}
}
