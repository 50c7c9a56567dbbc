/*
 * Records a stage clear and drives what happens on screen afterwards. Awake registers this
 * component on the EscapeGame singleton, and Start reads the joint delay from PlayerPrefs and
 * caches the UI manager. Save writes the clear flag, rechecks free-room completion and sends a
 * "clearstage" log. It then either fades to the Ending2 scene for the final "Charges" stage or
 * runs EnableJoint, which hides ads before showing the joint object. Both of these paths use the
 * uiManager cached in Start, so Save must not run before Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EscapeGameData;
using ActTransmission;
using UnityEngine.SceneManagement;

/// <summary>
/// クリアセーブ
/// </summary>
public class EscapeGameSave : MonoBehaviour
{
    private UIManager uiManager;

    [SerializeField]
    private GameObject jointObj;

    private float waitTimeVisibleJoint = 0;

	//-----------------------------
	// public
	//-----------------------------
	#region public

	void Awake()
	{
        Singleton<EscapeGame>.Instance.EscapeGameSave = this;
	}

    private void Start()
    {
        // If no delay is stored, 0.1 seconds is used; only WebView rectangles in EnableJoint wait
        // for this value.
        waitTimeVisibleJoint = PlayerPrefs.GetFloat("wait_time_with_show_joint", 0.1f);
        if (!Singleton<EscapeGame>.Instance.IsNull()) uiManager = Singleton<EscapeGame>.Instance.UIManager;
        if (!EscapeGame.isChargesStage)
        {
            EscapeGame.CheckAllClearFreeRoom();
        }
    }

	/// <summary>
	/// セーブ処理
	/// </summary>
    public void Save()
    {
        // クリアしたステージ
        int nowStageNo = EscapeGame.NowStageNo;

        // クリア記録
        SaveRecorder();

        // 無料部屋をすべてクリアしていたら企業ステージを解放
        EscapeGame.CheckAllClearFreeRoom();

        // ログ送信
        PostData post = new PostData("clearstage", nowStageNo);
        // The log coroutine is started and not awaited, so the ending or the joint begins without
        // waiting for the server.
        StartCoroutine(DataTransmission.LogToServer(false, post));

        //-----------------------------
        // 企業合作エンディング処理
        //-----------------------------
        bool flag = EscapeGame.WhoStage == "Charges" && EscapeGame.NowStageNo == Constans.MaxStageNum;
        // Only the last "Charges" stage, where NowStageNo equals Constans.MaxStageNum, takes this
        // path; the early return means the joint is never shown there.
        if(flag)
        {
            FadeAndMoveScene();
            return;
        }

        // 提携社ジョイント再生
        StartCoroutine("EnableJoint");
    }

    /// <summary>
    /// Ending2へ飛ぶ演出
    /// </summary>
    private void FadeAndMoveScene()
    {
        TweenAlpha fade = uiManager.Fade;
        fade.GetComponent<UISprite>().White();
        fade.delay = 0f;
        fade.duration = 3f;
        if (!fade.ActiveSelf()) fade.SetActive(true);
        fade.ColliderOn();
        // GoToEnding2 runs only when the 3-second fade finishes, so the scene changes after the
        // fade completes.
        fade.SetOnFinished(new EventDelegate.Callback(GoToEnding2));
        fade.PlayReverse(); 
    }

    void GoToEnding2()
    {
        SceneManager.LoadScene("Ending2");
    }
	#endregion

	//-----------------------------
	// private
	//-----------------------------
	#region paravte

	/// <summary>
	/// クリア記録
	/// </summary>
    private void SaveRecorder()
    {
        string key = PublicMethod.StringBuild(EscapeGame.WhoStage,"_", EscapeGame.NowStageNo);
        // The key joins WhoStage, "_" and NowStageNo, so each owner and stage number pair has its
        // own clear record.
        bool flag = PlayerPrefs.GetString(key, string.Empty) == "Clear";
        if (!flag)
        {
            PlayerPrefs.SetString(key, "Clear");
        }
    }
    #endregion

    /// <summary>
    /// ジョイントを有効にする
    /// </summary>
    /// <returns></returns>
    private IEnumerator EnableJoint()
    {
        if (!Singleton<AdManager>.Instance.IsNull())
        {
            uiManager.ShowRectangle();
            Singleton<AdManager>.Instance.IconHide();
            Singleton<AdManager>.Instance.BannerHide("下段バナー");
            Singleton<AdManager>.Instance.BannerHide("上段バナー");
        }

        // A WebView rectangle waits waitTimeVisibleJoint seconds before the joint appears; any
        // other type, or no AdManager, waits one frame.
        if (!Singleton<AdManager>.Instance.IsNull() && Singleton<AdManager>.Instance.RectangleType == AdType.AdRectangleType.WebView)
        {
            yield return new WaitForSeconds(waitTimeVisibleJoint);
        }
        else
        {
            yield return null;
        }
        jointObj.SetActive(true);
        Singleton<EscapeGame>.Instance.UIManager.uIDefenceCollider.InVailCollider();
    }
}
