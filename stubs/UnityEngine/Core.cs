// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour) and its frame loop. Plain, written from what the game's
// scripts call: an object tree, active state, components, the life cycle messages, Invoke,
// coroutines and deferred Destroy. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get { return _name; } set { _name = value; } }

        public override string ToString() { return name; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a)) return IsNull(b);
            return !IsNull(b) && ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : (o == null && IsNull(this)); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            // Only a root object is kept; for a child the engine only warns.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go && go.transform.parent == null) go.keep = true;
            else Application.Log("DontDestroyOnLoad only works for root GameObjects", LogType.Warning);
        }

        /// <summary>A copy at the scene's root, at the given place.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Engine.Clone(original);
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            go.transform.position = position;
            go.transform.rotation = rotation;
            return o;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keep;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a plain Transform unless a
            // UI object asks for one.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfFlag) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was == now) return;
            if (now) Engine.Activate(this); else Engine.Deactivate(this);
        }

        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && !Engine.loading) Engine.Wake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return Engine.Subtree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
        }

        /// <summary>Calls the method by name on each script of the object that has it.</summary>
        public void SendMessage(string method, object value = null)
        {
            // A message that no script takes passes silently here, unlike Unity's default, which
            // logs an error for a missing receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, method, value);
        }

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name)
        {
            // Only a whole name matches; Unity also accepts a path such as parent/child.
            return Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return Engine.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (value && this is Animator && gameObject != null && gameObject.activeInHierarchy) Engine.AnimationPlayed?.Invoke(this, "(enable)");
                if (gameObject != null && gameObject.activeInHierarchy && this is MonoBehaviour m && m.awoken)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float waitUntil;
        internal bool done;
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = method, at = Time.time + time }); }
        public void InvokeRepeating(string method, float time, float rate)
        {
            Engine.invokes.Add(new Engine.Invocation { target = this, method = method, at = Time.time + time, rate = rate });
        }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == this); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.target == this && i.method == method); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Engine.coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }
        public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)Engine.Call(this, method, null)); }
    }

    /// <summary>The frame loop and the hooks the player program uses to play the engine's part.</summary>
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour target; public string method; public float at; public float rate = -1; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        /// <summary>The exceptions scripts threw in messages the engine sent, in order.</summary>
        public static readonly List<string> errors = new List<string>();

        /// <summary>Builds the named scene's objects; set by the player.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Raised when an Animation or Animator plays a state or sets a parameter.</summary>
        public static Action<Component, string> AnimationPlayed;
        /// <summary>Seconds of game time one frame lasts when the player runs frames.</summary>
        public static float frameTime = 1f / 30f;
        public static string loadedScene = "";
        /// <summary>How many scenes have been built, so a scene loaded again is told apart.</summary>
        public static int loads;

        public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed); }

        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToList())
                foreach (GameObject d in Subtree(c.gameObject)) yield return d;
        }

        /// <summary>Starts building a scene: Awake and OnEnable wait until EndLoading.</summary>
        internal static void BeginLoading() { loading = true; }
        internal static void EndLoading()
        {
            loading = false;
            foreach (GameObject g in Live().ToList())
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) Wake(m);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m) || m.destroyed) return;
            if (!m.awoken) { m.awoken = true; Call(m, "Awake", null); }
            if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnEnable", null);
        }

        internal static void Activate(GameObject g)
        {
            if (loading) return;
            foreach (GameObject d in Subtree(g).Where(x => x.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour m in d.components.OfType<MonoBehaviour>().ToList()) Wake(m);
                foreach (Animator a in d.components.OfType<Animator>().Where(a => a.enabled).ToList()) AnimationPlayed?.Invoke(a, "(enable)");
            }
        }

        /// <summary>The object and those under it that are active in its hierarchy, or were until it was turned off.</summary>
        static IEnumerable<GameObject> ActiveUnder(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToList())
                if (c.gameObject.activeSelfFlag)
                    foreach (GameObject d in ActiveUnder(c.gameObject)) yield return d;
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (GameObject d in ActiveUnder(g).ToList())
                foreach (MonoBehaviour m in d.components.OfType<MonoBehaviour>().ToList())
                    if (m.awoken && m.enabled) Call(m, "OnDisable", null);
            coroutines.RemoveAll(c => c.owner.gameObject == g || !c.owner.gameObject.activeInHierarchy);
        }

        static readonly BindingFlags All_ = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;

        /// <summary>Calls a method by name, as Unity's messages do; none with that name: nothing happens.</summary>
        public static object Call(object target, string method, object arg)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(All_ | BindingFlags.DeclaredOnly).Where(x => x.Name == method))
                {
                    ParameterInfo[] ps = mi.GetParameters();
                    object result;
                    try
                    {
                        if (ps.Length == 0) result = mi.Invoke(target, null);
                        else if (ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) result = mi.Invoke(target, new[] { arg });
                        else continue;
                    }
                    catch (TargetInvocationException x)
                    {
                        // As in Unity, a script's exception is logged and the frame goes on.
                        errors.Add(t.Name + "." + method + ": " + x.InnerException);
                        Debug.LogException(x.InnerException);
                        return null;
                    }
                    if (result is IEnumerator e && target is MonoBehaviour b && (method == "Start" || method == "Awake" || method == "OnEnable"))
                        b.StartCoroutine(e);
                    return result;
                }
            }
            return null;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                foreach (GameObject d in Subtree(g).ToList())
                {
                    // OnDestroy goes to every script in the tree, even those never awoken, unlike
                    // Unity, which sends it only to objects that have been active.
                    foreach (MonoBehaviour m in d.components.OfType<MonoBehaviour>()) Call(m, "OnDestroy", null);
                    foreach (Component c in d.components) c.destroyed = true;
                    d.destroyed = true;
                }
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                objects.RemoveAll(x => x.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour m && m.awoken && m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnDisable", null);
                // A script destroyed on its own gets no OnDestroy here, unlike Unity, which sends
                // it to a script that has awoken.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
            invokes.RemoveAll(i => i.target.destroyed);
            coroutines.RemoveAll(x => x.owner.destroyed);
        }

        /// <summary>Deep copy of an object, its children and its components' field values.</summary>
        internal static Object Clone(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool was = loading;
            loading = true;
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component oc && !(oc is Transform)) CopyFields(oc, (Component)pair.Value, map);
            loading = was;
            if (copy.activeInHierarchy && !loading) Activate(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name) { tag = src.tag, activeSelfFlag = src.activeSelfFlag };
            map[src] = g;
            map[src.transform] = g.transform;
            // Only local position, scale and size reach the copy's transforms, unlike Unity's
            // Instantiate, which copies the whole transform.
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localScale = src.transform.localScale;
            ((RectTransform)g.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
            foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "awoken" || f.Name == "started") continue;
                    // Every field is copied, private and unserialized ones too, and a list or
                    // other reference value is shared with the original, unlike Unity, which
                    // copies only serialized fields, each as a copy of its own.
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object m)) v = m;
                    else if (v is Array a && a.GetType().GetElementType().IsSubclassOf(typeof(Object)))
                    {
                        Array c = (Array)a.Clone();
                        for (int i = 0; i < c.Length; i++)
                            if (c.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) c.SetValue(me, i);
                        v = c;
                    }
                    f.SetValue(to, v);
                }
        }

        internal static void Advance(Coroutine c)
        {
            while (!c.done && c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext()) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.waiting = y;
                if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                return;
            }
            c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            if (c.waiting is WaitForSeconds) return Time.time >= c.waitUntil;
            if (c.waiting is AsyncOperation op) return op.isDone;
            if (c.waiting is Coroutine other) return other.done;
            return true;
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(m => m.enabled && !m.destroyed && m.awoken).ToList();
        }

        static readonly List<Action> later = new List<Action>();

        /// <summary>Runs an action at the start of the next frame, as messages from outside the engine arrive.</summary>
        public static void Later(Action a) { later.Add(a); }

        /// <summary>Runs one frame: Start, Update, invokes, coroutines, LateUpdate, then Destroy.</summary>
        public static void Step()
        {
            Action[] arrived = later.ToArray();
            later.Clear();
            foreach (Action a in arrived) a();
            // A frame lasts a fixed frameTime scaled by timeScale, where Unity measures the real
            // time between frames.
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            SceneManagement.SceneManager.Tick();

            foreach (MonoBehaviour m in Running())
                if (!m.started && m.enabled && m.gameObject.activeInHierarchy && !m.destroyed) { m.started = true; Call(m, "Start", null); }
            foreach (MonoBehaviour m in Running())
                if (m.started && m.enabled && m.gameObject.activeInHierarchy && !m.destroyed) Call(m, "Update", null);

            foreach (Invocation i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate > 0) i.at += Math.Max(i.rate, 0.0001f); else invokes.Remove(i);
                if (!i.target.destroyed) Call(i.target, i.method, null);
            }

            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && Ready(c)) Advance(c);
            coroutines.RemoveAll(c => c.done);

            foreach (MonoBehaviour m in Running())
                if (m.started) Call(m, "LateUpdate", null);

            foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / frameTime - 0.001));
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Sends OnApplicationQuit to every live script, as a quit does.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour m in Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                Call(m, "OnApplicationQuit", null);
        }

        /// <summary>Destroys every object and clears the clock, the queues and the input.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) foreach (Component c in g.components) c.destroyed = true;
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); errors.Clear(); later.Clear();
            Time.time = 0; Time.timeScale = 1;
            loading = false; loadedScene = "";
            SceneManagement.SceneManager.pending = null;
            Application.Reset();
            Input.EndFrame();
        }

        /// <summary>Destroys the scene's objects, keeping those marked DontDestroyOnLoad, and builds the named scene.</summary>
        public static void LoadScene(string scene)
        {
            foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
            destroyQueue.RemoveAll(d => !d.Key);
            loadedScene = scene;
            loads++;
            BeginLoading();
            try { SceneBuilder?.Invoke(scene); }
            finally { EndLoading(); }
        }
    }
}
