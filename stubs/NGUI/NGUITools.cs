// Stand-in for NGUI (Tasharen): NGUITools.AddChild and the static Localization.
using UnityEngine;

public static class NGUITools
{
	/// <summary>prefab を複製して parent の子にし、親の原点に置く</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localScale = Vector3.one;
		return child;
	}
}

public static class Localization
{
	// ゲームの文字は日本語だけ
	static string[] mLanguages = { "Japanese" };

	public static string[] knownLanguages
	{
		get { return mLanguages; }
	}

	public static string language { get; set; } = "Japanese";
}
