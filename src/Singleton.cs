/*
 * Gives component type T a static Instance that, on first access, finds an active T in the loaded
 * scenes and caches it. Nothing is created: if none exists it logs a warning, returns null and
 * searches again on the next access. The check uses Unity's null, so a destroyed instance also
 * triggers a new search.
 */
using UnityEngine;

/// <summary>
/// Singleton対応のMonoBehaviour
/// </summary>
/// <typeparam name="T">Singletonにするクラス</typeparam>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    #region フィールド

    /// <summary>
    /// Singletonのインスタンス
    /// </summary>
    private static T instance;

    #endregion

    #region プロパティ

    /// <summary>
    /// インスタンスを取得 
    /// </summary>
    public static T Instance
    {
        get
        {            
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
					Debug.LogWarning(typeof(T) + " is nothing");
                    return null;
                }
            }    
			return instance;
        }
    }       
    #endregion
}
