// Stand-in for the Unity engine (UnityEngine): plain 2D physics with circle colliders, layers read
// from ProjectSettings/TagManager.asset, ray casts, and contact messages; no collision response.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal Vector2 center { get { return transform.TransformPoint(offset); } }
        internal virtual float worldRadius { get { return 0; } }
        internal bool live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        internal bool Overlaps(Collider2D other)
        {
            float r = worldRadius + other.worldRadius;
            return (center - other.center).sqrMagnitude < r * r;
        }

        /// <summary>True while this overlaps a collider of another body on one of the mask's layers.</summary>
        public bool IsTouchingLayers(int layerMask = -1)
        {
            // Tests overlap at the moment of the call from current positions, unlike Unity, where
            // IsTouchingLayers answers from the contacts of the last physics step, so here a
            // collider moved since that step is judged at its new place.
            Rigidbody2D body = attachedRigidbody;
            foreach (Collider2D other in Physics2D.Colliders())
            {
                if (other != this && (layerMask & (1 << other.gameObject.layer)) != 0
                    && other.attachedRigidbody != body && Overlaps(other)) return true;
            }
            return false;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float worldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2? target;
        /// <summary>Takes effect at the next physics step.</summary>
        public void MovePosition(Vector2 position) { target = position; }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        static readonly HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
        static Physics2D() { Engine.reset += contacts.Clear; }

        internal static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Engine.objects)
            {
                foreach (Collider2D c in go.GetComponents<Collider2D>()) if (c.live) list.Add(c);
            }
            return list;
        }

        /// <summary>The nearest collider on the mask along the ray; a ray that starts inside one hits it at 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Colliders())
            {
                // The default mask of -1 here includes the Ignore Raycast layer, unlike Unity,
                // whose default DefaultRaycastLayers leaves that layer out.
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2 m = origin - c.center;
                float r = c.worldRadius;
                float b = Vector2.Dot(m, d);
                float q = m.sqrMagnitude - r * r;
                float t;
                if (q <= 0) t = 0;
                else
                {
                    float disc = b * b - q;
                    if (b > 0 || disc < 0) continue;
                    t = -b - (float)Math.Sqrt(disc);
                }
                if (t <= distance && (best.collider == null || t < best.distance))
                {
                    best = new RaycastHit2D { collider = c, distance = t };
                }
            }
            return best;
        }

        /// <summary>Moves bodies, then sends Enter, Stay and Exit for the pairs that overlap.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null || !go.activeInHierarchy) continue;
                Vector3 p = go.transform.position;
                // Bodies keep their velocity with no gravity or drag, unlike Unity, where a
                // dynamic Rigidbody2D falls under gravity by default.
                Vector2 to = body.target ?? (Vector2)p + body.velocity * dt;
                go.transform.position = new Vector3(to.x, to.y, p.z);
                body.target = null;
            }
            List<Collider2D> all = Colliders();
            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Rigidbody2D a = all[i].attachedRigidbody, b = all[j].attachedRigidbody;
                    if ((a == null && b == null) || a == b || !all[i].Overlaps(all[j])) continue;
                    Tuple<Collider2D, Collider2D> pair = Tuple.Create(all[i], all[j]);
                    now.Add(pair);
                    Notify(pair, contacts.Contains(pair) ? "Stay" : "Enter");
                }
            }
            foreach (Tuple<Collider2D, Collider2D> pair in contacts)
            {
                if (!now.Contains(pair)) Notify(pair, "Exit");
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Notify(Tuple<Collider2D, Collider2D> pair, string phase)
        {
            bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
            Deliver(pair.Item1, pair.Item2, phase, trigger);
            Deliver(pair.Item2, pair.Item1, phase, trigger);
        }

        static void Deliver(Collider2D self, Collider2D other, string phase, bool trigger)
        {
            if (self.destroyed) return;
            object arg = trigger ? (object)other : new Collision2D { collider = other };
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            self.gameObject.SendMessage(message, arg);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg);
        }
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        static string[] layers;

        /// <summary>Unity's built-in layers, then the user layers of ProjectSettings/TagManager.asset.</summary>
        static string[] Layers()
        {
            if (layers != null) return layers;
            string[] names = new string[32];
            Array.Copy(builtIn, names, builtIn.Length);
            string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
            bool inLayers = false;
            int index = 0;
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                string t = line.Trim();
                if (t.EndsWith(":")) { inLayers = t == "layers:"; continue; }
                if (!inLayers || !t.StartsWith("-")) continue;
                string name = t.Substring(1).Trim();
                if (index < 32 && name.Length > 0) names[index] = name;
                index++;
            }
            return layers = names;
        }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(Layers(), string.IsNullOrEmpty(layerName) ? "\0" : layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
