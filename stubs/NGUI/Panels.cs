// Stand-in for NGUI (Tasharen): UIPanel, UIAnchor and UIAtlas, holding the values the game sets.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth { get; set; }
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset;
}

public class UIAtlas : MonoBehaviour
{
}
