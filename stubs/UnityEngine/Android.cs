// Stand-in for the Unity engine: the Android bridge (AndroidJavaObject/Class). Off the phone there is
// no Java side: every call answers the default value (a blank object where an object is asked for),
// so code written for the phone runs.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public sealed class AndroidJavaException : Exception { }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        static T Answer<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
            return default(T);
        }

        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(); }
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(); }
        public FieldType Get<FieldType>(string fieldName) { return Answer<FieldType>(); }
        public FieldType GetStatic<FieldType>(string fieldName) { return Answer<FieldType>(); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
