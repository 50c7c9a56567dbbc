/*
 * Loads every GameObject under the Resources path built from "TextureResource", instantiates each
 * at the origin and keeps its ResourceObject component. The manager persists across scene loads,
 * and in Start it reparents the copies under itself at local zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ResourceManager : MonoBehaviour {
    List<ResourceObject> resource = new List<ResourceObject>();
    void Awake()
    {
        LoadInstantate();
        DontDestroyOnLoad(this);
    }
    void LoadInstantate()
    {
        string LoadResourceObj = PublicMethod.StringBuild("TextureResource");
        UnityEngine.Object[] resources = Resources.LoadAll(LoadResourceObj, typeof(GameObject));
        foreach (var res in resources)
        {
            GameObject copy = (GameObject)Instantiate(res, Vector3.zero, Quaternion.identity);
            resource.Add(copy.GetComponent<ResourceObject>());
        }

    }

    void Start()
    {
        //アトラスをマネージャの小要素に
        resource.ForEach(t => t.transform.parent = transform);
        resource.ForEach(t => t.transform.localPosition = Vector3.zero);
    }
}
