// Stand-in for Unity's built-in components the scripts use: Camera (screen and world are the same
// plane), colliders and Physics.Raycast (hits the collider under a point), Rigidbody2D, renderers,
// Animation and Animator (remember what was played and set, and tell the player, which sends the
// messages the clips would send). No rendering, no physics simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public bool orthographic = true;
        public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; } }
        /// <summary>The camera looks forward and down at 45 degrees; a ray starts over the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, -1000), new Vector3(0, -1, 1).normalized); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one, center;
        /// <summary>True when the point lies within the box in the x, y plane.</summary>
        internal bool Contains(Vector3 p)
        {
            Vector3 c = transform.position + center, s = transform.lossyScale;
            return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        public Vector2 velocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>The first active, enabled box collider whose x, y extent holds the ray's origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            BoxCollider c = Engine.Live().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BoxCollider>())
                .Where(b => b != null && b.enabled && b.Contains(ray.origin)).OrderBy(b => b.transform.position.z).FirstOrDefault();
            hit = new RaycastHit { collider = c, point = ray.origin };
            return c != null;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = Color.white;
    }

    /// <summary>Remembers the clips played; the player sends what a clip's events would.</summary>
    public class Animation : Behaviour
    {
        public readonly List<string> played = new List<string>();
        public string current;
        public bool isPlaying { get { return current != null; } }

        public bool Play() { return Play("default"); }
        public bool Play(string clip)
        {
            current = clip;
            played.Add(clip);
            Engine.AnimationPlayed?.Invoke(this, clip);
            return true;
        }
        public bool IsPlaying(string clip) { return current == clip; }
        public void Stop() { current = null; }
        public void Stop(string clip) { if (current == clip) current = null; }
    }

    /// <summary>Remembers the states played and the parameters set; the player sends what the clips would.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> played = new List<string>();
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;

        public void Play(string state) { Play(state, -1, 0); }
        public void Play(string state, int layer) { Play(state, layer, 0); }
        public void Play(string state, int layer, float normalizedTime)
        {
            played.Add(state);
            Engine.AnimationPlayed?.Invoke(this, state);
        }
        public void SetBool(string name, bool value) { Set(name, value, false); }
        public void SetInteger(string name, int value) { Set(name, value, false); }
        public void SetFloat(string name, float value) { Set(name, value, false); }
        public void SetTrigger(string name) { Set(name, true, true); }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }

        /// <summary>A transition follows a change: setting a parameter to the value it holds plays nothing new; a trigger always plays.</summary>
        void Set(string name, object value, bool trigger)
        {
            object old;
            if (!trigger && parameters.TryGetValue(name, out old) && Equals(old, value)) return;
            parameters[name] = value;
            Engine.AnimationPlayed?.Invoke(this, name + "=" + (value is bool b ? (b ? "true" : "false") : value));
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, isPlaying;
        public float volume = 1;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
