/*
 * Base component that keeps its own Transform and GameObject in fields and routes the parent,
 * position and scale accessors through them. The caches are filled in Awake, and again on first
 * read if still null, so they work even before Awake has run.
 */
using UnityEngine;

/// <summary>
/// ObjectPool で使い回すオブジェクトの基底クラス。Transform と GameObject をキャッシュして使う。
/// </summary>
public class BaseObject : MonoBehaviour
{
    private Transform cacheTransform;
    private GameObject cacheGameObject;

    public Transform CacheTransform
    {
        get
        {
            if (cacheTransform == null) cacheTransform = transform;
            return cacheTransform;
        }
    }

    public GameObject CacheGameObject
    {
        get
        {
            if (cacheGameObject == null) cacheGameObject = gameObject;
            return cacheGameObject;
        }
    }

    public Transform Parent
    {
        get { return CacheTransform.parent; }
        set { CacheTransform.parent = value; }
    }

    public Vector3 Position
    {
        set { CacheTransform.position = value; }
    }

    public Vector3 LocalPosition
    {
        get { return CacheTransform.localPosition; }
        set { CacheTransform.localPosition = value; }
    }

    public Vector3 LocalScale
    {
        set { CacheTransform.localScale = value; }
    }

    /// <summary>
    /// Protected and virtual so subclasses can override it. An override that skips base.Awake()
    /// leaves the caches to be filled on first use.
    /// </summary>
    protected virtual void Awake()
    {
        cacheTransform = transform;
        cacheGameObject = gameObject;
    }

    /// <summary>親を替えてから親の中での位置を決める</summary>
    public void SetTransForm(Transform parent, Vector3 localPosition)
    {
        Parent = parent;
        LocalPosition = localPosition;
    }
}
