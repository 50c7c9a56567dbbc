/*
 * Static extension helpers for a Unity project: lookups by object name in lists and dictionaries,
 * child-component queries on a Transform, shortcuts for animation, particle, sprite and label
 * components, seconds-to-clock text, and reading single or comma-separated values out of an
 * XmlDocument. None of the methods keep state. The XML readers share one helper, Replace, which
 * strips whitespace before parsing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System;
using System.Globalization;


public static class MyExtention
{
	/// <summary>
	/// Returns true at the first argument found anywhere in the string. With no arguments the loop
	/// never runs and the result is false.
	/// </summary>
	public static bool MultipleContains(this string _this,params string[] str){
		for(int _count=0;_count<str.Length;_count++){
			if(_this.Contains(str[_count])){
				return true;
			}
		}
		return false;
	}




	//null判定
	public static bool IsNull<T> (this T _root)
	{
		return _root == null;
	}
	public static bool NotNull<T>(this T _root){
		return _root != null;
	}

	public static bool IsContain<T>(this List<T> _item,string _name) where T: List<T>
	{
		foreach(var it in _item)
		{
			if(it.ToString() == _name )
			{
				return true;
			}
		}
		return false;
	}
	//-------------
	public static T SearchList<T>(this List<T> _this, string _name) where T : UnityEngine.Object
	{	
		
		
		// Linear scan comparing UnityEngine.Object.name exactly. It returns the first match, or
		// null when the list is empty or nothing matches.
		foreach (var t in _this) {		
			
			if (_name == t.name ) {
		
				return t;
			}
		}
		
		return null;
	}
	public static T ContainList<T>(this List<T> _this, string _name) where T : UnityEngine.Object
	{	
		// Matches on a substring, so "Coin" finds "GoldCoin". The first match in list order wins.
		foreach (var t in _this) {
			if (t.name.Contains (_name)) {		
				
				return t;
			}
		}
		
		return null;
	}
	public static int SearchNo<T>(this List<T> _this,string _name)where T : UnityEngine.Object{
		int no=-1;
		// The loop does not stop at a hit, so it returns the index of the last element with that
		// exact name, or -1 when there is none. For names [a,b,a] and "a" the result is 2.
		for(int i= 0;i<_this.Count;i++)
		{
			if(_name == _this[i].name)
			{
				no = i;	
				
			}
			
		}

		return no;
	}


	// 自身を含む子オブジェクトをListで返す
	public static List<T> GetAllChildren<T> (this Transform _this,bool includeInactive=true) where T : Component
	{
		// GetComponentsInChildren includes the root object itself, and the list is then sorted by
		// name.
		var result = _this
			.GetComponentsInChildren<T> (includeInactive)
			.OrderBy (t => t.name)
			.ToList ();
		
		// The comparison is by reference, so it only drops the root when T is Transform. For any
		// other component type the root's own component stays in the list.
		result.RemoveAll (t => t == _this);
		
		return result;
	}
	//あるT型の親の子供たちを返す
	public static List<T> GetOptionalChildren<T>(this Transform _this,string _name, bool includeInactive = true) where T : Component
	{
	
		var result = _this
			.GetComponentsInChildren<T>(includeInactive)
				.OrderBy(t => t.name)
				.ToList();
		result.RemoveAll(t => t == _this);
		//......................											⇩追加点（普通はtのName検索をしていない）↓
		if(_name != string.Empty)result.RemoveAll(t => t.name.Contains(_name) == false);
		return result;
	}
	//第一階層だけセレクトする
	public static List<GameObject> GetChiildOnly<T>(this Transform _this) where T : MonoBehaviour{
		
		List<GameObject> Objects = new List<GameObject>();
		
		foreach (Transform go in _this.transform) {
			Objects.Add(go.gameObject);
		}
		
		return Objects;
	}

	//第一階層だけセレクトする
	public static List<T> GetComponentChiildOnly<T>(this Transform _this) where T : Component{
		List<T> sp = new List<T>();
		
		foreach (Transform go in _this.transform) {

			
			// GetComponent gives null for a child without T, and that null is still added, so the
			// list has one slot per direct child.
			sp.Add(go.gameObject.GetComponent<T>());
			
		}
		
		return sp;
	}
	//-------------------------//
	
	
	public static bool IsEqual<T>(this List<T> _lists,List<T> _items) where T : UnityEngine.Object{
		// Lists of different lengths start out false. The loop then compares the shared prefix
		// element by element with Unity's == operator. Two empty lists give true.
		bool equals = _lists.Count == _items.Count;
		for(int index=0;index<_lists.Count&&index<_items.Count;index++){
			equals &= (_lists[index]==_items[index]);
		}
		return equals;
	}
	public static void AddList<T>(this List<T> _list ,params T[] _items){
		for(int no = 0;no<_items.Length;no++){
			_list.Add(_items[no]);
		}
	}

	//テーブルに登録する
	public static void AddTable<T,K>(this Dictionary<T,K> _table,T[] _key,K[] _value){
		// Keys already in the table are skipped, so the existing value wins. Among duplicate keys
		// in the array, the first pair wins. _value is read at the key's index, so it must be at
		// least as long as _key.
		for(int no = 0;no<_key.Length;no++){
			if(!_table.ContainsKey(_key[no])){
				_table.Add(_key[no],_value[no]);
			}
		}
	}
	public static void AddTable<T,K>(this Dictionary<T,K> _table,List<T> _key,List<K> _value){
		for(int no = 0;no<_key.Count;no++){
			if(!_table.ContainsKey(_key[no])){
				_table.Add(_key[no],_value[no]);
			}
		}
	}

	//---１２ー２　ゲームオブジェクトのコンポーネント取得省略

	//tk2dSpriteを取得
	public static tk2dSprite Get_tk2d(this Transform _this){
		return _this.GetComponent<tk2dSprite>();
	}

	public static SpriteRenderer GetSpriteRenderer(this Transform _this){
		return _this.GetComponent<SpriteRenderer>();
	}
	//---１２ー３　Rotationの値を範囲で判定
	public static bool RotationRange(this float _this,float criteria,float range){
		// Both bounds are clamped into 0..180. With criteria 170 and range 20, min is 150 and max
		// is 180, so 175 passes and 185 fails.
		float min = Mathf.Clamp(criteria - range, 0f, 180f);
		float max = Mathf.Clamp(criteria + range, 0f, 180f);
		return _this >= min && _this <= max;
	}
	//---１２ー４　線分を引く
	public static void MyLineDrow(this GameObject _this,Vector3 start,Vector3 end)
	{
		// Reuses an existing LineRenderer and adds one only when none is present, so repeated
		// calls move the same line.
		var lr = _this.GetComponent<LineRenderer> ();
		if (lr == null) {
			
			lr = _this.AddComponent<LineRenderer>();
		}
		
		// Both points are shifted by Vector3.back, one unit toward negative z. Only positions 0
		// and 1 are set.
		lr.SetPosition(0, start + Vector3.back);
		lr.SetPosition(1, end + Vector3.back);


	}



	//---１２ー５　アニメーションをプレイ
	public static void PlayAnimator<T>(this T _this,string _name) where T:Component{
		Animator anim = _this.gameObject.GetComponent<Animator>();
		if(anim != null){
			anim.Play(_name);
		}
	}

	//Animation
	public static void PlayAnime<T>(this T _this) where T:Component{
		// Same null guard for the legacy Animation component. Play without a name plays its
		// default clip.
		Animation anim = _this.gameObject.GetComponent<Animation>();
		if(anim != null){
			anim.Play();
		}
	}
	public static void PlayAnime<T>(this T _this,string _name) where T:Component{
		Animation anim = _this.gameObject.GetComponent<Animation>();
		if(anim != null){
			anim.Play(_name);
		}
	}
	public static void StopAnime<T>(this T _this) where T:Component{
		Animation anim = _this.gameObject.GetComponent<Animation>();
		if(anim != null){
			anim.Stop();
		}
	}

	public static Vector2 Vec2(this Vector3 _this){
		return new Vector2(_this.x,_this.y);
	}
	
	//tk2dSpriteのスケール調整
	public static void SetScale(this tk2dSprite _this,float arg_scale,bool arg_transform=false){
		// True scales the Transform; false sets the tk2dSprite's own scale and leaves the
		// Transform untouched. In both cases z is fixed at 1.
		if(arg_transform){
			_this.transform.localScale = new Vector3(arg_scale,arg_scale,1f);
		}
		else{
			_this.scale = new Vector3(arg_scale,arg_scale,1f);
		}
	}
	public static void SetScale(this tk2dSprite _this,Vector3 arg_scale,bool arg_transform=false){
		if(arg_transform){
			_this.transform.localScale = arg_scale;
		}
		else{
			_this.scale = arg_scale;
		}
	}
	public static void SetScale(this tk2dSpriteAnimator _this,float arg_scale,bool arg_transform=false){
		if(arg_transform){
			_this.transform.localScale = new Vector3(arg_scale,arg_scale,1f);
		}
		else{
			_this.Sprite.scale = new Vector3(arg_scale,arg_scale,1f);
		}
	}
	public static void SetScale(this tk2dSpriteAnimator _this,Vector3 arg_scale,bool arg_transform=false){
		if(arg_transform){
			_this.transform.localScale = arg_scale;
		}
		else{
			_this.Sprite.scale = arg_scale;
		}
	}


	public static void FitItemBox(this UISprite _this,int _size=70){
		_this.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		// MakePixelPerfect first resets the widget to its sprite's native size, so the comparison
		// below uses the source proportions.
		_this.MakePixelPerfect();
		var w = _this.width;
		var h = _this.height;
		// The longer side is set to _size and the aspect is locked to that side, so a 140x70
		// sprite ends up 70 wide and 35 high. A square sprite takes the width branch.
		if(h>w){
			_this.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			_this.height = _size;
		}else if(w>h){
			_this.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			_this.width  = _size;
		}else if(h==w){
			_this.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			_this.width  = _size;
		}

	}

	public static void Emission(this ParticleSystem _this,bool _value){
		// EmissionModule is a struct that writes through to its ParticleSystem, so setting enabled
		// on this local copy takes effect.
		ParticleSystem.EmissionModule em=_this.emission;
		em.enabled = _value;
	}

	public static void EmissionOn(this ParticleSystem _this){
		ParticleSystem.EmissionModule em=_this.emission;
		em.enabled = true;
	}
	public static void EmissionOff(this ParticleSystem _this){
		ParticleSystem.EmissionModule em=_this.emission;
		em.enabled = false;
	}


	public static void SetTextFloat(this tk2dTextMesh _this,float value,string format=""){
		// An empty format uses the default ToString; any other format string is passed through,
		// for example "N0".
		_this.text = format == string.Empty ? value.ToString() : value.ToString(format);
	}
	public static void SetTextInt(this tk2dTextMesh _this,int value,string format=""){
		_this.text = format == string.Empty ? value.ToString() : value.ToString(format);
	}

	public static void CheckPlay(this Animation _this){
		// Starts the default clip only when nothing is playing, so a running clip is not
		// restarted. A null Animation is tolerated.
		if(_this != null && _this.isPlaying==false){
			_this.Play();
		}
	}



	public static bool HasFlag(this Enum _this,Enum arg_flag){
		// True when any bit is shared, not only when all flag bits are set. For value 0b0110 and
		// flag 0b0011 the result is true.
		return (Convert.ToInt64(_this) & Convert.ToInt64(arg_flag)) != 0;

	}

	//ビットを全部追加する ビット演算以外では、これは駄目
	public static int GetBitGravity(this NendUnityPlugin.Common.Gravity[] _this){

		// ORs every entry into one bit mask. An empty array gives 0.
		int bit =0;
		for(int i=0;i<_this.Length;i++){
			bit = bit | (int)_this[i];
		}
		return bit;
	}
	public static bool HasFlag(this int _this,int flag){
		return (_this & flag) != 0;
	}

	/// <summary>
	/// forward方向に対してどれくらい傾いているか算出する.
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="forward">Forward.</param>
	private static float GetForwardDiffPoint(Vector2 forward){

		if (forward.Equals(Vector2.up)) {
			return 90f;
		} else if (forward.Equals(Vector2.right)) {
			return 0f;
		} else {
			return 0f;
		}

	}


	//デシマル系
	public static string CountToTime(this decimal _this)
	{
		decimal Second = 0;
		decimal Minutes = 0;
		decimal Hours = 0;
		

		
		// Computes hours, then minutes from the remainder, then seconds via modulo 60, each
		// floored. 3725 gives "01:02:05". Hours above 99 print with more digits.
		Hours = Math.Floor(_this / (60 * 60));
		Minutes = Math.Floor((_this - (Hours * 60 * 60)) / 60);
		Second = Math.Floor(_this % 60);

		
		string text = String.Format("{0:00}:{1:00}:{2:00}", Hours, Minutes, Second);
		return text;
		
	}

	// 秒数を"時間：分：秒"の形式へ変換
	public static string CountToTime(this double _this)
	{
		double Second = 0;
		double Minutes = 0;
		double Hours = 0;
		
		Hours = Math.Floor(_this / (60 * 60));
		Minutes = Math.Floor((_this - (Hours * 60 * 60)) / 60);
		Second = Math.Floor(_this % 60);
		
		string text = String.Format("{0:00}:{1:00}:{2:00}", Hours, Minutes, Second);
		return text;
		
	}

	// 秒数を"分：秒"の形式へ変換
	public static string CountToMinutesTime(this double _this)
	{
		
		double Minutes = 0;
		double Second = 0;
		
		// Minutes are not wrapped into hours, so 3725 seconds gives "62:05".
		Minutes = Math.Floor(_this / 60);
		Second = Math.Floor(_this % 60);
		
		string text = String.Format("{0:00}:{1:00}", Minutes, Second);
		return text;
		
	}


	//XMLデータ用
	public static decimal DecimalParse(this XmlDocument _this,string tag){
		// Reads only the first node matched by the XPath in tag. Whitespace is stripped first, and
		// text that fails to parse leaves the value at 0.
		string text = Replace(_this.SelectNodes(tag)[0].InnerText);
		decimal value = 0;
		decimal.TryParse(text,NumberStyles.Number,CultureInfo.InvariantCulture,out value);
		return value;
	}
	public static float SingleParse(this XmlDocument _this,string tag){
		string text = Replace(_this.SelectNodes(tag)[0].InnerText);
		float value = 0;
		float.TryParse(text,NumberStyles.Float|NumberStyles.AllowThousands,CultureInfo.InvariantCulture,out value);
		return value;
	}
	public static int IntParse(this XmlDocument _this,string tag){
		string text = Replace(_this.SelectNodes(tag)[0].InnerText);
		int value = 0;
		// Unlike the decimal and float readers, this one parses with the current culture.
		int.TryParse(text,out value);
		return value;
	}
	public static float FroatParse(this XmlDocument _this,string tag){
		string text = Replace(_this.SelectNodes(tag)[0].InnerText);
		float value = 0;
		float.TryParse(text,NumberStyles.Float|NumberStyles.AllowThousands,CultureInfo.InvariantCulture,out value);
		return value;
	}
	public static string StringParse(this XmlDocument _this,string tag){
		string text = Replace(_this.SelectNodes(tag)[0].InnerText);

		return text;
	}

	public static decimal[] DecimalParses(this XmlDocument _this,string tag){
		// Whitespace is removed before splitting on commas, so " 1, 2 ,3" yields three entries. An
		// entry that fails to parse stays 0 in its slot.
		string[] text = Replace(_this.SelectNodes(tag)[0].InnerText).Split(',');
		decimal[] value = new decimal[text.Length];
		for(int i = 0;i<text.Length;++i){
			decimal.TryParse(text[i],NumberStyles.Number,CultureInfo.InvariantCulture,out value[i]);
		}
		return value;
	}
	public static float[] SingleParses(this XmlDocument _this,string tag){
		string[] text = Replace(_this.SelectNodes(tag)[0].InnerText).Split(',');
		float[] value = new float[text.Length];
		for(int i = 0;i<text.Length;++i){
			float.TryParse(text[i],NumberStyles.Float|NumberStyles.AllowThousands,CultureInfo.InvariantCulture,out value[i]);
		}
		return value;
	}
	public static int[] IntParses(this XmlDocument _this,string tag){
		string[] text = Replace(_this.SelectNodes(tag)[0].InnerText).Split(',');
		int[] value = new int[text.Length];
		for(int i = 0;i<text.Length;++i){
			int.TryParse(text[i],out value[i]);
		}
		return value;
	}
	public static string[] StringParses(this XmlDocument _this,string tag){
		string[] text = Replace(_this.SelectNodes(tag)[0].InnerText).Split(',');

		return text;
	}

	//疑似文字コンバート（仮）
	static string Replace(string text){
		// Removes newlines, half-width and full-width spaces and tabs everywhere, including spaces
		// inside string values.
		return text.Replace("\n", string.Empty).Replace(" ", string.Empty).Replace("　", string.Empty).Replace("\t",string.Empty);
	}

	public static string ColorToUInt(this Color _this){
		Color col = _this;

		// Each channel is scaled to 0..255 and floored, so 0.5 becomes 127 (7F). Alpha is ignored,
		// and the result is "#RRGGBB" text.
		int r = Mathf.FloorToInt(col.r * 255);
		int g = Mathf.FloorToInt(col.g * 255);
		int b = Mathf.FloorToInt(col.b * 255);

		return String.Format("#{0:X2}{1:X2}{2:X2}",r,g,b);
	}

	public static Color UIntToColor(this uint _this){
		float f = 1f / 255f;


		Color col = Color.black;

		// Reads 0xRRGGBB from the low 24 bits and ignores anything above; alpha is always 1.
		// 0xFF8000 gives r 1, g about 0.502 and b 0.
		col.r = f * ((_this >> 16) & 0xFF);
		col.g = f * ((_this >> 8) & 0xFF);
		col.b = f * (_this & 0xFF);
		col.a = 1f ;
		return col;
	}


}
