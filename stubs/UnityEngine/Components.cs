// Stand-in for Unity's engine (not rebuilt): the built-in components the scripts use, with box-collider physics.
// Nothing is drawn or heard: renderers, particles and sounds keep their state so a run can be read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Set once when the camera is made; Unity's aspect follows the viewport unless a script
        /// sets it.
        /// </summary>
        public float aspect = (float)Screen.width / Screen.height;
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.all)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
    }

    public class Material
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        internal Material Copy() { return (Material)MemberwiseClone(); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Colliders other than BoxCollider give false, so they never collide or stop a Raycast
        /// here, unlike Unity.
        /// </summary>
        internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = transform.position; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override bool Box(out Vector3 min, out Vector3 max)
        {
            // Only position and scale are used: rotation is ignored and there is no center offset,
            // where Unity's BoxCollider turns with its object and applies its center.
            Vector3 s = transform.lossyScale;
            Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
            Vector3 c = transform.position;
            min = c - half; max = c + half;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity;
        public Vector3 velocity;
        internal Vector3 force;
        /// <summary>Force in Unity's default mode: applied over the next physics step.</summary>
        public void AddForce(Vector3 f) { force += f; }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static Rigidbody BodyOf(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                if (r != null) return r;
            }
            return null;
        }

        static List<Collider> Live()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed).ToList();
        }

        /// <summary>Moves non-kinematic bodies, then sends OnCollisionEnter for each pair that starts to touch.</summary>
        internal static void Simulate(float dt)
        {
            // Bodies only move here: they pass through each other with no contact response, and
            // only OnCollisionEnter is sent, never OnCollisionStay or OnCollisionExit as in Unity.
            foreach (Rigidbody r in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
            {
                if (r.isKinematic) { r.force = Vector3.zero; continue; }
                if (dt <= 0) continue;
                r.velocity += r.force * dt;
                if (r.useGravity) r.velocity += gravity * dt;
                r.force = Vector3.zero;
                r.transform.position += r.velocity * dt;
            }
            List<Collider> live = Live();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            List<Tuple<Collider, Collider, Vector3>> entered = new List<Tuple<Collider, Collider, Vector3>>();
            for (int i = 0; i < live.Count; i++)
            {
                Vector3 amin, amax;
                if (!live[i].Box(out amin, out amax)) continue;
                Rigidbody ra = BodyOf(live[i]);
                for (int j = i + 1; j < live.Count; j++)
                {
                    Vector3 bmin, bmax;
                    if (!live[j].Box(out bmin, out bmax)) continue;
                    if (amax.x < bmin.x || bmax.x < amin.x || amax.y < bmin.y || bmax.y < amin.y || amax.z < bmin.z || bmax.z < amin.z) continue;
                    Rigidbody rb = BodyOf(live[j]);
                    if (ra == rb || !((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(live[i], live[j]);
                    now.Add(pair);
                    if (!touching.Contains(pair))
                        entered.Add(Tuple.Create(live[i], live[j], (Max(amin, bmin) + Min(amax, bmax)) / 2));
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            foreach (Tuple<Collider, Collider, Vector3> e in entered)
            {
                Send(e.Item1, e.Item2, e.Item3);
                Send(e.Item2, e.Item1, e.Item3);
            }
        }

        static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
        static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }

        static void Send(Collider self, Collider other, Vector3 point)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            Collision c = new Collision { contacts = new[] { new ContactPoint { point = point, otherCollider = other } } };
            self.gameObject.SendMessage("OnCollisionEnter", c, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = BodyOf(self);
            if (body != null && body.gameObject != self.gameObject)
                body.gameObject.SendMessage("OnCollisionEnter", c, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>True when the ray meets an enabled box collider within the distance.</summary>
        public static bool Raycast(Ray ray, float distance)
        {
            foreach (Collider c in Live())
            {
                Vector3 min, max;
                if (!c.Box(out min, out max)) continue;
                // t0 starts at 0, so a ray whose origin lies inside a box hits it; Unity's Raycast
                // does not detect a collider the ray starts in.
                float t0 = 0, t1 = distance;
                if (Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref t0, ref t1) &&
                    Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref t0, ref t1) &&
                    Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref t0, ref t1)) return true;
            }
            return false;
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            if (a > b) { float s = a; a = b; b = s; }
            t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
            return t0 <= t1;
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minEnergy = 1, maxEnergy = 1;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10;
    }

    /// <summary>Plays a clip for its length; isPlaying meanwhile.</summary>
    public class Animation : Behaviour
    {
        public float length = 1;
        public string clip = string.Empty;
        float until = -1;
        public bool isPlaying { get { return Time.time < until; } }
        public bool Play() { return Play(clip); }
        public bool Play(string name) { clip = name; until = Time.time + length; return true; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true until Stop; in Unity it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }
}
