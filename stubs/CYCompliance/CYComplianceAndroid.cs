// Stand-in for the publisher's EULA (terms of use) dialog plug-in on Android. No dialog: it prints
// the terms address and remembers which version was shown.
using UnityEngine;

public class CYComplianceAndroid
{
	/// <summary>最後に出した規約の版（まだなら 0）</summary>
	public static int ShownVersion { get; private set; }

	public bool show(int version, string url)
	{
		ShownVersion = version;
		Debug.Log("EULA dialog " + version + ": " + url);
		return true;
	}
}
