// Stand-in for the TextureScale script (resizes a Texture2D in place). The stand-in engine keeps
// no pixels, so there is nothing to resample.
using UnityEngine;

public static class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
	}
}
