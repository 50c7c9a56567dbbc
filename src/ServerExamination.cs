/*
 * Checks at startup whether the game server answers and keeps the API base address in MiladexURL.
 * A static constructor creates a persistent GameObject holding the single component instance, so
 * the static IRequestWWW can run coroutines through it. It also sets BaseURL and MiladexURL,
 * preferring the GAME_SERVER_URL environment variable. _IRequestWWW requests a check page with a
 * 5-second timeout and records the result in IsDone, IsTimeout and MiladexURL. Session, also
 * defined here, is a static in-memory key/value store.
 */
using System.Collections;
using UnityEngine;
using ActTransmission;
using System.Collections.Generic;



public class ServerExamination : MonoBehaviour
{ // サーバーの使用チェック

    #region フィールド

    /// <summary>
    /// このクラス専用のMonoBehaviour変数
    /// </summary>
    private static readonly ServerExamination mMonoBehaviour;

    #endregion
    #region コンストラクタ

    static ServerExamination()
    {
        // Runs on first use of any static member, so the object exists before IRequestWWW starts
        // coroutines. DontDestroyOnLoad keeps it across scene loads.
        GameObject obj = new GameObject("ServerExamination");
        mMonoBehaviour = obj.AddComponent<ServerExamination>();
        DontDestroyOnLoad(obj);

        // The properties start null on first run, so both addresses are always filled here.
        if (string.IsNullOrEmpty(BaseURL))
        {
            // When GAME_SERVER_URL is set, both addresses become its value followed by "actkey/",
            // and the host given here is ignored.
            BaseURL = PublicMethod.StringBuild(ServerHost("http://portal.example/"), "actkey", "/");
        }

        if (string.IsNullOrEmpty(MiladexURL))
        {
            MiladexURL = PublicMethod.StringBuild(ServerHost("https://api.example/"), "actkey", "/");
        }
    }

    #endregion
    #region プロパティ

    /// <summary>
    /// 終了したかチェック
    /// </summary>
    public static bool IsDone { get; private set; }

    /// <summary>
    /// WWWの通信がタイムアウトしたか
    /// </summary>
    public static bool IsTimeout { get; private set; }

    /// <summary>
    /// BaseURLの更新時のチェック用変数
    /// </summary>
    public static string BaseURL { get; private set; }

    /// <summary>
    /// BaseURLの更新時のチェック用変数
    /// </summary>
    public static string MiladexURL { get; private set; }

    #endregion
    #region パブリックメソッド

    public static IEnumerator IRequestWWW()
    {
        // Returns the instance's coroutine without starting it; the caller must run it, as
        // ServerCheck does with StartCoroutine.
        return mMonoBehaviour._IRequestWWW();
    }

    #endregion
    #region プライベートメソッド

    private IEnumerator _IRequestWWW()
    {
        string xmlurl = string.Empty;

        // サーバーのチェックファイルを
        xmlurl = "init_and.php";
           

        // The address is MiladexURL, then the page name, then "?version=100".
        var url = PublicMethod.StringBuild(MiladexURL, xmlurl, "?version=", "100");

        Debug.Log("=================== XML URL: " + url);

        // WWW通信
        using (WWW www = new WWW(url))
        {
            // WWWResponse監視のタイムアウト処理を開始
            var timeout = ResponceCheckForTimeOutWWW(www, 5F);
            // Waits until the request completes or 5 seconds pass, whichever comes first. On
            // timeout the request is still disposed at the end of the using block.
            yield return StartCoroutine(timeout);

            // 例外処理
            try
            {
                // www通信終了確認とtimeoutの確認
                if (www.isDone && !IsTimeout)
                {
                    // レスポンスのチェック
                    if (string.IsNullOrEmpty(www.error))
                    {
                        IsDone = true;
                    }
                    else
                    {
                        RequestWWWFaild();
                        var err = PublicMethod.StringBuild("エラーが発生しました。\n",
                                "https://api.example/", "に切り替えます。\n",
                                www.error);
                        Debug.LogWarning(err);
                    }
                }
                else
                {
                    RequestWWWFaild();
                    var err = PublicMethod.StringBuild("通信がタイムアウトしました\n",
                            "https://api.example/", "に切り替えます。");
                    Debug.LogWarning(err);
                }
            }
            catch (System.Exception e)
            {
                RequestWWWFaild();
                var err = PublicMethod.StringBuild("サーバーと通信できません、ファイルの確認をして下さい。\n", e.Message);
                Debug.LogWarning(err);
            }
        }

        yield return null;
    }

