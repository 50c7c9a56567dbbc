// Stand-in for Unity Standard Assets ImageEffects: Blur and ScreenOverlay camera effects. Nothing
// is rendered; they keep their switch and values.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Blur : MonoBehaviour
	{
	}

	public class ScreenOverlay : MonoBehaviour
	{
		public float intensity;
		public Texture2D texture;
	}
}
