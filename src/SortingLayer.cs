/*
 * Applies a serialized sorting layer name and order to every Renderer on this GameObject. This
 * happens when the component wakes and whenever inspector values change, including in edit mode.
 */
using UnityEngine;

class SortingLayerAttribute : PropertyAttribute
{
}

[ExecuteInEditMode, RequireComponent(typeof(Renderer))]
public class SortingLayer : MonoBehaviour {

	public string LayerName
	{
		get { return layerName; }
		// The setters write only to the Renderer components present at that moment; renderers
		// added later get the values on the next Awake, OnValidate or set.
		set { 
			layerName = value;
			Renderer[] renderers =  this.GetComponents<Renderer>();
			foreach(Renderer renderer in renderers){renderer.sortingLayerName = layerName;}
		}
	}
	
	public int OrderInLayer
	{
		get { return orderInLayer; }
		set 
		{
			orderInLayer = value;
			Renderer[] renderers =  this.GetComponents<Renderer>();
			foreach(Renderer renderer in renderers){renderer.sortingOrder = orderInLayer;}
		}
	}

    [SerializeField]
    private int orderInLayer;

	//コンポーネントのキャッシュが使えないので注意
	private Renderer _renderer;

	[SerializeField, SortingLayerAttribute]
    private string layerName = "Default";

	void Awake () {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
	}

	void OnValidate () {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
	}
}
