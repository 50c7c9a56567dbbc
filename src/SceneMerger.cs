/*
 * When this component wakes, it removes the first active object named _overlay. It then additively
 * loads, by name, every scene in content_list whose check flag is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneMerger : MonoBehaviour
{
    [HideInInspector]
    public List<SceneContent> content_list = new List<SceneContent>();

    void Awake()
    {
        ClearOverlay();

        foreach (SceneContent content in content_list)
        {
            if (content.check) Application.LoadLevelAdditive(content.name);
        }
    }

    public void ClearOverlay()
    {
        GameObject ov = GameObject.Find("_overlay");
        // DestroyImmediate removes the overlay at once, before any of the scene loads below are
        // requested.
        if (ov) DestroyImmediate(ov);
    }
}

[System.Serializable]
public class SceneContent
{
    public bool check;
    public string name;
    public SceneContent(){}
    public SceneContent(string _name, bool _check)
    {
        name = _name;
        check = _check;
    }
}
