// Stand-in for 2D Toolkit (tk2d): tk2dCamera, tk2dCameraAnchor, tk2dButton and tk2dTextMesh.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public Camera ScreenCamera
	{
		get { return GetComponent<Camera>(); }
	}
}

public class tk2dCameraAnchor : MonoBehaviour
{
	/// <summary>画面の端に合わせ直す（画面が無いので何もしない）</summary>
	public void ForceUpdateTransform()
	{
	}
}

public class tk2dButton : MonoBehaviour
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; }
}
