/*
 * Sends one log line to the server as a GET request. With no item, the request reports a start-up;
 * with a PostData, its key and integer are appended as a single query pair. LogToServer is a
 * coroutine, so nothing runs unless the caller starts it as one. With isWait false, it starts the
 * request and stops without looking at the reply.
 */
using System.Collections;
using UnityEngine;

namespace ActTransmission
{
    /// <summary>
    /// サーバーに送るログの項目（キーと値）
    /// </summary>
    public class PostData
    {
        public string Key { get; private set; }
        public int Value { get; private set; }

        public PostData(string key, int value)
        {
            Key = key;
            Value = value;
        }
    }

    /// <summary>
    /// サーバーへのログ送信
    /// </summary>
    public static class DataTransmission
    {
        /// <summary>
        /// ログを送る。項目が無ければ起動の記録、あればその項目（クリアしたステージなど）を記録する
        /// </summary>
        /// <param name="isWait">サーバーの応答を待つか</param>
        /// <param name="data">送る項目</param>
        public static IEnumerator LogToServer(bool isWait, PostData data = null)
        {
            // Example: new PostData("stage", 3) gives BaseURL + RegistryURL +
            // "?os=…&aid=…&stage=3".
            string url = (data == null)
                ? PublicMethod.StringBuild(ServerExamination.BaseURL, Constans.AndroidInstalCheckURL, "?os=", Constans.OS, "&aid=", Constans.aid, "&version=", Constans.バージョン)
                : PublicMethod.StringBuild(ServerExamination.BaseURL, Constans.RegistryURL, "?os=", Constans.OS, "&aid=", Constans.aid, "&", data.Key, "=", data.Value);

            Debug.Log("ログ送信---->" + url);
            WWW www = new WWW(url);
            // When not waiting, the request is still started by new WWW, but its error is never
            // read or logged.
            if (!isWait)
            {
                yield break;
            }

            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning("ログ送信に失敗しました\n" + www.error);
            }
        }
    }
}
