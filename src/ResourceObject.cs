/*
 * Holds serialized references to UIAtlas assets and materials; it has no behavior of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceObject : MonoBehaviour {

    [SerializeField]
    private List<UIAtlas> atlas = new List<UIAtlas>();

    [SerializeField]
    private List<Material> material = new List<Material>();
}
