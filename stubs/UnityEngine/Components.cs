// Engine stand-in: the built-in components that the scripts drive (renderers, lights, particles,
// animation, audio, cameras, colliders) and the physics queries on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component CloneComponent()
        {
            var r = (Renderer)base.CloneComponent();
            r.material = new Material { color = material.color };
            return r;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour { }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        internal static AudioClip FromWav(string name, byte[] wav)
        {
            int byteRate = BitConverter.ToInt32(wav, 28);
            return new AudioClip { name = name, length = byteRate > 0 ? (wav.Length - 44) / (float)byteRate : 0 };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float endsAt = -1;

        public bool isPlaying => endsAt >= 0 && (loop || Time.time < endsAt);

        public void Play()
        {
            if (clip == null)
            {
                Debug.LogWarning("AudioSource.Play: no clip");
                return;
            }
            endsAt = Time.time + clip.length;
            Engine.Log("AudioSource.Play: " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying) Engine.Log("AudioSource.Stop: " + clip.name);
            endsAt = -1;
        }
    }

    public enum QueueMode { CompleteOthers, PlayNow }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationState
    {
        public string name;
        public float length;
        public float time;
        public bool enabled;
        public WrapMode wrapMode;
        internal AnimationState Copy() => (AnimationState)MemberwiseClone();
    }

    /// <summary>Clips are art: the scene gives each one a name, a length and whether it loops.</summary>
    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        List<string> queue = new List<string>();
        public string clip;
        public bool playAutomatically;

        public void AddClip(string name, float length, bool loop) =>
            states[name] = new AnimationState { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };

        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
        public bool isPlaying => states.Values.Any(s => s.enabled);
        public bool IsPlaying(string name) => this[name]?.enabled == true;

        internal override void EngineAwake()
        {
            if (playAutomatically && clip != null) Play(clip);
        }

        public bool Play() => clip != null && Play(clip);

        public bool Play(string animation)
        {
            var s = this[animation];
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            queue.Clear();
            foreach (var other in states.Values.Where(o => o != s)) { other.enabled = false; other.time = 0; }
            if (!s.enabled) s.time = 0;
            s.enabled = true;
            return true;
        }

        /// <summary>
        /// No blending happens: CrossFade switches at once like Play and ignores fadeLength,
        /// whereas Unity fades over it (0.3 seconds by default).
        /// </summary>
        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public AnimationState CrossFadeQueued(string animation) => PlayQueued(animation);

        public AnimationState PlayQueued(string animation) => PlayQueued(animation, QueueMode.CompleteOthers);

        /// <summary>
        /// The state itself is enabled or queued and returned, whereas Unity's PlayQueued plays a
        /// cloned state and returns that clone.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode mode)
        {
            var s = this[animation];
            if (s == null) return null;
            if (mode == QueueMode.PlayNow || !isPlaying) { s.time = 0; s.enabled = true; }
            else queue.Add(animation);
            return s;
        }

        public void Stop()
        {
            queue.Clear();
            foreach (var s in states.Values) { s.enabled = false; s.time = 0; }
        }

        /// <summary>
        /// Does nothing here; Unity's Sample poses the object from the current states.
        /// </summary>
        public void Sample() { }

        public System.Collections.IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();

        internal void Advance(float dt)
        {
            foreach (var s in states.Values.Where(s => s.enabled))
            {
                s.time += dt;
                if (s.wrapMode != WrapMode.Loop && s.time >= s.length) { s.enabled = false; s.time = 0; }
            }
            if (!isPlaying && queue.Count > 0)
            {
                var next = this[queue[0]];
                queue.RemoveAt(0);
                next.time = 0;
                next.enabled = true;
            }
        }

        internal override Component CloneComponent()
        {
            var a = (Animation)base.CloneComponent();
            a.states = states.ToDictionary(kv => kv.Key, kv => kv.Value.Copy());
            a.queue = new List<string>(queue);
            return a;
        }
    }

    /// <summary>A pinhole camera looking along its forward axis.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera")
            .Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled);

        float HalfHeight => (float)Math.Tan(fieldOfView * Math.PI / 360);
        float HalfWidth => HalfHeight * Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = (2 * position.x / Screen.width - 1) * HalfWidth;
            float y = (2 * position.y / Screen.height - 1) * HalfHeight;
            // The ray starts at the camera's own position, whereas Unity's starts on the near clip
            // plane.
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }

        /// <summary>Where a point shows on screen (origin bottom-left); z is its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / p.z / HalfWidth + 1) / 2 * Screen.width, (p.y / p.z / HalfHeight + 1) / 2 * Screen.height, p.z);
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        /// <summary>The distance along the ray to this collider, or -1.</summary>
        internal abstract float Cast(Ray ray);
        internal abstract (Vector3 min, Vector3 max) Bounds();
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override float Cast(Ray ray)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float h = size[i] / 2;
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < -h || o[i] > h) return -1; continue; }
                float a = (-h - o[i]) / d[i], b = (h - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            // A ray that starts inside the box hits it at distance 0, whereas Unity's
            // Physics.Raycast does not hit colliders it starts inside.
            return near <= far && far >= 0 ? Math.Max(near, 0) : -1;
        }

        internal override (Vector3, Vector3) Bounds()
        {
            var corners = from x in new[] { -1, 1 } from y in new[] { -1, 1 } from z in new[] { -1, 1 }
                          select transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3(x, y, z)));
            var list = corners.ToList();
            return (new Vector3(list.Min(p => p.x), list.Min(p => p.y), list.Min(p => p.z)),
                    new Vector3(list.Max(p => p.x), list.Max(p => p.y), list.Max(p => p.z)));
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Max(Math.Abs(transform.lossyScale.y), Math.Abs(transform.lossyScale.z)));

        internal override float Cast(Ray ray)
        {
            Vector3 m = ray.origin - transform.TransformPoint(center);
            float b = Vector3.Dot(m, ray.direction), c = m.sqrMagnitude - WorldRadius * WorldRadius;
            float disc = b * b - c;
            if (disc < 0 || (c > 0 && b > 0)) return -1;
            // Likewise, an origin inside the sphere hits at distance 0.
            return Math.Max(0, -b - (float)Math.Sqrt(disc));
        }

        internal override (Vector3, Vector3) Bounds()
        {
            Vector3 p = transform.TransformPoint(center), r = Vector3.one * WorldRadius;
            return (p - r, p + r);
        }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live() => Engine.Active()
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            float best = distance;
            foreach (var c in Live())
            {
                float d = c.Cast(ray);
                if (d >= 0 && d <= best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Sends OnTriggerEnter to both objects when a collider first overlaps a trigger.</summary>
        internal static void CheckTriggers()
        {
            var all = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Unlike Unity, no Rigidbody is needed, overlap is tested on world-aligned
                    // bounds rather than true shapes, and there is no OnTriggerExit or
                    // OnTriggerStay.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    var (amin, amax) = a.Bounds();
                    var (bmin, bmax) = b.Bounds();
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
            touching = now;
        }
    }
}
