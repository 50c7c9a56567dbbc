/*
 * Runs the startup sequence while the device activity indicator shows: the server check, the
 * install check, then the log upload, each waiting for the one before. When all finish it starts
 * FadeManager's Darkly with "Title" and 0.25.
 */
using System.Collections;
using UnityEngine;
using ActTransmission;

public class ServerCheck : MonoBehaviour
{ // サーバーの使用チェック

    IEnumerator Start()
    {
        yield return StartCoroutine(ICheck());

        StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Title", 0.25f));
    }

    IEnumerator ICheck()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();

        yield return StartCoroutine(ServerExamination.IRequestWWW());
        
        Debug.Log("サーバーとの通信チェック-----終了");

		yield return StartCoroutine(InstallCheck.IEexecution());


		Debug.Log("インストールチェック-----終了");

		// DBに登録
		yield return StartCoroutine(DataTransmission.LogToServer(false));
        Debug.Log("DBに登録-----終了");
        
        Handheld.StopActivityIndicator();

		yield return null;
    }
}
