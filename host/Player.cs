// The host's commands: what a player does on the phone (tap, press a button, tilt, wait), turned
// into the engine's input, NGUI's event dispatch (UICamera's part) and frames on the clock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

public static class Player
{
    /// <summary>ゲームを起動する（テストは毎回新しい保存先で）</summary>
    public static void Start(string scene = Scenes.Boot, string dataDir = null, Action extra = null)
    {
        if (dataDir != null) Engine.Reset(dataDir);
        Scenes.Extra = extra;
        Engine.SceneBuilder = Scenes.Build;
        Engine.ExecutionOrder = Scenes.ExecutionOrder;
        Engine.LoadScene(scene);
        Engine.Step();
        ShowText();
    }

    /// <summary>1 行のコマンドを実行する。quit なら false</summary>
    public static bool Do(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        switch (w[0])
        {
            case "quit": return false;
            case "tap": Tap(w[1]); break;
            case "press": Press(w[1], w.Length > 2 ? w[2] : null); break;
            case "tilt": Tilt(F(w[1]), F(w[2]), F(w[3])); break;
            case "hold": Hold(w[1], F(w[2])); break;
            case "swipe": Swipe(F(w[1]), F(w[2])); break;
            case "wait": Wait(F(w[1])); break;
            case "scene":
                if (Locked(w[1])) break;
                Engine.LoadScene(w[1]);
                Engine.Step();
                break;
            case "prefs":
                string prefs = System.IO.Path.Combine(Application.persistentDataPath, "playerprefs.json");
                Console.WriteLine(System.IO.File.Exists(prefs) ? System.IO.File.ReadAllText(prefs) : "{}");
                break;
            default: Console.WriteLine("? " + line); break;
        }
        ShowText();
        return true;
    }

    /// <summary>課金のステージは買った後だけ（ストアの答えをホストは変えない）</summary>
    public static bool Locked(string scene)
    {
        if (!scene.StartsWith("Charges") || EscapeGameData.EscapeGame.IsCharged()) return false;
        Console.WriteLine("(" + scene + " is in the charged room: buy it on StageSelect first)");
        return true;
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>名前のオブジェクト（アクティブなものを優先）</summary>
    public static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? Engine.SceneObjects().FirstOrDefault(g => g.name == name);
    }

    public static T Find<T>() where T : Component
    {
        return Engine.SceneObjects().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public static void Wait(float seconds) { Engine.Wait(seconds); }

    public static void Tilt(float x, float y, float z)
    {
        Engine.Acceleration = new Vector3(x, y, z);
        Engine.Step();
    }

    /// <summary>オブジェクトを押したまま seconds 秒待ち、離す</summary>
    public static void Hold(string name, float seconds)
    {
        Engine.Pointer = Find(name);
        Engine.MouseDown(Engine.Pointer.transform.position);
        Engine.Wait(seconds);
        Engine.MouseUp();
        Engine.Step();
    }

    /// <summary>指で画面をなぞる（タッチの始まりから dx, dy 離れて終わる）</summary>
    public static void Swipe(float dx, float dy)
    {
        Engine.SetTouches(Engine.MakeTouch(0, Vector2.zero, TouchPhase.Began));
        Engine.Step();
        Engine.SetTouches(Engine.MakeTouch(0, new Vector2(dx, dy), TouchPhase.Ended));
        Engine.Step();
        Engine.SetTouches();
        Engine.Step();
    }

    /// <summary>画面のオブジェクトをタップする（押して離す）</summary>
    public static void Tap(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) { Console.WriteLine("(no active object named " + name + ")"); return; }
        Engine.Pointer = go;
        Engine.MouseDown(go.transform.position);
        GameObject ui = UIHit();
        if (ui != null) Notify(ui, "OnPress", true);
        Engine.Step();
        Engine.MouseUp();
        if (ui != null && !ui.Equals(null))
        {
            Notify(ui, "OnPress", false);
            Notify(ui, "OnClick");
        }
        Engine.Step();
    }

    /// <summary>NGUI の当たり：指の下の UI の物（手前の盾が遮る）</summary>
    static GameObject UIHit()
    {
        GameObject p = Engine.Pointer;
        if (p == null || p.layer != Engine.UILayer || !p.activeInHierarchy) return null;
        bool hasCollider = p.GetComponents<Collider>().Any(c => c.enabled) || p.GetComponents<Collider2D>().Any(c => c.enabled);
        if (!hasCollider) return null;
        float z = p.transform.position.z;
        bool blocked = Engine.ScreenCovers.Any(c => c != null && c.gameObject != p && c.gameObject.layer == Engine.UILayer
            && Covering(c) && c.transform.position.z <= z);
        return blocked ? null : p;
    }

    static bool Covering(Component c)
    {
        if (!c.gameObject.activeInHierarchy) return false;
        return c is Collider col ? col.enabled : c is Behaviour b && b.enabled;
    }

    /// <summary>NGUI の UICamera と同じく、その物のスクリプトにメッセージを送る</summary>
    static void Notify(GameObject go, string message, params object[] args)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            if (m == null || !mb.isActiveAndEnabled) continue;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    /// <summary>
    /// インスペクターでメソッドにつながれた NGUI のボタンを押す。
    /// trigger はボタンの物の名前（UIEventTrigger.current になる）。シーンにあるボタンなら、
    /// 画面に出ていてコライダーが効いていて、そのメソッドにつながっているときだけ押せる
    /// </summary>
    public static void Press(string target, string trigger = null)
    {
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
        Type type = Scenes.FindType(typeName);
        Component c = type == null ? null : (Component)Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type)).FirstOrDefault(x => x != null);
        if (c == null) { Console.WriteLine("(no active " + typeName + ")"); return; }
        if (Engine.ScreenCovers.Any(s => s != null && s.gameObject.layer == Engine.UILayer && Covering(s)))
        {
            Console.WriteLine("(the screen is blocked: " + target + " not pressed)");
            Engine.Step();
            return;
        }
        MethodInfo m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
        if (m == null) { Console.WriteLine("(no method " + target + ")"); return; }
        UIEventTrigger before = UIEventTrigger.current;
        if (trigger != null)
        {
            GameObject t = Find(trigger) ?? Kit.Obj(trigger);
            UIEventTrigger.current = t.GetComponent<UIEventTrigger>() ?? t.AddComponent<UIEventTrigger>();
            List<EventDelegate> bound = UIEventTrigger.current.onClick;
            var call = (EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), c, m);
            if (bound.Count > 0 && (!t.activeInHierarchy || !t.GetComponents<Collider>().Any(x => x.enabled) || !bound.Any(d => d.Equals(call))))
            {
                Console.WriteLine("(" + trigger + " cannot press " + target + ")");
                UIEventTrigger.current = before;
                Engine.Step();
                return;
            }
        }
        try { m.Invoke(c, null); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        finally { UIEventTrigger.current = before; }
        Engine.Step();
    }

    static string s_LastText;

    /// <summary>テキストウィンドウの文字が変わったら表示する</summary>
    static void ShowText()
    {
        string text = Scenes.TextWindowText();
        if (text == s_LastText) return;
        s_LastText = text;
        if (!string.IsNullOrEmpty(text)) Console.WriteLine("[text] " + text);
    }
}
