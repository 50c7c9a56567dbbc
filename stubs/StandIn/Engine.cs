// Stand-in for the Unity engine: the player loop that Unity runs and that the host drives.
// Not a Unity API: the host's handle on the engine (frames on a simulated clock, scene loading,
// lifecycle calls, Invoke and coroutines, the object under the player's finger).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        #region 時間

        /// <summary>1 フレームの長さ（秒）</summary>
        public const float FrameTime = 1f / 30f;
        internal static float s_Time, s_DeltaTime, s_LevelLoadTime;
        internal static int s_Frame;

        #endregion

        #region オブジェクトとシーン

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_StartPending = new List<MonoBehaviour>();
        static string s_ActiveScene = "";
        static readonly List<KeyValuePair<string, bool>> s_PendingLoads = new List<KeyValuePair<string, bool>>();
        static int s_Deferring;
        static List<GameObject> s_Deferred;

        /// <summary>シーン名を受けてそのシーンのオブジェクトを作る（ホストが渡す）</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Unity の Script Execution Order に当たる（小さいほど先）</summary>
        public static Func<Type, int> ExecutionOrder = t => 0;
        /// <summary>指の下にあるオブジェクト（ホストのタップが指す）</summary>
        public static GameObject Pointer;
        /// <summary>画面全体を覆うコライダー（入力を遮る盾）</summary>
        public static readonly HashSet<Component> ScreenCovers = new HashSet<Component>();
        /// <summary>物の前にある物（その場所から動くまで後ろの物を隠す。例：ドアとその奥）</summary>
        static readonly Dictionary<GameObject, KeyValuePair<GameObject, Vector3>> s_Behind = new Dictionary<GameObject, KeyValuePair<GameObject, Vector3>>();

        public static void PlaceBehind(GameObject back, GameObject front)
        {
            s_Behind[back] = new KeyValuePair<GameObject, Vector3>(front, front.transform.position);
        }

        public static string ActiveScene { get { return s_ActiveScene; } }

        #endregion

        #region ログ

        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool Echo = true;

        internal static void Print(string line, bool error)
        {
            Log.Add(line);
            if (error) Errors.Add(line);
            if (Echo) (error ? Console.Error : Console.Out).WriteLine(line);
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace, true);
        }

        #endregion

        #region 登録とライフサイクル

        internal static void Register(GameObject go)
        {
            go.m_Scene = s_ActiveScene;
            s_Objects.Add(go);
            if (s_Deferring > 0) s_Deferred.Add(go);
        }

        internal static IEnumerable<GameObject> AllObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToArray(); }

        /// <summary>読み込まれているオブジェクト（非アクティブのものも）</summary>
        public static IEnumerable<GameObject> SceneObjects() { return AllObjects(); }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type == typeof(GameObject)) return AllObjects().Where(g => g.activeInHierarchy).Cast<Object>();
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c))).Cast<Object>();
        }

        static bool Deferred(GameObject go) { return s_Deferring > 0 && s_Deferred.Contains(go.transform.root.gameObject); }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy && !Deferred(c.gameObject)) Activate(mb);
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before == after || Deferred(go)) return;
            foreach (MonoBehaviour mb in Behaviours(go.transform))
            {
                if (after) { if (mb.gameObject.activeInHierarchy) Activate(mb); }
                else Deactivate(mb, true);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy || Deferred(mb.gameObject)) return;
            if (mb.m_Enabled) Activate(mb);
            else Deactivate(mb, false);
        }

        static List<MonoBehaviour> Behaviours(Transform t)
        {
            var list = new List<MonoBehaviour>();
            list.AddRange(t.gameObject.m_Components.OfType<MonoBehaviour>());
            foreach (Transform child in t.m_Children.ToArray()) list.AddRange(Behaviours(child));
            return list;
        }

        static void Activate(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Call(mb, "OnEnable");
                if (!mb.m_Started && !mb.m_StartPending)
                {
                    mb.m_StartPending = true;
                    s_StartPending.Add(mb);
                }
            }
        }

        static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Call(mb, "OnDisable");
            }
            if (stopCoroutines) StopCoroutine(mb, null, null);
        }

        /// <summary>シーンの読み込みのように、作り終えるまで Awake を遅らせる</summary>
        public static void BeginBuild()
        {
            if (s_Deferring++ == 0) s_Deferred = new List<GameObject>();
        }

        public static void EndBuild()
        {
            if (--s_Deferring > 0) return;
            List<GameObject> roots = s_Deferred.Where(g => !g.m_Destroyed && g.transform.m_Parent == null).ToList();
            s_Deferred = null;
            List<MonoBehaviour> list = roots.SelectMany(r => Behaviours(r.transform)).ToList();
            foreach (MonoBehaviour mb in list.OrderBy(m => ExecutionOrder(m.GetType())))
                if (mb.gameObject.activeInHierarchy) Activate(mb);
        }

        #endregion

        #region メソッド呼び出し

        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo m = null;
            // Only methods with no parameters are found. Unity also calls message methods that
            // take an argument, such as OnApplicationPause(bool) or OnCollisionEnter(Collision).
            // Such a method is never found here, and calls made through this lookup skip it
            // silently.
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            s_Methods[key] = m;
            return m;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (Exception e) { Report(e); return null; }
        }

        #endregion

        #region Invoke

        class Invocation { public MonoBehaviour target; public string name; public float due, repeat; }
        static readonly List<Invocation> s_Invokes = new List<Invocation>();

        internal static void Invoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            s_Invokes.Add(new Invocation { target = mb, name = name, due = s_Time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            s_Invokes.RemoveAll(i => i.target == (object)mb && (name == null || i.name == name));
        }
        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            return s_Invokes.Any(i => i.target == (object)mb && i.name == name);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in s_Invokes.Where(i => i.due <= s_Time + 1e-4f).OrderBy(i => i.due).ToList())
            {
                if (!s_Invokes.Contains(inv)) continue;
                if (inv.repeat > 0) inv.due += inv.repeat; else s_Invokes.Remove(inv);
                if (inv.target.m_Destroyed) { s_Invokes.Remove(inv); continue; }
                if (FindMethod(inv.target.GetType(), inv.name) == null)
                    Print("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.name + " couldn't be called.", true);
                else Call(inv.target, inv.name);
            }
        }

        #endregion

        #region コルーチン

        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Print("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!", true);
                return null;
            }
            var c = new Coroutine { m_Owner = mb, m_Root = routine, m_Name = methodName };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            StepCoroutine(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            foreach (Coroutine c in s_Coroutines.Where(c => c.m_Owner == (object)mb))
                if ((routine == null && methodName == null) || (routine != null && c.m_Root == routine) || (methodName != null && c.m_Name == methodName))
                    c.m_Done = true;
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static void StepCoroutine(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0) { c.m_Done = true; break; }
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); c.m_Done = true; break; }
                if (c.m_Done) break;
                if (!moved) { c.m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                c.m_WaitStart = s_Time;
                c.m_WaitFrame = s_Frame;
                break;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame || s_Frame > c.m_WaitFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds s) return s_Time + 1e-4f >= c.m_WaitStart + s.m_Seconds;
            if (w is Coroutine other) return other.m_Done;
            if (w is IWaiting waiting) return !waiting.KeepWaiting;
            return s_Frame > c.m_WaitFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToList())
                if (!c.m_Done && Ready(c, endOfFrame)) StepCoroutine(c);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        #endregion

        #region 破棄

        static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, s_Time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                List<MonoBehaviour> list = Behaviours(go.transform);
                foreach (MonoBehaviour mb in list) Deactivate(mb, true);
                foreach (MonoBehaviour mb in list) if (mb.m_Awoken) Call(mb, "OnDestroy");
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                MarkDestroyed(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb, true);
                    if (mb.m_Awoken) Call(mb, "OnDestroy");
                }
                c.gameObject.m_Components.Remove(c);
                Forget(c);
            }
            else obj.m_Destroyed = true;
        }

        static void MarkDestroyed(Transform t)
        {
            foreach (Transform child in t.m_Children.ToArray()) MarkDestroyed(child);
            foreach (Component c in t.gameObject.m_Components) Forget(c);
            t.gameObject.m_Destroyed = true;
            s_Objects.Remove(t.gameObject);
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            ScreenCovers.Remove(c);
            if (c is MonoBehaviour mb)
            {
                s_Invokes.RemoveAll(i => i.target == (object)mb);
                foreach (Coroutine co in s_Coroutines.Where(co => co.m_Owner == (object)mb)) co.m_Done = true;
                s_StartPending.Remove(mb);
            }
        }

        #endregion

        #region 複製（Instantiate）

        internal static Object Clone(Object original, Action<GameObject> place)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            BeginBuild();
            GameObject copy;
            try
            {
                copy = CloneTree(src.transform, null, map).gameObject;
                copy.name = src.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                place?.Invoke(copy);
            }
            finally { EndBuild(); }
            return original is GameObject ? copy : map[original];
        }

        static Transform CloneTree(Transform t, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(t.gameObject.name) { tag = t.gameObject.tag, layer = t.gameObject.layer };
            go.m_ActiveSelf = t.gameObject.m_ActiveSelf;
            map[t.gameObject] = go;
            map[t] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = t.localPosition;
            go.transform.localRotation = t.localRotation;
            go.transform.localScale = t.localScale;
            foreach (Component c in t.gameObject.m_Components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                go.m_Components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in t.m_Children) CloneTree(child, go.transform, map);
            return go.transform;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field, private or non-serialized as well, is copied here, and the new
            // value shares whatever the original held. Only lists and arrays whose elements are
            // Objects get their own copy, with references into the cloned tree remapped. Unity's
            // Instantiate copies only serialized fields, and it gives the clone its own copies of
            // serialized lists, arrays and [Serializable] class instances. So other collections
            // and plain class instances end up shared between original and clone, which does not
            // happen in Unity.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            if (value is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        #endregion

        #region シーン読み込み

        internal static void RequestLoad(string name, bool additive)
        {
            s_PendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
        }

        /// <summary>シーンを今すぐ読み込む（Unity の LoadScene はフレームの終わりにこれを行う）</summary>
        public static void LoadScene(string name, bool additive = false)
        {
            if (!additive)
            {
                foreach (GameObject go in AllObjects().Where(g => g.transform.m_Parent == null && !g.m_DontDestroy))
                    DestroyNow(go);
                s_DestroyQueue.RemoveAll(p => p.Key.m_Destroyed);
                s_ActiveScene = name;
                s_LevelLoadTime = s_Time;
                Pointer = null;
                foreach (GameObject back in s_Behind.Keys.Where(k => k == null).ToList()) s_Behind.Remove(back);
            }
            Print("[scene] " + name + (additive ? " (additive)" : ""), false);
            BeginBuild();
            try { SceneBuilder?.Invoke(name); }
            catch (Exception e) { Report(e); }
            finally { EndBuild(); }
        }

        #endregion

        #region フレーム

        static GameObject s_MouseDownObject;
        static readonly List<Action> s_AfterRender = new List<Action>();

        /// <summary>フレームの描画の後にすること（画面の書き出し）</summary>
        internal static void AfterRender(Action action) { s_AfterRender.Add(action); }

        /// <summary>1 フレーム進める</summary>
        public static void Step()
        {
            s_Frame++;
            // Time always advances by exactly FrameTime per frame, whatever the wall-clock time,
            // so Time.deltaTime is constant here, unlike Unity, where it is the measured frame
            // time. A frame also runs no FixedUpdate or physics step, both of which Unity runs.
            s_DeltaTime = FrameTime;
            s_Time += FrameTime;
            RunStarts();
            MouseMessages();
            foreach (MonoBehaviour mb in Running("Update")) if (mb.isActiveAndEnabled) Call(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour mb in Running("LateUpdate")) if (mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            List<Action> rendered = s_AfterRender.ToList();
            s_AfterRender.Clear();
            rendered.ForEach(a => a());
            RunCoroutines(true);
            foreach (var p in s_DestroyQueue.Where(p => p.Value <= s_Time + 1e-4f).ToList())
            {
                s_DestroyQueue.Remove(p);
                DestroyNow(p.Key);
            }
            Input.EndFrame();
            while (s_PendingLoads.Count > 0)
            {
                var load = s_PendingLoads[0];
                s_PendingLoads.RemoveAt(0);
                LoadScene(load.Key, load.Value);
            }
        }

        /// <summary>指定した秒数だけフレームを進める</summary>
        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3));
            for (int i = 0; i < frames; i++) Step();
        }

        static void RunStarts()
        {
            var done = new HashSet<MonoBehaviour>();
            while (true)
            {
                List<MonoBehaviour> list = s_StartPending.Where(m => !done.Contains(m)).OrderBy(m => ExecutionOrder(m.GetType())).ToList();
                if (list.Count == 0) break;
                foreach (MonoBehaviour mb in list)
                {
                    done.Add(mb);
                    if (mb.m_Destroyed) { s_StartPending.Remove(mb); continue; }
                    if (!mb.isActiveAndEnabled) continue;
                    s_StartPending.Remove(mb);
                    mb.m_StartPending = false;
                    mb.m_Started = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
                }
            }
        }

        static List<MonoBehaviour> Running(string method)
        {
            return AllObjects().SelectMany(g => g.m_Components.OfType<MonoBehaviour>())
                .Where(m => m.m_Started && FindMethod(m.GetType(), method) != null)
                .OrderBy(m => ExecutionOrder(m.GetType())).ToList();
        }

        /// <summary>
        /// Only OnMouseDown, OnMouseDrag and OnMouseUp are sent. Unity also sends
        /// OnMouseUpAsButton, OnMouseEnter, OnMouseOver and OnMouseExit, and none of these reach a
        /// behaviour here.
        /// </summary>
        static void MouseMessages()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Collider hit = Hit<Collider>();
                s_MouseDownObject = hit != null ? hit.gameObject : null;
                if (s_MouseDownObject != null) SendToAll(s_MouseDownObject, "OnMouseDown");
            }
            else if (Input.GetMouseButton(0))
            {
                if (s_MouseDownObject != null) SendToAll(s_MouseDownObject, "OnMouseDrag");
            }
            else if (s_MouseDownObject != null)
            {
                GameObject go = s_MouseDownObject;
                s_MouseDownObject = null;
                SendToAll(go, "OnMouseUp");
            }
        }

        static void SendToAll(GameObject go, string method)
        {
            foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
                if (!go.m_Destroyed && mb.isActiveAndEnabled) Call(mb, method);
        }

        #endregion

        #region 入力

        /// <summary>UI レイヤー（NGUI の物）。メインカメラのレイは当たらない</summary>
        public const int UILayer = 5;

        /// <summary>指の下で一番手前にある T 型のコライダー</summary>
        public static T Hit<T>() where T : Component
        {
            // No ray is cast and no collider shape is tested, unlike Unity's Physics.Raycast. The
            // only candidates are the colliders on Pointer, or on the object placed in front of it
            // while that object has not moved, plus the screen covers. The one with the smallest
            // world z wins, and a cover wins a tie.
            var candidates = new List<KeyValuePair<T, bool>>();
            GameObject target = Pointer;
            if (target != null && s_Behind.TryGetValue(target, out var front) && front.Key != null
                && (front.Key.transform.position - front.Value).magnitude < 0.01f && front.Key.GetComponents<T>().Any(Usable))
                target = front.Key;
            if (target != null) foreach (T c in target.GetComponents<T>()) candidates.Add(new KeyValuePair<T, bool>(c, false));
            foreach (T c in ScreenCovers.OfType<T>()) candidates.Add(new KeyValuePair<T, bool>(c, true));
            return candidates.Where(p => Usable(p.Key))
                .OrderBy(p => p.Key.transform.position.z).ThenBy(p => p.Value ? 0 : 1)
                .Select(p => p.Key).FirstOrDefault();
        }

        static bool Usable(Component c)
        {
            if (c == null || !c.gameObject.activeInHierarchy) return false;
            if (c is Collider col) return col.m_Enabled && c.gameObject.layer != UILayer;
            if (c is Behaviour b) return b.m_Enabled;
            return true;
        }

        public static void MouseDown(Vector3 position)
        {
            Input.s_MousePosition = position;
            Input.s_Held = true;
            Input.s_Down = true;
        }
        public static void MouseMove(Vector3 position) { Input.s_MousePosition = position; }
        public static void MouseUp() { Input.s_Held = false; }
        public static Vector3 Acceleration { get { return Input.s_Acceleration; } set { Input.s_Acceleration = value; } }
        public static void SetTouches(params Touch[] touches) { Input.s_Touches = touches; }
        public static Touch MakeTouch(int fingerId, Vector2 position, TouchPhase phase)
        {
            return new Touch { m_FingerId = fingerId, m_Position = position, m_Phase = phase };
        }

        #endregion

        #region リセット（テスト用）

        /// <summary>新しく起動したように戻す（静的コンストラクタで作られた常駐オブジェクトは残る）</summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in AllObjects().Where(g => g.transform.m_Parent == null && !g.m_DontDestroy)) DestroyNow(go);
            foreach (Coroutine c in s_Coroutines) c.m_Done = true;
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_DestroyQueue.Clear();
            s_PendingLoads.Clear();
            ScreenCovers.Clear();
            s_Behind.Clear();
            Pointer = null;
            s_MouseDownObject = null;
            Input.s_Held = Input.s_Down = false;
            Input.s_Touches = new Touch[0];
            Input.s_Acceleration = Vector3.zero;
            s_ActiveScene = "";
            s_Time = s_LevelLoadTime = 0f;
            Log.Clear();
            Errors.Clear();
            OpenedUrls.Clear();
            PlayerPrefs.Open(dataPath);
        }

        #endregion
    }
}
