/*
 * Drives a full-screen NGUI sprite as a fade overlay plus an optional loading indicator, reached
 * through the static Singleton instance. LoadLevel chains Darkly and then Brightly. Darkly raises
 * alpha to 1, unloads unused assets, runs the callback and loads the scene. Brightly stops the
 * loading indicator and fades back to 0. LoadingStart and LoadingStop start and stop the ILoading
 * coroutine by name.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : Singleton<FadeManager>
{
	public enum Type{
		NGUI,
		Texture_未実装,
	}
	
	public Type 		type;
	[SerializeField] 			UISprite 		ngui;
	public  UISprite 			NGUISprite		{get{return ngui;} set{ngui=value;}}
	[SerializeField] 			UISprite 		nowloading;			//	ローディングアニメ画像
	public  UISprite 			NowLoading		{get{return nowloading;} set{nowloading=value;}}
	[SerializeField] 			UILabel 		nowloading_label;	//	ローディング用ラベル
	public  UILabel 			NowLoadingLabel		{get{return nowloading_label;} set{nowloading_label=value;}}
	[SerializeField] 			UILabel 		nowloading_dot;		//	ローディング用ドット
	public  UILabel 			NowLoadingDot		{get{return nowloading_dot;} set{nowloading_dot=value;}}

	public 		bool 		isFading		{set; get;}	//フェード演出中かどうかのフラグ

	void Awake()
	{
		// A panel is added at depth 50 only when none exists, so a panel set up in the scene keeps
		// its own depth.
		if( base.gameObject.GetComponent<UIPanel>() == null ){
			UIPanel panel = base.gameObject.AddComponent<UIPanel>();
			panel.depth = 50;
		}
	}

	public static void SetActive( bool active, float alpha = 1.0f )
	{
		Singleton<FadeManager>.Instance._SetActive(active, alpha );
	}
	void _SetActive( bool active, float alpha )
	{
		ngui.SetActive( active );
		ngui.SetColor( alpha );
	}
	// フェードイン→切り替え→フェードアウト
	public void LoadLevel (string scene, float intime, float outtime)
	{
		base.StartCoroutine (this.TransScene (scene, intime, outtime));
	}
	/// <summary>
	/// Brightly runs only if this object survives the scene change that Darkly triggers.
	/// </summary>
	IEnumerator TransScene( string scene, float intime, float outtime ){

		yield return base.StartCoroutine(Darkly (scene, intime));
		yield return base.StartCoroutine(Brightly (outtime));
	}
	
	public IEnumerator Darkly( string scene, float interval, System.Action action = null )
	{
		ngui.SetActive( true );
		ngui.SetColor( 0.0f );
		yield return null;
		
		float time = 0f;
		// Mathf.Lerp clamps its factor, so the last frame's overshoot still gives 1; with interval
		// 0.5, a time of 0.25 gives alpha 0.5.
		while( time <= interval )
		{
			time += Time.deltaTime;
			float alpha = Mathf.Lerp(0.0f, 1.0f, time / interval);
			ngui.SetColor( alpha );
			yield return null;
		}
		ngui.SetColor( 1.0f );
		yield return Resources.UnloadUnusedAssets();

		if(action != null) action();
		Application.LoadLevel( scene );
	}

	//	ローディングスタート
	public static void LoadingStart()
	{
		Singleton<FadeManager>.Instance._LoadingStart();
	}
	public static void LoadingStop()
	{
		Singleton<FadeManager>.Instance._LoadingStop();
	}
	void _LoadingStart()
	{
		// Started by name so that StopCoroutine("ILoading") can end it; the loop never exits on
		// its own.
		StartCoroutine ("ILoading");
	}
	void _LoadingStop()
	{
		StopCoroutine ("ILoading");
		if( nowloading != null ){
			nowloading.SetActive( false );
		}
		if( nowloading_label != null ){
			nowloading_label.SetActive( false );
		}
		if( nowloading_dot != null ){
			nowloading_dot.text = string.Empty;
		}
	}
	IEnumerator ILoading()
	{
		ngui.SetActive( true );
		ngui.SetColor( 1.0f );
		if( nowloading != null ){
			nowloading.SetActive( true );
		}
		if( nowloading_label != null ){
			nowloading_label.SetActive( true );
		}
		int count = 1 ;
		while( true ){
			if( nowloading != null || nowloading_label != null ){
				// Adds a dot every fifth frame and clears the text once it reaches five
				// characters, so one to four dots show in turn.
				if( nowloading_dot != null && count % 5 == 0 ){
					nowloading_dot.text += '.';			//	ドット数がかわらないと負荷がかからない
					
					if ( nowloading_dot.text.Length >= 5 ){
						nowloading_dot.text = string.Empty;
					}
				}
			}
			count ++;
			yield return null;
		}
	}

	public IEnumerator Brightly ( float interval )
	{
		ngui.SetActive( true );
		ngui.SetColor( 1.0f );
		
		yield return null;
		
		// Hides the loading indicator one frame after the overlay is forced opaque, before the
		// fade out begins.
		_LoadingStop ();
		float time = 0f;
		
		while (time <= interval) {
			time += Time.deltaTime;
			
			float alpha = Mathf.Lerp (1.0f, 0f, time / interval);
			ngui.SetColor (alpha);
			yield return null;
		}
		ngui.SetColor (0f);
		ngui.SetActive( false );
		
		yield return null;
	}
}
