// Stand-in for Unity's physics: plain shapes, no engine. Colliders are spheres at their
// transform; a CharacterController stands on a ground plane at y = 0; a Rigidbody moves by its
// velocity; triggers report enter and exit once a frame, after the updates.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        internal bool IsLive => enabled && gameObject.activeInHierarchy && Engine.InScene(gameObject);

        internal abstract float RayDistance(Ray ray);

        internal abstract bool Overlaps(Vector3 center, float radius);

        internal abstract bool Overlaps(Collider other);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        /// <summary>
        /// The offset is added without rotation or scale, and the radius ignores scale. In Unity,
        /// the collider's centre and radius follow the object's full transform.
        /// </summary>
        internal Vector3 Center => transform.position + center;

        internal override bool Overlaps(Vector3 point, float reach) => (point - Center).magnitude <= radius + reach;

        internal override bool Overlaps(Collider other) => other.Overlaps(Center, radius);

        internal override float RayDistance(Ray ray)
        {
            var toCenter = Center - ray.origin;
            var along = Vector3.Dot(toCenter, ray.direction);
            var squared = radius * radius - (toCenter.sqrMagnitude - along * along);
            if (squared < 0)
                return float.PositiveInfinity;
            var distance = along - Mathf.Sqrt(squared);
            if (distance < 0)
                distance = along + Mathf.Sqrt(squared);
            return distance < 0 ? float.PositiveInfinity : distance;
        }
    }

    /// <summary>A sphere of radius 1 around its centre a metre up, that walks on the plane y = 0.</summary>
    public class CharacterController : SphereCollider
    {
        public bool isGrounded { get; private set; }

        public CharacterController()
        {
            center = new Vector3(0, 1, 0);
            radius = 1f;
        }

        /// <summary>
        /// In this stub, Move only moves the object and clamps it to the plane y = 0; other
        /// colliders never stop it. Unity's Move collides with colliders and sets isGrounded when
        /// the controller touches anything below it.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var position = transform.position + motion;
            isGrounded = position.y <= 0f;
            if (isGrounded)
                position.y = 0f;
            transform.position = position;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        private static readonly HashSet<(Collider trigger, Collider body)> Contacts = new();

        private static IEnumerable<Collider> Colliders(int layerMask) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.IsLive && (layerMask & (1 << c.gameObject.layer)) != 0);

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            var best = maxDistance;
            foreach (var collider in Colliders(layerMask))
            {
                var distance = collider.RayDistance(ray);
                if (distance > best)
                    continue;
                best = distance;
                hit = new RaycastHit { collider = collider, point = ray.GetPoint(distance) };
            }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Colliders(layerMask).Where(c => c.Overlaps(position, radius)).ToArray();

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            OverlapSphere(position, radius, layerMask).Length > 0;

        internal static void Clear() => Contacts.Clear();

        internal static void Step(float deltaTime)
        {
            // Bodies move by their velocity alone in this stub: there is no gravity, drag or
            // collision response, unlike a Unity Rigidbody with its default settings.
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                body.transform.position += body.velocity * deltaTime;

            var colliders = Colliders(~0).ToList();
            var bodies = colliders.Where(c => c is CharacterController || c.GetComponent<Rigidbody>() != null).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var trigger in colliders.Where(c => c.isTrigger))
                foreach (var body in bodies.Where(body => body.gameObject != trigger.gameObject))
                    if (trigger.Overlaps(body))
                        now.Add((trigger, body));

            foreach (var contact in now.Where(c => !Contacts.Contains(c)).ToList())
                Notify(contact, "OnTriggerEnter");
            foreach (var contact in Contacts.Where(c => !now.Contains(c) && c.trigger.IsLive && c.body.IsLive).ToList())
                Notify(contact, "OnTriggerExit");
            Contacts.Clear();
            Contacts.UnionWith(now);
        }

        private static void Notify((Collider trigger, Collider body) contact, string message)
        {
            foreach (var behaviour in contact.trigger.gameObject.GetComponents<MonoBehaviour>())
                if (behaviour.isActiveAndEnabled)
                    behaviour.Send(message, contact.body);
            foreach (var behaviour in contact.body.gameObject.GetComponents<MonoBehaviour>())
                if (behaviour.isActiveAndEnabled)
                    behaviour.Send(message, contact.trigger);
        }
    }

    /// <summary>
    /// ViewportPointToRay ignores its argument in this stub. In Unity, the point's x and y choose
    /// where in the view the ray passes.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>The ray along the camera's forward from its position (the view's centre).</summary>
        public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }
}
