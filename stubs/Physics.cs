// Stand-in for the Unity engine's physics: world-aligned boxes (a sphere counts as its box),
// gravity, push-out with the velocity cleared, raycasts, capsule overlaps, trigger and collision
// messages. Plain on purpose; not Unity's code and not PhysX.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
        public float distance { get; internal set; }
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal virtual Vector3 HalfSize => Vector3.zero;
        internal bool Live => enabled && !_destroyed && gameObject.activeInHierarchy;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 HalfSize => Physics.Abs(Vector3.Scale(size, transform.lossyScale)) / 2;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 HalfSize
        {
            get
            {
                var s = Physics.Abs(transform.lossyScale);
                return Vector3.one * radius * Math.Max(s.x, Math.Max(s.y, s.z));
            }
        }
    }

    public class Rigidbody : Component
    {
        internal Vector3? _moveTo;

        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>
        /// Taken at the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => _moveTo = position;

        /// <summary>
        /// Mass is not modelled: Force and Acceleration both add force times deltaTime, and Impulse
        /// and VelocityChange both add the force whole, where Unity divides Force and Impulse by
        /// the body's mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force : force * Time.deltaTime;
        }
    }

    public static class Physics
    {
        public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        private const float Contact = 1e-3f;
        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));

        internal static void Forget() => _touching.Clear();

        private static List<Collider> Colliders() => Engine.Components<Collider>().FindAll(c => c.enabled);

        /// <summary>
        /// How far each axis overlaps; all positive when the boxes overlap.
        /// </summary>
        private static Vector3 Overlap(Collider a, Collider b)
        {
            var d = Abs(a.transform.position - b.transform.position);
            return a.HalfSize + b.HalfSize - d;
        }

        private static bool Touching(Collider a, Collider b)
        {
            var o = Overlap(a, b);
            return o.x > -Contact && o.y > -Contact && o.z > -Contact;
        }

        internal static void Step()
        {
            var colliders = Colliders();
            foreach (var body in Engine.Components<Rigidbody>())
            {
                if (body._moveTo is Vector3 target)
                {
                    body.position = target;
                    body._moveTo = null;
                }
                if (body.isKinematic)
                {
                    continue;
                }
                if (body.useGravity)
                {
                    body.velocity += gravity * Time.deltaTime;
                }
                body.position += body.velocity * Time.deltaTime;
                var own = body.GetComponent<Collider>();
                if (own == null || !own.enabled || own.isTrigger)
                {
                    continue;
                }
                foreach (var other in colliders)
                {
                    var o = Overlap(own, other);
                    if (other.isTrigger || other.attachedRigidbody == body || o.x <= 0 || o.y <= 0 || o.z <= 0)
                    {
                        continue;
                    }
                    // Out along the axis of least overlap; the velocity is cleared, as friction would.
                    int axis = o.x < o.y ? (o.x < o.z ? 0 : 2) : (o.y < o.z ? 1 : 2);
                    float sign = own.transform.position[axis] < other.transform.position[axis] ? -1 : 1;
                    var push = axis == 0 ? new Vector3(sign * o.x, 0, 0) : axis == 1 ? new Vector3(0, sign * o.y, 0) : new Vector3(0, 0, sign * o.z);
                    body.position += push;
                    body.velocity = Vector3.zero;
                }
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    var bodyA = a.attachedRigidbody;
                    var bodyB = b.attachedRigidbody;
                    if ((bodyA != null || bodyB != null) && bodyA != bodyB && Touching(a, b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in now)
            {
                if (!_touching.Contains((a, b)))
                {
                    Tell(a, b, "Enter");
                }
            }
            foreach (var (a, b) in _touching)
            {
                // A collider that was disabled or destroyed drops its overlaps without an exit.
                if (!now.Contains((a, b)) && a.Live && b.Live && (a.isTrigger || b.isTrigger))
                {
                    Tell(a, b, "Exit");
                }
            }
            _touching = now;
        }

        private static void Tell(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendAll(a.gameObject, "OnTrigger" + phase, b);
                Engine.SendAll(b.gameObject, "OnTrigger" + phase, a);
            }
            else if (phase == "Enter")
            {
                Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision(b));
                Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision(a));
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
            => Raycast(origin, direction, out _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var d = direction.normalized;
            foreach (var collider in Colliders())
            {
                if ((1 << collider.gameObject.layer & layerMask) == 0)
                {
                    continue;
                }
                var center = collider.transform.position;
                var half = collider.HalfSize;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float lo = center[i] - half[i] - origin[i], hi = center[i] + half[i] - origin[i];
                    if (Math.Abs(d[i]) < 1e-7f)
                    {
                        if (lo > 0 || hi < 0)
                        {
                            far = -1;
                        }
                        continue;
                    }
                    float t1 = lo / d[i], t2 = hi / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // A ray that starts inside a collider does not hit it.
                if (near >= 0 && near <= far && near <= maxDistance && (hitInfo.collider == null || near < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = collider, distance = near };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// The capsule counts as the world box around both end spheres: for point0 (0,0,0), point1
        /// (0,2,0) and radius 0.5 the box is centred at (0,1,0) with half sizes (0.5,1.5,0.5), so
        /// colliders in its corners beyond the rounded ends are returned, where Unity tests the
        /// exact capsule.
        /// </summary>
        public static Collider[] OverlapCapsule(Vector3 point0, Vector3 point1, float radius)
        {
            var probe = (point0 + point1) / 2;
            var half = Abs(point1 - point0) / 2 + Vector3.one * radius;
            return Colliders().FindAll(c =>
            {
                var o = c.HalfSize + half - Abs(c.transform.position - probe);
                return o.x > 0 && o.y > 0 && o.z > 0;
            }).ToArray();
        }
    }
}
