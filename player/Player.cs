// The player: plays the engine's part. It starts the game at the main menu, builds each scene the
// stand-in loads, runs frames and carries out the typed commands, and tells what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Soomla.Store;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GamePlayer
{
    public static class Player
    {
        static int urls, asked, adCalls, errors, loads;

        /// <summary>Starts the game at the main menu (or the named scene), as a launch does; the saved store is read again.</summary>
        public static void Launch(string scene = "MainMenu")
        {
            Engine.Reset();
            NewProcess();
            PlayerPrefs.Reload();
            OZAnalytics.Reset();
            StoreInventory.Reset();
            StoreEvents.Reset();
            Kit.dialogs.Clear();
            Clips.Install();
            Engine.SceneBuilder = Scenes.Build;
            Engine.LoadScene(scene);
            loads = Engine.loads;
            urls = asked = adCalls = errors = 0;
            Engine.Step();
        }

        static Dictionary<FieldInfo, object> firstValues;

        /// <summary>A launch starts a new process: the scripts' static fields and events go back to their first values.</summary>
        static void NewProcess()
        {
            bool first = firstValues == null;
            if (first) firstValues = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(GameManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
                {
                    if (first) firstValues[f] = f.GetValue(null) is ICloneable c && !(c is string) ? c.Clone() : f.GetValue(null);
                    object v = firstValues[f];
                    f.SetValue(null, v is ICloneable k && !(v is string) ? k.Clone() : v);
                }
        }

        /// <summary>Presses the active button NAME: its listeners run, or a touch lands on its DialogButton.</summary>
        public static string Click(string name)
        {
            GameObject g = Engine.Live().FirstOrDefault(o => o.name == name && o.activeInHierarchy && (o.GetComponent<Button>() != null || o.GetComponent<DialogButton>() != null));
            if (g == null) return "no active button " + name;
            Button b = g.GetComponent<Button>();
            if (b != null)
            {
                if (!b.interactable) return name + " is not interactable";
                b.onClick.Invoke();
                Engine.Step();
            }
            else
            {
                Vector2 p = g.transform.position;
                Input.mousePosition = p;
                Input.touchList.Add(new Touch { position = p, phase = TouchPhase.Began });
                Engine.Step();
                Input.touchList.Add(new Touch { position = p, phase = TouchPhase.Ended });
                Engine.Step();
            }
            return Events();
        }

        /// <summary>Drags NAME onto TARGET: begin drag, drag, the trigger callbacks both ways, drop, end drag.</summary>
        public static string Drag(string name, string target)
        {
            // Of the objects with that name, the one that can be dragged now.
            GameObject g = Engine.Live().Where(o => o.name == name && o.activeInHierarchy)
                .OrderBy(o => o.GetComponents<MonoBehaviour>().Any(m => m.enabled && (m is IBeginDragHandler || m is IPointerDownHandler)) ? 0 : 1).FirstOrDefault();
            GameObject t = GameObject.Find(target);
            if (g == null) return "no active object " + name;
            if (t == null) return "no active object " + target;
            var e = new PointerEventData(EventSystem.current) { position = g.transform.position };
            bool mouse = g.GetComponent<Collider>() != null;
            Input.mousePosition = g.transform.position;
            foreach (var h in Handlers<IPointerDownHandler>(g)) h.OnPointerDown(e);
            if (mouse) g.SendMessage("OnMouseDown");
            foreach (var h in Handlers<IBeginDragHandler>(g)) h.OnBeginDrag(e);
            e.position = Input.mousePosition = t.transform.position;
            foreach (var h in Handlers<IDragHandler>(g)) h.OnDrag(e);
            if (mouse) g.SendMessage("OnMouseDrag");
            g.transform.position = t.transform.position;
            // Touching colliders: trigger messages when either is a trigger, collision messages
            // otherwise; both reach every script, enabled or not.
            Collider2D gc = g.GetComponent<Collider2D>(), tc = t.GetComponent<Collider2D>();
            if (gc != null && tc != null && gc.enabled && tc.enabled)
            {
                if (gc.isTrigger || tc.isTrigger)
                {
                    g.SendMessage("OnTriggerEnter2D", tc);
                    t.SendMessage("OnTriggerEnter2D", gc);
                }
                else
                {
                    g.SendMessage("OnCollisionEnter2D", new Collision2D { collider = tc });
                    t.SendMessage("OnCollisionEnter2D", new Collision2D { collider = gc });
                }
            }
            foreach (var h in Handlers<IDropHandler>(t)) h.OnDrop(e);
            foreach (var h in Handlers<IPointerUpHandler>(g)) h.OnPointerUp(e);
            if (mouse) g.SendMessage("OnMouseUp");
            foreach (var h in Handlers<IEndDragHandler>(g)) h.OnEndDrag(e);
            Engine.Step();
            return Events();
        }

        /// <summary>The event system reaches only enabled scripts.</summary>
        static List<T> Handlers<T>(GameObject g)
        {
            return g.GetComponents<T>().Where(h => !(h is Behaviour b) || b.enabled).ToList();
        }

        public static string Key(string key)
        {
            if (key != "escape") return "unknown key " + key;
            Input.PressKey(KeyCode.Escape);
            Engine.Step();
            return Events();
        }

        public static string Wait(float seconds)
        {
            Engine.Run(seconds);
            return Events();
        }

        /// <summary>The active dialogs, buttons and sounds, then every active text with its value.</summary>
        public static string Show()
        {
            StringBuilder s = new StringBuilder("scene " + Engine.loadedScene + "\n");
            var open = Kit.dialogs.Where(d => d && d.activeInHierarchy).Select(d => d.name).ToList();
            s.Append("dialogs: " + (open.Count == 0 ? "none" : string.Join(", ", open)) + "\n");
            // A level or machine whose lock overlay is on is locked.
            var buttons = Engine.Live().Where(o => o.activeInHierarchy && (o.GetComponent<Button>() != null || o.GetComponent<DialogButton>() != null))
                .Select(o => o.name + (o.transform.Cast<Transform>().Any(c => c.name == "Lock" && c.gameObject.activeSelf) ? " (locked)" : "")).ToList();
            s.Append("buttons: " + (buttons.Count == 0 ? "none" : string.Join(", ", buttons)) + "\n");
            var sounds = SoundsManager.Instance ? SoundsManager.Instance.transform.Cast<Transform>().Where(c => c.gameObject.activeInHierarchy).Select(c => c.name).ToList() : new List<string>();
            s.Append("sounds: " + (sounds.Count == 0 ? "none" : string.Join(", ", sounds)) + "\n");
            foreach (GameObject g in Engine.Live().Where(o => o.activeInHierarchy))
            {
                Text t = g.GetComponent<Text>();
                if (t != null && t.enabled && t.text != "") s.Append("  " + g.name + ": " + t.text.Replace("\n", " ") + "\n");
            }
            return s.ToString().TrimEnd();
        }

        /// <summary>What happened since the last command: a scene loaded, a quit, a URL opened, billing asked, an ad shown or hidden.</summary>
        public static string Events()
        {
            List<string> e = new List<string>();
            if (Engine.loads != loads) { loads = Engine.loads; e.Add("scene loaded: " + Engine.loadedScene); }
            if (Application.quitRequested) e.Add("quit");
            for (; errors < Engine.errors.Count; errors++) e.Add("error: " + Engine.errors[errors]);
            for (; urls < Application.openedURLs.Count; urls++) e.Add("url opened: " + Application.openedURLs[urls]);
            for (; asked < StoreInventory.asked.Count; asked++) e.Add("billing asked: " + StoreInventory.asked[asked]);
            var calls = OZAnalytics.Current.calls;
            for (; adCalls < calls.Count; adCalls++)
                if (calls[adCalls].StartsWith("Show", StringComparison.OrdinalIgnoreCase) || calls[adCalls].StartsWith("showReward") || calls[adCalls].StartsWith("Hide"))
                    e.Add("ad: " + calls[adCalls]);
            return string.Join("\n", e);
        }

        /// <summary>Runs one typed command and returns what to print; null for quit.</summary>
        public static string Run(string line)
        {
            string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) return "";
            switch (p[0])
            {
                case "click": return p.Length == 2 ? Click(p[1]) : "usage: click NAME";
                case "drag": return p.Length == 3 ? Drag(p[1], p[2]) : "usage: drag NAME TARGET";
                case "key": return p.Length == 2 ? Key(p[1]) : "usage: key escape";
                case "wait":
                    float s;
                    return p.Length == 2 && float.TryParse(p[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s) ? Wait(s) : "usage: wait SECONDS";
                case "show": return Show();
                case "quit": Engine.Quit(); PlayerPrefs.Save(); return null;
                default: return "commands: click NAME, drag NAME TARGET, key escape, wait SECONDS, show, quit";
            }
        }
    }
}
