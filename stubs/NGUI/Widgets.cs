// Stand-in for NGUI (Tasharen): the widgets UIRect, UIWidget, UISprite, UI2DSprite, UILabel and
// UITexture. They keep the state the game sets (colour/alpha, size, depth, sprite, text); nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight,
	}

	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width { get; set; } = 100;

	public int height { get; set; } = 100;

	public int depth { get; set; }

	public AspectRatioSource keepAspectRatio { get; set; }

	/// <summary>アトラスが無いので大きさはそのまま</summary>
	public virtual void MakePixelPerfect()
	{
	}
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D { get; set; }
}

public class UILabel : UIWidget
{
	public string text { get; set; } = string.Empty;
}

public class UITexture : UIWidget
{
}
