/*
 * Plays the hero's Animancer clips from its atomic state. A change in moving plays run or idle; a
 * jump plays a clip that leads into a flying loop; a fire plays a clip that locks the player
 * controller until it ends. Landing picks run or idle again. Subscriptions live between OnEnable
 * and OnDisable.
 */
using Animancer;
using Atomic.Elements;
using Game.Gameplay.Player;
using UnityEngine;
using Zenject;

namespace Game.GameEngine
{
    public class PlayerAnimatorController : MonoBehaviour
    {
        [SerializeField] private Player _player;
        [SerializeField] private AnimancerComponent _animancer;
        [Inject] private PlayerController _playerController;

        /// <summary>
        /// Fade time in seconds passed to each Play call.
        /// </summary>
        [SerializeField] private float _transitDuration = 0.4f;
        /// <summary>
        /// Playback speed of the jump clip; the default of 2 plays it at twice normal speed.
        /// </summary>
        [SerializeField] private float _jumpSpeed = 2;

        /// <summary>
        /// Holds the current fire state so OnFireActionEnded can detach from the same end event.
        /// </summary>
        private AnimancerState _state;

        private void OnEnable()
        {
            _player.IsMoving.Subscribe(OnMovingChanged);
            _player.IsJumping.Subscribe(OnJumpingChanged);
            _player.IsGrounded.Subscribe(OnGrounded);
            _player.FireAction.Subscribe(OnFireAction);
        }

        private void OnDisable()
        {
            _player.IsMoving.Unsubscribe(OnMovingChanged);
            _player.IsJumping.Unsubscribe(OnJumpingChanged);
            _player.IsGrounded.Unsubscribe(OnGrounded);
            _player.FireAction.Unsubscribe(OnFireAction);
        }

        private void OnFireAction()
        {
            _state = _animancer.Play("MainHero_Fire", _transitDuration);
            _playerController.Lock();

            _state.Events.endEvent.callback += OnFireActionEnded;
        }

        private void OnFireActionEnded()
        {
            // Detaching first makes the unlock run once per fire; the next fire attaches again.
            _state.Events.endEvent.callback -= OnFireActionEnded;
            _playerController.Unlock();
        }

        private void OnGrounded(bool isGrounded)
        {
            if (isGrounded)
            {
                OnMovingChanged(_player.IsMoving.Value);
            }
        }

        private void OnJumpingChanged(bool isJumping)
        {
            if (isJumping)
            {
                var state = _animancer.Play("MainHero_Jump2", _transitDuration);
                state.Speed = _jumpSpeed;
                state.Events.endEvent.callback += () => _animancer.Play("MainHero_Fly", _transitDuration);
            }
        }

        private void OnMovingChanged(bool isMoving)
        {
            if (isMoving)
            {
                _animancer.Play("MainHero_Run", _transitDuration);
            }
            else
            {
                // While in the air, the jump or fly clip keeps playing; OnGrounded picks idle
                // after landing.
                if(!_player.Movement.IsGround) {return;}
                _animancer.Play("MainHero_Idle", _transitDuration);
            }
        }
    }
}
