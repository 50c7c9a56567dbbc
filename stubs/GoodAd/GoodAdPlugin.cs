// Stand-in for the GoodAd ad SDK bridge. No network: it remembers its receiver and how many
// movies it was asked to show.
using UnityEngine;

public static class GoodAdPlugin
{
	static GameObject receiver;

	public static int ShownCount { get; private set; }

	public static void Init(GameObject go)
	{
		receiver = go;
	}

	public static void GoodAdShow()
	{
		ShownCount++;
	}
}
