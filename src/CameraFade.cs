/*
 * Covers or uncovers the screen by animating the intensity of a ScreenOverlay on the same object,
 * which draws a solid-colour texture. Static entry points forward to the single Instance, which
 * runs a coroutine. Start fades one way, then runs the callback and the scene load. Trans covers
 * the screen, shows the animated caption, runs the callback and scene load, holds, then uncovers.
 * IsActive and IsLoadingTextShow are static state shared with callers, and the first instance
 * survives scene loads.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class CameraFade : Singleton<CameraFade> {

    //! type
    public enum Mode {
        In,
        Out
    }

    //! member
    [SerializeField] Color texture_color= Color.white;
    /// <summary>
    /// Setting color stores it and also repaints every pixel of the overlay texture, so it needs
    /// the fader found in Awake.
    /// </summary>
    public static Color color {
        get { return Instance.texture_color; }
        set { Instance.texture_color = value; SetTextuerPixel(Instance.texture_color); }
    }
    /// <summary>
    /// Set when a fade coroutine begins and cleared after its last step.
    /// </summary>
    public static bool IsActive { get; private set; }
    /// <summary>
    /// Default hold time for Trans when no wait is given; it also scales the pause between caption
    /// passes.
    /// </summary>
    [MyRange(0.0f, 10.0f)][SerializeField] float trans_interval = 1.0f;
    [SerializeField] string loading = "Now Loading";
    public static bool IsLoadingTextShow { get; set; }
    /// <summary>
    /// Mirrors the caption object's active flag, and ILoadingText keeps looping while it is true.
    /// </summary>
    protected bool IsLoadingTextActive
    {
        get { return loading_text.gameObject.activeSelf; }
        private set { loading_text.gameObject.SetActive(value); }
    }
    [HideInInspector] TextMesh loading_text;
    [HideInInspector] ScreenOverlay fader;
    static bool isdont_destory = false;

    private void Awake()
    {
        // Gets the component.
        if (loading_text == null) loading_text = transform.GetComponentInChildren<TextMesh>(true);
        if (fader == null) fader = gameObject.GetComponent<ScreenOverlay>();

       // If you have not texture.
        if(fader.texture == null) {
		    // Without a texture the overlay has nothing to draw, so a 4x4 texture filled with
		    // texture_color is created once.
		    var texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
		    for (var y = 0; y < texture.width; ++y) {
                for (var x = 0; x < texture.height; ++x) {
                    texture.SetPixel(x, y, texture_color);
                }
		    }
		    texture.Apply();
            fader.texture = texture;
        }
	}

    void Start()
    {
        // This object is not destroyed when it loads scene. 
        if (isdont_destory == false)
        {
            // Only the first instance runs this branch, since the static flag stays set for later
            // ones. It sets the defaults and keeps the object across scene loads.
            IsActive = false;
            IsLoadingTextShow = true;
            isdont_destory = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // It discards an object that duplicates.
            var cameramanage = FindObjectsOfType<CameraFade>().ToList();
            cameramanage.RemoveAll(obj => obj.GetInstanceID() == GetInstanceID());
            if (cameramanage.Count > 0) Destroy(gameObject);
        }
    }

    /// <summary>
    /// Start a transition.
    /// </summary>
    public static Coroutine Start(Mode mode, float interval) { return Instance._Fade(mode, interval, null, null); }
    public static Coroutine Start(Mode mode, float interval, string scenename) { return Instance._Fade(mode, interval, scenename, null); }
    public static Coroutine Start(Mode mode, float interval, string scenename, Action action) { return Instance._Fade(mode, interval, scenename, action); }
    /// <summary>
    /// These overloads pass -1 as wait to mean that no wait was given, so IFade falls back to
    /// trans_interval.
    /// </summary>
    public static Coroutine Trans(float interval) { return Instance._Trans(interval, null, -1.0f, null); }
    public static Coroutine Trans(float interval, string scenename) { return Instance._Trans(interval, scenename, -1.0f, null); }
    public static Coroutine Trans(float interval, float wait) { return Instance._Trans(interval, null, wait, null); }
    public static Coroutine Trans(float interval, Action action) { return Instance._Trans(interval, null, -1.0f, action); }
    public static Coroutine Trans(float interval, Action action, float wait) { return Instance._Trans(interval, null, wait, action); }
    public static Coroutine Trans(float interval, string scenename, float wait) { return Instance._Trans(interval, scenename, wait, null); }
    public static Coroutine Trans(float interval, string scenename, float wait, Action action) { return Instance._Trans(interval, scenename, wait, action); }

    /// <summary>
    /// Start a transition
    /// </summary>
    private Coroutine _Fade(Mode mode, float interval, string scenename, Action action)
    {
        return StartCoroutine(IFade(mode, interval, scenename, action));
    }

    private Coroutine _Trans(float interval, string scenename, float wait, Action action)
    {
        return StartCoroutine(IFade(interval, scenename, wait, action));
    }

    public static void SetTextuerPixel(Color color)
    {
        Instance._SetTextuerPixel(color);
    }

    private void _SetTextuerPixel(Color color)
    {
        var texture = fader.texture;
        for (var y = 0; y < texture.width; ++y)
        {
            for (var x = 0; x < texture.height; ++x)
            {
                texture.SetPixel(x, y, color);
            }
        }
        texture.Apply();
        fader.texture = texture;
    }

    private IEnumerator IFade(Mode mode, float interval, string scenename, Action action) {
        IsActive = true;
        var starttime = Time.timeSinceLevelLoad;
        var diff = Time.timeSinceLevelLoad - starttime;
        // Out runs the intensity from 1 down to 0, and In runs it from 0 up to 1.
        var min = mode == Mode.Out ? 1.0f : 0.0f;
        var max = mode == Mode.Out ? 0.0f : 1.0f;
        fader.intensity = min;

        // Lerp clamps t to 0..1, so the frame where diff passes interval lands exactly on max.
        // Example: In with interval 2 at diff 0.5 gives intensity 0.25.
        while (diff <= interval) {
            diff = Time.timeSinceLevelLoad - starttime;
            var alpha = Mathf.Lerp(min, max, diff / interval);
            fader.intensity = alpha;
            loading_text.color = new Color(loading_text.color.r, loading_text.color.g, loading_text.color.b, alpha);
            yield return null;
        }

        // The callback and scene load run only after the fade has reached its end value.
        if (action != null) action();
        if (!string.IsNullOrEmpty(scenename)) SceneManager.LoadScene(scenename);
        IsActive = false;
    }

    private IEnumerator IFade(float interval, string scenename, float wait, Action action) {
        IsActive = true;
        var starttime = Time.timeSinceLevelLoad;
        var diff = Time.timeSinceLevelLoad - starttime;
        fader.intensity = 0.0f;

        while (diff <= interval) {
            diff = Time.timeSinceLevelLoad - starttime;
            fader.intensity = Mathf.Lerp(0.0f, 1.0f, diff / interval);
            yield return null;
        }

        // The caption appears only once the screen is fully covered.
        if(IsLoadingTextShow) {
            IsLoadingTextActive = true;
            StartCoroutine(ILoadingText());
        }

        if (action != null) action();
        if (!string.IsNullOrEmpty(scenename)) SceneManager.LoadScene(scenename);

        // Example: Trans(0.5f) covers over 0.5 s, holds for trans_interval (1 s by default), then
        // uncovers over 0.5 s.
        var waitinterval = wait < 0f ? trans_interval : wait;
        yield return new WaitForSeconds(waitinterval);

        // Clearing the flag ends ILoadingText, which checks it only between full passes of the
        // caption.
        if (IsLoadingTextShow) IsLoadingTextActive = false;

        // The start time is read again so the uncover is timed from this moment, on the new
        // level's clock if a scene was loaded.
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;

        while (diff <= interval) {
            diff = Time.timeSinceLevelLoad - starttime;
            fader.intensity = Mathf.Lerp(1.0f, 0.0f, diff / interval);
            yield return null;
        }

        // Resetting the flag to true means that clearing IsLoadingTextShow hides the caption for
        // one Trans only.
        if (!IsLoadingTextShow) IsLoadingTextShow = true;
        IsActive = false;
    }

    IEnumerator ILoadingText() {
        while (IsLoadingTextActive) {
            // Each pass rebuilds the caption from empty, taking one character of loading per 0.01
            // s step. It passes the current text and the next character to
            // PublicMethod.StringBuild.
            loading_text.text = string.Empty;
            for (int i = 0; i < loading.Length; i++) {
                var text = PublicMethod.StringBuild(loading_text.text, loading[i].ToString());
                loading_text.text = text;
                yield return new WaitForSeconds(0.01f);
            }
            // The pause between passes is a random 10–50% of trans_interval, which is 0.1 to 0.5 s
            // by default.
            yield return new WaitForSeconds(trans_interval * UnityEngine.Random.Range(0.1f, 0.5f));
        }
    }
}
