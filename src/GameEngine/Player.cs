/*
 * Scene entity for the hero that holds its components and state. Fields tagged with Get are
 * reachable by the API keys, while IsJumping and IsGrounded are read through the fields directly,
 * as PlayerAnimatorController does.
 */
using Atomic.Elements;
using Atomic.Objects;
using Game.Gameplay.Interaction;
using Game.Gameplay.Player;
using UnityEngine;

namespace Game.GameEngine
{
    public class Player : AtomicEntity
    {
        public PlayerInteractComponent InteractComponent;
        public PlayerMovement Movement;
        public PlayerMovementInput MovementInput;
        public PlayerCameraController CameraController;
        
        [Get(MoveAPI.IS_MOVING)] public AtomicVariable<bool> IsMoving;
        public AtomicVariable<bool> IsJumping;
        public AtomicVariable<bool> IsGrounded;
        [Get(AnimationAPI.FIRE_ACTION)] public AtomicEvent FireAction;
        [Get(AnimationAPI.FIRE_EVENT)] public AtomicEvent FireEvent;

        [SerializeField] private TriggerComponent _triggerComponent;

        /// <summary>
        /// Returns the trigger component's own event, so subscribing by key attaches straight to
        /// that component; _triggerComponent must be assigned.
        /// </summary>
        [Get(TriggerAPI.ENTERED_EVENT)]
        public AtomicEvent<Collider> Entered => _triggerComponent.Entered;

        [Get(TriggerAPI.EXITED_EVENT)]
        public AtomicEvent<Collider> Exited => _triggerComponent.Exited;

        private void Awake()
        {
            Debug.Log("awake");   
        }
    }
}
