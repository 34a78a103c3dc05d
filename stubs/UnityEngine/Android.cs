// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJNI,
// AndroidJNIHelper) and for UnityEngine.Advertisements' ShowResult. There is no Java VM: a Java
// class name is looked up among the stand-ins registered with AndroidJavaClass.Register (the ad
// and analytics plugin's stand-in in stubs/Plugins registers itself); plain Java values
// (java.lang.String, java.lang.Integer, java.util.HashMap) are held as .NET values.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public readonly string className;
        public readonly object value;
        public readonly Dictionary<object, object> map = new Dictionary<object, object>();
        static readonly List<AndroidJavaObject> handles = new List<AndroidJavaObject>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            // Only the first constructor argument is kept, as the wrapped value; unlike Unity, no
            // Java constructor runs.
            value = args != null && args.Length > 0 ? args[0] : null;
        }

        /// <summary>A call on the Java object; the stand-ins of Java classes override it.</summary>
        protected virtual object Invoke(string method, object[] args)
        {
            // Any method but put answers null here, where Unity throws when the Java method is not
            // found.
            if (method == "put") { object old; map.TryGetValue(args[0], out old); map[args[0]] = args[1]; return old; }
            return null;
        }

        public void Call(string method, params object[] args) { Invoke(method, args); }
        public T Call<T>(string method, params object[] args) { return (T)Invoke(method, args); }
        public IntPtr GetRawObject() { lock (handles) { handles.Add(this); return (IntPtr)handles.Count; } }
        public IntPtr GetRawClass() { return GetRawObject(); }
        internal static AndroidJavaObject FromRaw(IntPtr p) { lock (handles) return handles[(int)p - 1]; }
        internal object Send(string method, object[] args) { return Invoke(method, args); }
        public override string ToString() { return value != null ? value.ToString() : className; }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly Dictionary<string, Func<string, object[], object>> statics = new Dictionary<string, Func<string, object[], object>>();

        /// <summary>Makes a stand-in answer the static calls and fields of a Java class.</summary>
        public static void Register(string className, Func<string, object[], object> handler) { statics[className] = handler; }

        public AndroidJavaClass(string className) : base(className) { }

        static Func<string, object[], object> Find(string className)
        {
            if (!statics.ContainsKey(className))
            {
                try { RuntimeHelpers.RunModuleConstructor(Assembly.Load("Plugins").ManifestModule.ModuleHandle); } catch (Exception) { }
            }
            Func<string, object[], object> f;
            return statics.TryGetValue(className, out f) ? f : null;
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            Func<string, object[], object> f = Find(className);
            return f == null ? default(T) : (T)f(method, args);
        }
        public T GetStatic<T>(string field) { return CallStatic<T>("get:" + field); }

        static AndroidJavaClass()
        {
            Register("com.unity3d.player.UnityPlayer", (m, a) => m == "get:currentActivity" ? new AndroidJavaObject("android.app.Activity") : null);
        }
    }

    public struct jvalue { public object l; }

    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr cls, string name, string signature) { return (IntPtr)(methods.Add(name)); }
        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            jvalue[] r = new jvalue[args.Length];
            for (int i = 0; i < args.Length; i++) r[i].l = args[i];
            return r;
        }
        internal static MethodList methods = new MethodList();
        internal class MethodList : List<string> { public new int Add(string s) { base.Add(s); return Count; } }
    }

    public static class AndroidJNI
    {
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr method, jvalue[] args)
        {
            object[] a = new object[args.Length];
            for (int i = 0; i < a.Length; i++) a[i] = args[i].l is AndroidJavaObject j && j.value != null ? j.value : args[i].l;
            AndroidJavaObject.FromRaw(obj).Send(AndroidJNIHelper.methods[(int)method - 1], a);
            // The call's result is dropped and zero returned, unlike Unity, which returns the Java
            // method's result.
            return IntPtr.Zero;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
}

