/*
 * Extension methods that set the colour or alpha of sprites, UI widgets, materials and Color
 * values. The integer overloads take 0–255 channels and divide by 255f, so (255, 128, 0) becomes
 * about (1, 0.502, 0). The float overloads keep RGB and replace only alpha, and InVisible sets
 * alpha to 0 while keeping RGB.
 */
using UnityEngine;

public static class ColorExtention {
	
	/// <summary>
	/// Copies the colour, edits alpha and assigns it back, because the colour property returns a
	/// struct copy.
	/// </summary>
	public static void SetColor( this SpriteRenderer _this, float arg_alpha ){
		Color spriteColor = _this.color;
		spriteColor.a = arg_alpha;
		_this.color = spriteColor;
	}
	
	/// <summary>
	/// The three-argument Color constructor sets alpha to 1, so these overloads also make the
	/// sprite opaque. Values above 255 give channels above 1, since nothing clamps them.
	/// </summary>
	public static void SetColor( this SpriteRenderer _this , int _r , int _g , int _b ){
		_this.color = new Color( _r / 255f , _g / 255f , _b / 255f );
	}
	
	public static void SetColor( this tk2dSprite _this , int _r , int _g , int _b ){
		_this.color = new Color( _r / 255f , _g / 255f , _b / 255f );
	}
	
	public static void SetColor( this UISprite _this , int _r , int _g , int _b ){
		_this.color = new Color( _r / 255f , _g / 255f , _b / 255f );
	}

	public static void InVisible( this tk2dSprite _this ){
		_this.color = new Color (_this.color.r, _this.color.g, _this.color.b, 0);
	}
	
	public static void InVisible( this UISprite _this ){
		_this.color = new Color (_this.color.r, _this.color.g, _this.color.b, 0);
	}
	
	public static void InVisible( this UI2DSprite _this ){
		_this.color = new Color ( _this.color.r, _this.color.g, _this.color.b, 0);
	}
	
	public static void InVisible( this UILabel _this ){
		_this.color = new Color ( _this.color.r, _this.color.g, _this.color.b, 0);
	}
	
	public static void InVisible( this SpriteRenderer _this ){
		_this.color = new Color ( _this.color.r, _this.color.g, _this.color.b, 0);
	}
	
	/// <summary>
	/// Sets alpha to 128/255, about 0.502, for a half-transparent look with RGB unchanged.
	/// </summary>
	public static void Skelton( this UISprite _this ){
		Color tmpColor = _this.color;
		_this.color = new Color( tmpColor.r, tmpColor.g, tmpColor.b, 128 / 255f );
	}
	/// <summary>
	/// Color.gray, Color.white and Color.black all have alpha 1, so these helpers also clear any
	/// transparency.
	/// </summary>
	public static void Gray( this tk2dSprite _this ){
		_this.color = Color.gray;
	}
	public static void Gray( this SpriteRenderer _this ){
		_this.color = Color.gray;
	}
	public static void Gray< T>( this T _this )where T : UIWidget{
		_this.color = Color.gray;
	}
	public static void White< T>( this T _this )where T : UIWidget{
		_this.color = Color.white;
	}
	public static void White( this tk2dSprite _this ){
		_this.color = Color.white;
	}
	public static void White( this SpriteRenderer _this ){
		_this.color = Color.white;
	}
	public static void Black( this tk2dSprite _this ){
		_this.color = Color.black;
	}
	public static void Black( this SpriteRenderer _this ){
		_this.color = Color.black;
	}
	public static void Black( this UISprite _this ){
		_this.color = Color.black;
	}
	
	public static void SetColor( this Material _this, Color arg_color){
		_this.color = arg_color;
	}
	
	public static void SetColor( this Material _this, float arg_alpha){
		Color materialColor = _this.color;
		_this.color = new Color(materialColor.r,materialColor.g, materialColor.b, arg_alpha);
	}
	
	/// <summary>
	/// A ref extension replaces the caller's own variable, so it can be called on a local or a
	/// field but not on a property such as a material's colour.
	/// </summary>
	public static void SetColor( this ref Color _this, Color arg_color){
		_this = arg_color;
	}
	
	public static void SetColor( this ref Color _this, float arg_alpha){
		_this = new Color(_this.r,_this.g, _this.b, arg_alpha);
	}
	
	public static void SetColor( this tk2dSprite _this, Color arg_color){
		_this.color = arg_color;
	}
	
	public static void SetColor( this tk2dSprite _this, float arg_alpha){
		Color tk2dSpriteColor = _this.color;
		_this.color = new Color(tk2dSpriteColor.r,tk2dSpriteColor.g, tk2dSpriteColor.b, arg_alpha);
	}

	/// <summary>
	/// Takes RGB from arg_color and alpha only from arg_alpha, ignoring arg_color.a. For example,
	/// red with 0.3 gives (1, 0, 0, 0.3).
	/// </summary>
	public static void SetColor( this tk2dSprite _this, Color arg_color, float arg_alpha ){
		_this.color = new Color( arg_color.r, arg_color.g, arg_color.b, arg_alpha );
	}
	
	public static void SetColor( this tk2dBaseSprite _this, Color arg_color){
		_this.color = arg_color;
	}
	
	public static void SetColor( this tk2dBaseSprite _this, float arg_alpha){
		Color tk2dBaseSpriteColor = _this.color;
		_this.color = new Color(tk2dBaseSpriteColor.r, tk2dBaseSpriteColor.g, tk2dBaseSpriteColor.b, arg_alpha);
	}
	
	public static void SetColor( this tk2dBaseSprite _this, Color arg_color, float arg_alpha ){
		_this.color = new Color( arg_color.r, arg_color.g, arg_color.b, arg_alpha );
	}
}
