// Stand-in for the SocialConnector share plug-in: the phone's share sheet. It prints what would be shared.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url = null, string textureUrl = null)
	{
		Debug.Log("SocialConnector.Share: " + text + " " + url + " " + textureUrl);
	}
}
