/*
 * Moves this object toward a point at a fixed offset from a target every frame, either smoothly or
 * in one jump, and can stop short of geometry on the chosen layers. Move computes the wanted
 * position. When collision handling is on, it first tests that point with a sphere overlap and
 * only then casts a ray from the target toward it. A ray hit places the object just before the hit
 * point and skips the normal follow for that frame. Start snaps straight to the offset point, so
 * the first frames do not glide in from the scene position.
 */
using UnityEngine;

namespace Game.Gameplay.Player
{
    public class CameraFollowTarget : MonoBehaviour
    {
        public bool IsEnable { get; private set; } = true;

        [Header("General")] [SerializeField] private Transform target;
        [SerializeField] private Vector3 offset;
        [SerializeField] private LayerMask collisionLayerMask;

        [Header("Follow Lerp")]
        [SerializeField] private bool lerpEnabled = true;

        [SerializeField] private float lerpRate = 10f;

        [Header("Collision")]
        [SerializeField] private bool collisionEnabled = true;

        [SerializeField] private float collisionCheckRadius = .1f;
        [Space(10)]
        [SerializeField] private bool collisionLerpEnabled = true;
        [SerializeField] private float collisionLerpRate = 10f;

        [SerializeField] private float minimumCollisionTime;

        private void Start() =>
            transform.position = target.position + offset;

        private void Update()
        {
            if (!IsEnable)
                return;

            Move();
        }

        private void Move()
        {
            // The wanted position is the target position plus a world-space offset, so the offset
            // does not turn with the target.
            Vector3 targetPosition = target.position + offset;

            // The && chain means Ray runs only when a sphere of collisionCheckRadius around the
            // wanted point overlaps a collider on the mask; if the sphere overlaps but the ray
            // finds nothing, the frame falls through to the normal follow below.
            if (collisionEnabled && IsInCollider(targetPosition) && Ray(targetPosition))
                return;

            // With lerpRate 10 at 60 frames per second the blend factor is about 0.17, so roughly
            // a sixth of the remaining gap closes each frame; Vector3.Lerp clamps the factor to 1,
            // so a frame longer than 0.1 s snaps fully.
            if (lerpEnabled)
                transform.position = Vector3.Lerp(transform.position, targetPosition, lerpRate * Time.deltaTime);
            else
                transform.position = targetPosition;
        }

        private bool IsInCollider(Vector3 position) =>
            Physics.CheckSphere(position, collisionCheckRadius, collisionLayerMask);

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.position, collisionCheckRadius);
        }

        private bool Ray(Vector3 targetPosition)
        {
            // The direction from target to wanted point is the normalized offset, and the cast
            // length is the offset's length, so only geometry between the target and the wanted
            // point is found.
            Ray ray = new Ray(target.position, (targetPosition - target.position).normalized);

            if (Physics.Raycast(ray, out RaycastHit hit, offset.magnitude, collisionLayerMask))
            {
                // Backing off by the check radius along the ray keeps the object's sphere out of
                // the surface: a hit 3 units from the target with radius 0.1 gives a point 2.9
                // units out.
                Vector3 colPos = hit.point - collisionCheckRadius * ray.direction;

                if (collisionLerpEnabled)
                    transform.position =
                        Vector3.Lerp(transform.position, colPos, collisionLerpRate * Time.deltaTime);
                else
                    transform.position = colPos;

                // Returning true tells Move that the position has already been set this frame.
                return true;
            }

            return false;
        }

        private void MoveToTarget() => 
            transform.position = target.position + offset;
    }
}
