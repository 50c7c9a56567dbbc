// Stand-in for 2D Toolkit (tk2d): tk2dBaseSprite, tk2dSprite, tk2dClippedSprite and
// tk2dSpriteDefinition. A sprite keeps its sprite name, colour and scale; nothing is drawn.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	readonly tk2dSpriteDefinition current = new tk2dSpriteDefinition();

	public Color color { get; set; } = Color.white;

	public Vector3 scale { get; set; } = Vector3.one;

	/// <summary>表示するスプライトを名前で替える（コレクションが無いので名前は何でも通る）</summary>
	public bool SetSprite(string spriteName)
	{
		current.name = spriteName;
		return true;
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		return current;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
}
