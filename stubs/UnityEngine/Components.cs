// Stand-in for the Unity engine: renderers, sound, animation, light, camera and 2D physics.
// Nothing is drawn or heard: sounds are recorded as played and animator values are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        /// <summary>Host's part: every clip played, in order.</summary>
        [NonSerialized] public readonly List<AudioClip> played = new List<AudioClip>();
        bool playing, paused;
        /// <summary>
        /// With no clip length, a sound never ends on its own here; in Unity, isPlaying turns false
        /// when the clip finishes.
        /// </summary>
        public bool isPlaying { get { return playing && !paused; } }
        public void PlayOneShot(AudioClip clip) { played.Add(clip); playing = true; }
        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetInteger(string name, int value) { values[name] = value; }
        public void SetBool(string name, bool value) { values[name] = value; }
        /// <summary>Host's part: the values set.</summary>
        public int GetInteger(string name) { return values.TryGetValue(name, out object v) ? (int)v : 0; }
        public bool GetBool(string name) { return values.TryGetValue(name, out object v) && (bool)v; }
    }

    public class Light : Behaviour { }

    /// <summary>A perspective camera looking along +z.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth = 800, pixelHeight = 600;

        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                // A disabled Camera is still returned here, unlike Unity, which returns only an
                // enabled one.
                foreach (GameObject g in Host.Active())
                    if (g.tag == "MainCamera" && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float half = (float)Math.Tan(fieldOfView * Math.PI / 360), h = pixelHeight / 2f;
            return new Ray(transform.position, new Vector3((pos.x - pixelWidth / 2f) / h * half, (pos.y - h) / h * half, 1));
        }
    }

    public class Collider2D : Behaviour
    {
        /// <summary>Host's part: the distance along a ray to this collider, or -1; -2 when it holds the origin.</summary>
        internal virtual float Cast(Vector2 o, Vector2 d) { return -1; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override float Cast(Vector2 o, Vector2 d)
        {
            Vector3 s = transform.lossyScale;
            Vector2 c = transform.position;
            float hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2;
            if (Math.Abs(o.x - c.x) <= hx && Math.Abs(o.y - c.y) <= hy) return -2;
            float near = 0, far = float.MaxValue;
            if (!Slab(o.x, d.x, c.x - hx, c.x + hx, ref near, ref far) || !Slab(o.y, d.y, c.y - hy, c.y + hy, ref near, ref far)) return -1;
            return near;
        }
        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-7f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Cast(Vector2 o, Vector2 d)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            Vector2 c = transform.position;
            float fx = o.x - c.x, fy = o.y - c.y, cc = fx * fx + fy * fy - r * r;
            if (cc <= 0) return -2;
            float b = fx * d.x + fy * d.y, disc = b * b - cc;
            return disc < 0 || b > 0 ? -1 : -b - (float)Math.Sqrt(disc);
        }
    }

    public class Collision2D
    {
        /// <summary>Host's part: a contact with other.</summary>
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
    }

    public enum ForceMode2D { Force }
    public enum RigidbodyConstraints2D { None, FreezeAll }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1;
        public RigidbodyConstraints2D constraints { get; set; }
        [NonSerialized] internal Vector2 force;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { this.force = new Vector2(this.force.x + force.x, this.force.y + force.y); }

        /// <summary>Host's part: forces change the velocity, and the velocity moves the body.</summary>
        internal void Step(float dt)
        {
            if (constraints == RigidbodyConstraints2D.FreezeAll) { velocity = force = new Vector2(0, 0); return; }
            velocity = new Vector2(velocity.x + force.x / mass * dt, velocity.y + force.y / mass * dt);
            force = new Vector2(0, 0);
            transform.position = transform.position + (Vector3)(velocity * dt);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        /// <summary>The nearest enabled collider the segment meets, passing over those that hold the origin.
        /// Every object is on the Default layer, so only bit 0 of the mask counts.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            if ((layerMask & 1) == 0) return hit;
            Vector2 d = direction.normalized;
            float best = distance;
            foreach (GameObject g in Host.Active())
            {
                foreach (Component c in g.components)
                {
                    if (!(c is Collider2D col) || !col.enabled) continue;
                    float t = col.Cast(origin, d);
                    // Colliders holding the origin, where Cast gives -2, are passed over here.
                    // Unity, with queriesStartInColliders on by default, reports them at distance
                    // 0.
                    if (t >= 0 && t <= best) { best = t; hit.collider = col; }
                }
            }
            return hit;
        }
    }
}
