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
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    [Flags]
    public enum RigidbodyConstraints2D { FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>The first active, enabled box collider whose x, y extent holds the ray's origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            BoxCollider c = Engine.Live().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BoxCollider>())
                .Where(b => b != null && b.enabled && b.Contains(ray.origin)).OrderBy(b => b.transform.position.z).FirstOrDefault();
            hit = new RaycastHit { collider = c };
            return c != null;
        }
    }

    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    /// <summary>Remembers the clips played; the player sends what a clip's events would.</summary>
    public class Animation : Behaviour
    {
        public readonly List<string> played = new List<string>();

        public bool Play(string clip)
        {
            played.Add(clip);
            Engine.AnimationPlayed?.Invoke(this, clip);
            return true;
        }
        public void Stop() { }
    }

    /// <summary>Remembers the states played and the parameters set; the player sends what the clips would.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> played = new List<string>();
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Play(string state)
        {
            played.Add(state);
            Engine.AnimationPlayed?.Invoke(this, state);
        }
        public void SetBool(string name, bool value) { Set(name, value, false); }
        public void SetInteger(string name, int value) { Set(name, value, false); }
        public void SetTrigger(string name) { Set(name, true, true); }

        /// <summary>A transition follows a change: setting a parameter to the value it holds plays nothing new; a trigger always plays.</summary>
        void Set(string name, object value, bool trigger)
        {
            object old;
            if (!trigger && parameters.TryGetValue(name, out old) && Equals(old, value)) return;
            parameters[name] = value;
            Engine.AnimationPlayed?.Invoke(this, name + "=" + (value is bool b ? (b ? "true" : "false") : value));
        }
    }
}
