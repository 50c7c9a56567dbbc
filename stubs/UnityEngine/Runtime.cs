// Stand-in for the Unity engine: time, coroutine waits, logging, application, screen and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using StandIn;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>終わるまでコルーチンを待たせるもの（WWW など）</summary>
    internal interface IWaiting { bool KeepWaiting { get; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_Name;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal float m_WaitStart;
        internal int m_WaitFrame;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction { }

    public static class Time
    {
        public static float time { get { return Engine.s_Time; } }
        public static float deltaTime { get { return Engine.s_DeltaTime; } }
        public static float timeSinceLevelLoad { get { return Engine.s_Time - Engine.s_LevelLoadTime; } }
        /// <summary>
        /// This is the simulated clock, the same as Time.time, unlike Unity, where it counts real
        /// seconds and is not affected by the time scale.
        /// </summary>
        public static float realtimeSinceStartup { get { return Engine.s_Time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(Convert.ToString(message), false); }
        public static void LogWarning(object message) { Engine.Print("Warning: " + message, false); }
        public static void LogError(object message) { Engine.Print("Error: " + message, true); }
        public static void LogException(Exception exception) { Engine.Report(exception); }
    }

    public static class Application
    {
        /// <summary>端末の保存先（ホストが決める）</summary>
        public static string persistentDataPath { get { return PlayerPrefs.s_Folder; } }

        /// <summary>
        /// The URL is only recorded in Engine.OpenedUrls and printed, whereas Unity opens it in the
        /// device's browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Engine.Print("OpenURL: " + url, false);
        }

        public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
        public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }

        public static void CaptureScreenshot(string filename)
        {
            // 描画はしないので、画面の大きさの真っ黒な画像を書き出す（エンジンと同じく、そのフレームの描画の後に：呼んだ時にはまだ無い）
            string path = Path.Combine(persistentDataPath, filename);
            Engine.AfterRender(() => File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG()));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always 640 by 1136 pixels, unlike Unity, which reports the device's
        /// current resolution.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName, false); }
    }
}
