/*
 * Moves the player's CharacterController from movement input, relative to the camera's flattened
 * forward and right axes, and handles ground checks, jumping, gravity and footstep sounds. Nothing
 * runs until Activate is called. Each frame runs in order: update grounded state, move and rotate,
 * play footsteps, jump if the key went down while grounded, then add gravity. The grounded,
 * jumping and moving flags are written to the Player's values for other components.
 */
using Game.Audio;
using Game.GameEngine;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.Player
{
    [RequireComponent(typeof(CharacterController))]
    public class PlayerMovement : MonoBehaviour
    {
        [Header("Movement")]
        [SerializeField] private float moveSpeed = 5.0f;
        [SerializeField] private float rotationSpeed = 360.0f;
        [Header("Jump")]
        [SerializeField] private float jumpSpeed = 5.0f;
        [Header("Gravity")]
        [SerializeField] private float gravity = -9.81f;
        [SerializeField] private float checkGroundRadius = 0.1f;
        [Header("Audio")]
        [SerializeField] private float footstepSoundPlayingTime = 0.3f;

        [SerializeField] private Game.GameEngine.Player _player;
        [SerializeField] private LayerMask groundMask;
        [Space(10f)] private Vector3 velocityXZ;
        private float verticalVelocity;
        private bool isGrounded;

        private CharacterController characterController;
        private PlayerMovementInput playerMovementInput;
        private Transform playerCameraTransform;
        private AudioStorageSO audioStorage;
        private float footstepSoundTimer;
        private bool isEnabled = false;

        public bool IsGround => isGrounded;
        public Vector3 VelocityXZ => velocityXZ;
        public float VerticalVelocity => verticalVelocity;

        [Inject]
        public void Construct(AudioStorageSO audioStorage)
        {
            this.audioStorage = audioStorage;
        }

        private void Awake()
        {
            characterController = GetComponent<CharacterController>();
            playerMovementInput = _player.MovementInput;
            playerCameraTransform = _player.CameraController.DefaultCamera.transform;
        }

        private void Start()
        {
            // Lifts the player by the ground-check radius at start, 0.1 units with the default.
            transform.position += checkGroundRadius * Vector3.up;
        }

        private void Update()
        {
            if(!isEnabled)
                return;

            CalculateLanding();
            Move();

            PlayFootstepSound();
            if (playerMovementInput.IsJumpKeyPressed)
            {
                if (isGrounded)
                {
                    Jump();
                }
            }

            ApplyGravity();
        }

        public void Activate()
        {
            isEnabled = true;
        }
        
        public void Deactivate()
        {
            isEnabled = false;
        }

        private bool IsGrounded()
        {
            // When the controller's own flag from its last Move is false, a sphere of
            // checkGroundRadius around the pivot, on groundMask, is tested instead.
            if (characterController.isGrounded)
                return true;

            var colliders = Physics.OverlapSphere(transform.position, checkGroundRadius, groundMask);
            foreach (var collider in colliders)
            {
                // Trigger colliders and colliders tagged Player are not counted as ground.
                if (collider.isTrigger) continue;
                if (collider.CompareTag("Player")) continue;
                return true;
            }

            return false;
        }

        private void CalculateLanding()
        {
            var newIsGrounded = IsGrounded();
            if (!isGrounded && newIsGrounded)
                verticalVelocity = -0.5f;

            isGrounded = newIsGrounded;
            _player.IsJumping.Value = !isGrounded;
            _player.IsGrounded.Value = isGrounded;
        }

        private void Move()
        {
            var horizontalMove = playerMovementInput.HorizontalMove;
            var verticalMove = playerMovementInput.VerticalMove;

            var forwardDirection = playerCameraTransform.forward;
            var rightDirection = playerCameraTransform.right;

            // The Y parts are dropped before normalising, so looking up or down does not slow or
            // tilt horizontal movement.
            forwardDirection.y = rightDirection.y = 0;

            // Raw axes are -1, 0 or 1 and the two directions are perpendicular, so diagonal input
            // gives a vector about 1.41 long.
            var movementVector = verticalMove * forwardDirection.normalized +
                                 horizontalMove * rightDirection.normalized;

            // Only the input is scaled by moveSpeed; vertical velocity is in units per second, so
            // a vertical velocity of -0.5 moves down 0.5 units per second.
            velocityXZ = Time.deltaTime *
                         (moveSpeed * movementVector + verticalVelocity * Vector3.up);
            characterController.Move(velocityXZ);
            _player.IsMoving.Value = movementVector != Vector3.zero;

            if (movementVector != Vector3.zero)
            {
                var toRotation = Quaternion.LookRotation(movementVector);
                // The turn is at most rotationSpeed degrees per second: 360 × 0.016 ≈ 5.8 degrees
                // in one 60 fps frame.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, toRotation,
                    rotationSpeed * Time.deltaTime);
            }
        }
        
        private void PlayFootstepSound()
        {
            if (isGrounded && _player.IsMoving.Value)
            {
                // The countdown runs only while grounded and moving. When it is at or below zero,
                // a step plays and it restarts, so steps sound about every 0.3 s plus a frame with
                // the default.
                if (footstepSoundTimer > 0)
                {
                    footstepSoundTimer -= Time.deltaTime;
                    return;
                }

                footstepSoundTimer = footstepSoundPlayingTime;
                AudioManager.Instance.PlaySound(audioStorage.FootstepSound);
            }
        }

        private void ApplyGravity()
        {
            if (isGrounded) return;

            verticalVelocity += gravity * Time.deltaTime;
        }

        private void Jump()
        {
            transform.position += checkGroundRadius * Vector3.up;
            // This is v = √(2·g·h) with jumpSpeed as the height. The defaults give √(5 × 2 × 9.81)
            // ≈ 9.9 units per second, which rises about 5 units before gravity stops it.
            verticalVelocity = Mathf.Sqrt(jumpSpeed * -2.0f * gravity);
            characterController.Move(verticalVelocity * Time.deltaTime * Vector3.up);
            _player.IsJumping.Value = true;
            
            AudioManager.Instance.PlaySound(audioStorage.JumpSound, 0.2f);
        }
        
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.position, checkGroundRadius);
        }
    }
}
