// Stand-in for the Unity engine: Resources (assets under Resources/ are JSON files copied beside the
// program: Resources/<path>.json), and Unity's rule that serialized fields are never null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            // Assets are read from Resources/<path>.json beside the program and filled by
            // reflection, unlike Unity, which loads them from the packed build. A missing asset
            // gives null, as in Unity.
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file)) return null;
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = Path.GetFileName(path);
            Serialization.Read(asset, JsonDocument.Parse(File.ReadAllText(file)).RootElement);
            Serialization.Defaults(asset, 0);
            return asset;
        }

        // プレハブは書かれていない：フォルダーにあるものだけ（今はない）
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        /// <summary>
        /// Both LoadAll overloads give an empty array for any path, unlike Unity, which returns
        /// every matching asset in that folder.
        /// </summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }

        /// <summary>
        /// Nothing is unloaded, whereas Unity frees assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

}

namespace StandIn
{
    using UnityEngine;
    using Object = UnityEngine.Object;

    /// <summary>Unity のシリアライズの規則（インスペクターで見えるフィールド）</summary>
    public static class Serialization
    {
        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
                        yield return f;
        }

        static bool IsPlainClass(Type t)
        {
            return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        /// <summary>読み込まれたオブジェクトの null のフィールドを空にする（文字列は ""、リストは空、クラスは new）</summary>
        public static void Defaults(object target, int depth)
        {
            if (target == null || depth > 7) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(target);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                    else if (IsPlainClass(t)) v = Activator.CreateInstance(t, true);
                    f.SetValue(target, v);
                }
                if (v != null && IsPlainClass(t)) Defaults(v, depth + 1);
                if (v is IList list && !(v is string))
                    foreach (object e in list) if (e != null && IsPlainClass(e.GetType())) Defaults(e, depth + 1);
            }
        }

        /// <summary>JSON のプロパティをフィールド名で読み込む</summary>
        public static void Read(object target, JsonElement json)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
                if (json.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(target, Value(f.FieldType, v));
        }

        static object Value(Type t, JsonElement v)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(int)) return v.GetInt32();
            if (t == typeof(float)) return (float)v.GetDouble();
            if (t == typeof(double)) return v.GetDouble();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            if (t.IsArray)
            {
                JsonElement[] items = v.EnumerateArray().ToArray();
                Array arr = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(Value(t.GetElementType(), items[i]), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement e in v.EnumerateArray()) list.Add(Value(t.GetGenericArguments()[0], e));
                return list;
            }
            // Fields that refer to a UnityEngine.Object always stay null here, whereas Unity links
            // them to the referenced asset.
            if (typeof(Object).IsAssignableFrom(t)) return null;
            object o = Activator.CreateInstance(t, true);
            Read(o, v);
            return o;
        }
    }
}
