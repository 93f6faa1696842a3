// Stand-in for the Unity engine's physics and rendering components (Renderer, Collider, Rigidbody, Camera,
// Physics): plain physics once a frame, with contact messages between sphere colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Behaviour
    {
        public Material material { get; set; } = new Material((Shader)null);
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        internal Vector3 steadyForce, suddenForce, steadyTorque;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float maxAngularVelocity { get; set; } = 7f;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Mass is not modelled: Force adds the same velocity per second as Acceleration, and
            // Impulse adds the same as VelocityChange, whereas Unity divides Force and Impulse by
            // the body's mass.
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) steadyForce += force;
            else suddenForce += force;
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            // The mode is ignored and torque always acts over the step, whereas in Unity an
            // Impulse or VelocityChange torque changes the angular velocity at once.
            steadyTorque += transform.rotation * torque;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        public static Camera main
        {
            get { return Engine.Find(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        /// <summary>An orthographic view: the screen's height spans twice orthographicSize; z is the depth.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            var pos = transform.position;
            return new Vector3(pos.x + (p.x - Screen.width / 2f) * unit, pos.y + (p.y - Screen.height / 2f) * unit, pos.z + p.z);
        }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance)
        {
            // Always reports no hit and leaves hitInfo empty, unlike Unity, which casts the sphere
            // against the scene's colliders.
            hitInfo = new RaycastHit();
            return false;
        }

        internal static void Reset()
        {
            gravity = new Vector3(0, -9.81f, 0);
            touching.Clear();
        }

        static bool Moving(Collider c)
        {
            var rb = c.GetComponent<Rigidbody>();
            return rb != null && !rb.isKinematic;
        }

        internal static void Step(float dt)
        {
            foreach (var rb in Engine.Find(typeof(Rigidbody)).Cast<Rigidbody>().ToList())
            {
                if (rb.isKinematic) continue;
                rb.velocity += rb.steadyForce * dt + rb.suddenForce + (rb.useGravity ? gravity * dt : Vector3.zero);
                var w = rb.angularVelocity + rb.steadyTorque * dt;
                rb.angularVelocity = w.magnitude > rb.maxAngularVelocity ? w.normalized * rb.maxAngularVelocity : w;
                rb.steadyForce = rb.suddenForce = rb.steadyTorque = Vector3.zero;
                rb.transform.position += rb.velocity * dt;
                if (rb.angularVelocity.magnitude > 0)
                    rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
            }

            var spheres = Engine.Find(typeof(SphereCollider)).Cast<SphereCollider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < spheres.Count; i++)
                for (int j = i + 1; j < spheres.Count; j++)
                {
                    SphereCollider a = spheres[i], b = spheres[j];
                    if (!Moving(a) && !Moving(b)) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) > WorldRadius(a) + WorldRadius(b)) continue;
                    now.Add((a, b));
                }
            // Every contact of the step is found before any script hears of one; as in the engine,
            // the trigger messages go before the collision messages.
            var started = now.Where(pair => !touching.Contains(pair))
                .Select(p => (a: p.Item1, b: p.Item2, trigger: p.Item1.isTrigger || p.Item2.isTrigger)).OrderBy(c => !c.trigger).ToList();
            touching.Clear();
            touching.UnionWith(now);
            foreach (var (a, b, trigger) in started) Contact(a, b, trigger);
        }

        static float WorldRadius(SphereCollider c)
        {
            var s = c.transform.lossyScale;
            return c.radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
        }

        static void Contact(Collider a, Collider b, bool trigger)
        {
            if (a.destroyed || b.destroyed) return;
            Send(a, b, trigger);
            if (!a.destroyed && !b.destroyed) Send(b, a, trigger);
        }

        static void Send(Collider self, Collider other, bool trigger)
        {
            object arg = trigger ? (object)other : new Collision { gameObject = other.gameObject, rigidbody = other.GetComponent<Rigidbody>() };
            // Disabled scripts get no message here, whereas Unity sends trigger and collision
            // messages to disabled MonoBehaviours too.
            foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (mb.enabled && !mb.destroyed) Engine.Call(mb, trigger ? "OnTriggerEnter" : "OnCollisionEnter", arg);
        }
    }
}