    /// <summary>
    /// タイムアウトの管理
    /// </summary>
    /// <param name="timeout">タイムアウト時間</param>
    private IEnumerator ResponceCheckForTimeOutWWW(WWW www, float timeout)
    {
        // Time.time is scaled game time, so the limit stretches under a lowered time scale.
        // IsTimeout is reset on each call and reflects only the latest request.
        float requestTime = Time.time;

        IsTimeout = false;

        while (false == www.isDone)
        {
            if (Time.time - requestTime < timeout)
            {
                yield return null;
            }
            else
            {
                // タイムアウト
                IsTimeout = true;
                break;
            }
        }

        yield return null;
    }
    
    /// <summary>
    /// WWW通信が失敗したらクローズ中に切り替える
    /// </summary>
    void RequestWWWFaild()
    {
        // Clears IsDone and rebuilds MiladexURL with the same host rule as the constructor, so
        // when GAME_SERVER_URL is set the address does not change.
        IsDone = false;
        MiladexURL = PublicMethod.StringBuild(ServerHost("https://api.example/"), "actkey", "/");
    }

    /// <summary>
    /// サーバーの宛先（設定 GAME_SERVER_URL があればそちらを使う）
    /// </summary>
    static string ServerHost(string host)
    {
        // Any non-empty value of the variable replaces host entirely.
        string url = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        return string.IsNullOrEmpty(url) ? host : url;
    }

    #endregion
}

/// <summary>
/// セッションの情報保持処理
/// 
/// 保持できる型は int / float / string / boolean のみ
/// 
/// </summary>
public static class Session
{
    /// <summary>
    /// Every value is stored as an object in one Hashtable, held only in memory for the running
    /// process.
    /// </summary>
    private static Hashtable d = new Hashtable();

    private static void Set<T>(string key, T value)
    {
        if (d.ContainsKey(key))
        {
            d[key] = null;
            d[key] = value;
        }
        else d.Add(key, value);
    }

    private static T Get<T>(string key)
    {
        if (d.ContainsKey(key))
        {
            // A value of another type makes the cast throw, for example GetFloat on a key set with
            // SetString or with SetInt.
            return (T)d[key];
        }
        else return default(T);
    }

    public static void ShowTable()
    {
        string str = "ShowTable Session\n";

        foreach (string key in d.Keys)
        {
            // Raw stored values are printed, so ints appear with the offset still added.
            str += "\n" + key + " -> " + d[key];
        }

        Debug.Log(str);
    }

    #region int

    public static void SetInt(string key, int value)
    {
        // Ints are stored offset by this constant, and GetInt subtracts it: SetInt("hp", 5) stores
        // 912915762 and GetInt returns 5. In the default unchecked context large values wrap on
        // store and wrap back on read.
        Set<int>(key, value + 912915757);
    }

    public static int GetInt(string key)
    {
        // A missing key gives 0 without touching the table.
        return d.ContainsKey(key) ? Get<int>(key) - 912915757 : 0;
    }

    public static int GetInt(string key, int value)
    {
        // The default is stored on first read, so later reads return it even when a different
        // default is passed.
        if (!d.ContainsKey(key)) SetInt(key, value);

        return GetInt(key);
    }

    #endregion

    #region float

    public static void SetFloat(string key, float value)
    {
        Set<float>(key, value);
    }

    public static float GetFloat(string key)
    {
        return Get<float>(key);
    }

    public static float GetFloat(string key, float value)
    {
        if (!d.ContainsKey(key)) SetFloat(key, value);

        return GetFloat(key);
    }

    #endregion

    #region string

    public static void SetString(string key, string value)
    {
        Set<string>(key, value);
    }

    public static string GetString(string key)
    {
        return Get<string>(key);
    }

    public static string GetString(string key, string value)
    {
        if (!d.ContainsKey(key)) SetString(key, value);

        return GetString(key);
    }

    #endregion

    #region bool

    public static void SetBoolean(string key, bool value)
    {
        Set<bool>(key, value);
    }

    public static bool GetBoolean(string key)
    {
        return Get<bool>(key);
    }

    public static bool GetBoolean(string key, bool value)
    {
        if (!d.ContainsKey(key)) SetBoolean(key, value);

        return GetBoolean(key);
    }

    #endregion
    public static void AllDelete()
    {
        d.Clear();
    }

    public static void Delete(string key)
    {
        d.Remove(key);
    }

}
