// Stand-in for the Unity engine, written for this game: plain axis-aligned physics. Rotation is
// ignored; boxes are scaled by the lossy scale.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Size { get { return Vector3.zero; } }
        internal Vector3 Min { get { return Mid - Half; } }
        internal Vector3 Max { get { return Mid + Half; } }
        Vector3 Mid { get { return transform.position + Vector3.Scale(Center, transform.lossyScale); } }
        Vector3 Half
        {
            get
            {
                Vector3 s = Vector3.Scale(Size, transform.lossyScale);
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
            }
        }

        // True when the box from min to max reaches more than a hair into this collider.
        internal bool Overlaps(Vector3 min, Vector3 max)
        {
            const float hair = 1e-4f;
            Vector3 a = Min, b = Max;
            return min.x < b.x - hair && max.x > a.x + hair && min.y < b.y - hair && max.y > a.y + hair && min.z < b.z - hair && max.z > a.z + hair;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return size; } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2f;
        internal float radius = 0.5f;
        public bool isGrounded { get; private set; }

        internal override Vector3 Center { get { return center; } }
        /// <summary>
        /// The capsule is treated as an upright box, twice the radius wide and deep, whereas Unity
        /// uses a rounded capsule shape.
        /// </summary>
        internal override Vector3 Size { get { return new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius); } }

        public void Move(Vector3 motion)
        {
            var hits = new List<Collider>();
            // Unlike Unity, where Move returns CollisionFlags, this stub returns nothing.
            isGrounded = Physics.Sweep(this, motion, hits)[1] && motion.y < 0;
            foreach (Collider c in hits)
            {
                Engine.SendAll(gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject });
            }
        }
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        Vector3 velocity;

        /// <summary>
        /// Unity's default mode divides the force by the body's mass and applies it at the next
        /// physics step; this stub takes the mass as 1 and changes the velocity at once by force
        /// times 0.02.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity += force * 0.02f;
        }

        // Falls under gravity, moves like a controller and stops when it lands.
        internal void Step()
        {
            velocity.y -= 9.81f * Time.deltaTime;
            bool[] stopped = Physics.Sweep(GetComponent<Collider>(), velocity * Time.deltaTime, new List<Collider>());
            for (int axis = 0; axis < 3; axis++)
            {
                if (stopped[axis])
                {
                    velocity[axis] = 0;
                }
            }
            if (stopped[1])
            {
                velocity = Vector3.zero;
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] Colliders()
        {
            return Engine.Live().SelectMany(go => go.components).OfType<Collider>().Where(c => c.enabled).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Raycast(origin, direction, out RaycastHit hit, maxDistance);
        }

        // The nearest solid collider along the ray; one that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            direction = direction.normalized;
            // Triggers are never hit in this stub, whereas Unity's Raycast hits triggers unless
            // Physics.queriesHitTriggers is turned off.
            foreach (Collider c in Colliders().Where(c => !c.isTrigger && !c.Overlaps(origin, origin)))
            {
                float near = 0, far = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float t1 = (c.Min[axis] - origin[axis]) / direction[axis], t2 = (c.Max[axis] - origin[axis]) / direction[axis];
                    if (float.IsNaN(t1) || float.IsNaN(t2))
                    {
                        near = float.MaxValue;
                    }
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near <= best)
                {
                    best = near;
                    hitInfo.collider = c;
                    hitInfo.point = origin + direction * near;
                }
            }
            return hitInfo.collider != null;
        }

        // Moves self's box axis by axis, stopping flush at solid colliders outside its own object
        // and children; collects what it ran into and returns which axes were stopped.
        internal static bool[] Sweep(Collider self, Vector3 motion, List<Collider> hits)
        {
            var stopped = new bool[3];
            Collider[] solids = Colliders().Where(c => !c.isTrigger && !c.transform.IsChildOf(self.transform)).ToArray();
            for (int axis = 0; axis < 3; axis++)
            {
                float d = motion[axis];
                Vector3 min = self.Min, max = self.Max, step = Vector3.zero;
                step[axis] = d;
                if (d == 0)
                {
                    continue;
                }
                foreach (Collider c in solids.Where(c => !c.Overlaps(min, max) && c.Overlaps(min + step, max + step)).ToArray())
                {
                    float room = d > 0 ? c.Min[axis] - max[axis] : c.Max[axis] - min[axis];
                    d = Math.Abs(room) < Math.Abs(d) ? room : d;
                    stopped[axis] = true;
                    hits.Add(c);
                }
                Vector3 p = self.transform.position;
                p[axis] += d;
                self.transform.position = p;
            }
            return stopped;
        }

        // Each step: bodies fall, then every pair of overlapping colliders of which one is a
        // trigger tells both objects' scripts when it starts and when it ends.
        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Live().SelectMany(go => go.components).OfType<Rigidbody>().Where(b => !b.isKinematic).ToArray())
            {
                body.Step();
            }
            Collider[] all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Unlike Unity, neither collider needs a Rigidbody for OnTriggerEnter and
                    // OnTriggerExit to be sent.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b.Min, b.Max))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                        {
                            Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
                            Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
                        }
                    }
                }
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1)) && !p.Item1.destroyed && !p.Item2.destroyed))
            {
                Engine.SendAll(a.gameObject, "OnTriggerExit", b);
                Engine.SendAll(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }
    }
}
