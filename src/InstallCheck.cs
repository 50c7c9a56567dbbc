/*
 * The static constructor creates a MonoBehaviour on a new GameObject so that IEexecution can hand
 * out a coroutine bound to it. CookieCreate builds an encrypted identifier once and caches it in
 * PlayerPrefs. The timeout helper waits on a WWW request and records the result in IsTimeout.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

public class InstallCheck : MonoBehaviour
{
    // 初回のみcheckを実行するクラスのインスタンス
    private static readonly InstallCheck instance;
    static InstallCheck()
    {
        GameObject go = new GameObject("InstallCheck");
        instance = go.AddComponent<InstallCheck>();
    }

    /// <summary>
    /// execution
    /// </summary>
    /// <returns></returns>
    public static IEnumerator IEexecution()
    {
        // Returns the enumerator without starting it, so the caller must run it, for example with
        // StartCoroutine; ICheck only yields one frame.
        return instance.ICheck();
    }


    public static bool IsDone { get; private set; }
    public static bool IsTimeout { get; private set; }

    string StringBuilder(params object[] value)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < value.Length; i++)
        {
            sb.Append(value[i]);
        }

        return sb.ToString();
    }

    private string CookieCreate()
    {
        string _cookie = PlayerPrefs.GetString("クッキー", string.Empty);
        // Built once and then reused: 16 random bytes as hex plus the local time are hashed with
        // SHA-256. The 20 hex characters from index 1 of the 64-character digest, prefixed with
        // "sm", go to Crypt.Encrypt.
        if (string.IsNullOrEmpty(_cookie))
        {
            string	_nowTime		= DateTime.Now.ToString ("yyyyMMddHHmmss");
            byte[] _random			= new byte[16];
            RandomNumberGenerator.Create ().GetBytes (_random);
            string _key			= StringBuilder (BitConverter.ToString (_random), _nowTime);
            byte[] inputBytes		= Encoding.UTF8.GetBytes (_key);
            SHA256 sha			= SHA256.Create ();
            byte[] hash			= sha.ComputeHash (inputBytes);
            sha.Clear ();
            string hashStr		= BitConverter.ToString (hash).ToLower ().Replace ("-", string.Empty);

            _cookie =  Crypt.Encrypt(StringBuilder ("sm", hashStr.Substring (1, 20)));
            PlayerPrefs.SetString("クッキー", _cookie);
        }

        return _cookie;
    }
	

    IEnumerator ICheck()
    {
        yield return null;
    }

    IEnumerator ResponceCheckForTimeOutWWW(WWW www, float timeout)
    {
        float requestTime = Time.time;

        IsTimeout = false;
        // Polls once per frame and only sets the timeout flag; the request itself is not
        // cancelled. With timeout 10, the flag is set on the first frame at least 10 seconds after
        // the call.
        while (!www.isDone)
        {
            if (Time.time - requestTime < timeout)
            {
                yield return null;
            }
            else
            {
                IsTimeout = true;
                break;
            }
        }
        yield return null;
    }

    void RequestWWWFaild()
    {
        IsDone = false;
    }
}
