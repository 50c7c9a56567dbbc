/*
 * Reuses GameObjects per prefab, keyed by the prefab's instance ID in one dictionary. A request
 * returns the first inactive pooled copy, moved into place and reactivated, or else instantiates a
 * new child of the pool. Release only deactivates the object. A coroutine started by PoolCheck
 * periodically destroys inactive copies beyond PrepareCount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ObjectPool : Singleton <ObjectPool> {

    [SerializeField]
    private int 最大値 = 30;
    [SerializeField]
    private int 期待値 = 20;
	[SerializeField]
    float interval = 60;

 // オブジェクトプール
    Dictionary<int, List<GameObject>> pooledGameObjects = new Dictionary<int, List<GameObject>>();

    public int MaxCount { get { return 最大値; } }

    public int PrepareCount { get { return 期待値; } }

    public static GameObject GetGameObject(GameObject prefab) {

        // This overload places the copy at the prefab's own position and local rotation.
        return Instance._GetGameObject(prefab, prefab.transform.position, prefab.transform.localRotation);
    }

    public static GameObject GetGameObject(GameObject prefab, Vector3 position) {

        return Instance._GetGameObject(prefab, position, Quaternion.identity);

    }

    public static GameObject GetGameObject(GameObject prefab, Vector3 position, Quaternion rotation) {

        return Instance._GetGameObject(prefab, position, rotation);

    }

    public GameObject _GetGameObject(GameObject prefab, Vector3 position, Quaternion rotation) {

        //パレットチェック
        int instanceId = prefab.GetInstanceID();
        if (pooledGameObjects.ContainsKey(instanceId) == false) {
            pooledGameObjects.Add(instanceId, new List<GameObject>());
        }
            
        //パレットに空きがある場合は再利用する
        List<GameObject> childs = pooledGameObjects[instanceId];

        //存在してないかもしれないのを削除
        childs.RemoveAll(obj => obj == null);

        GameObject go = null;
        
        // Destroyed entries have already been dropped, so every go checked here is live. Because
        // the test is activeInHierarchy, a copy under an inactive parent also counts as free.
        for (int i = 0; i < childs.Count; i++) {
            go = childs[i];

            if (go.activeInHierarchy == false) {
                    
                go.transform.position = position;
                go.transform.rotation = rotation;
                    
                go.SetActive(true);
                    
                return go;
            }
                
        }
            
        //パレットの空き状態が見つからない場合は、新規生成
        go = Instantiate(prefab, position, rotation) as GameObject;
        //親をthisにする
        go.transform.parent = this.transform;

        // The new copy is tracked at once, so it can be reused after ReleaseGameObject.
        childs.Add(go);

        return go;
    }

    public static void PoolCheck()
    {
        Instance.RemoveObjectCheck();
    }
    

    void RemoveObjectCheck()
    {
        StartCoroutine(IRemoveObjectCheck());
    }


    IEnumerator IRemoveObjectCheck()
    {

        while (true) 
        {
            RemoveOnject(PrepareCount);
            // Trims once immediately, then again every interval seconds.
            yield return new WaitForSeconds(interval);
        }

    }

    //オブジェクトを削除する
    void RemoveOnject(int max)
    {
        //テーブル
        foreach (var key in pooledGameObjects.Keys)
        {
            pooledGameObjects[key].RemoveAll(obj => obj == null);
            if (pooledGameObjects[key].Count > max)
            {
                // Only the surplus over max is destroyed, and only inactive copies count. With 25
                // entries and max 20, up to five inactive ones go, in list order; active ones are
                // kept.
                int count = pooledGameObjects[key].Count - max;

                //削除
                foreach(var obj in pooledGameObjects[key].ToArray())
                {
                    if(count == 0){break;}
                    if(!obj.activeSelf)
                    {
                        pooledGameObjects[key].Remove(obj);
                        GameObject.Destroy(obj);
                        count --;   
                    }
                    
                }
            }
        }
    }


    public static void ReleaseGameObject(GameObject go,bool poolparent = false) {

        Instance._ReleaseGameObject(go,poolparent);

    }

    public void _ReleaseGameObject(GameObject go,bool poolparent) {

        // Deactivating is the whole release: the object stays in its list and becomes available to
        // the next request for the same prefab.
        go.SetActive(false);

        if (poolparent)
            go.transform.parent = this.transform;
        
    }

	

}
