/*
 * Runs a farmer's idle and digging loop on a timer. Idle plays on init, and the timer starts on
 * game start. Each time the timer ends, the digging clip plays; then idle returns and the timer
 * restarts from zero. Pause freezes the current clip and stops the timer; resume restores normal
 * speed and plays the timer again.
 */
using Animancer;
using Modules.Elementary.Time;
using Modules.GameManagement;
using UnityEngine;

namespace Game.Gameplay.Characters.Farmer
{
    public class FarmerController : MonoBehaviour, 
        IGameInitListener, 
        IGameStartListener, 
        IGameFinishListener, 
        IGamePauseListener,
        IGameResumeListener
    {
        [SerializeField] private AnimancerComponent _component;
        [SerializeField] private AnimationClip _idle;
        [SerializeField] private AnimationClip _digging;
        [SerializeField] private MonoTimer _timer;

        [SerializeField] private float _transitDuration = 0.2f;

        /// <summary>
        /// Holds whichever clip is playing, idle or digging, so pause and resume affect that one.
        /// </summary>
        private AnimancerState _state;
        
        void IGameInitListener.InitGame()
        {
            _state = _component.Play(_idle);
        }

        void IGameStartListener.StartGame()
        {
            _timer.OnEnded += TimerOnOnEnded;
            _timer.Play();
        }

        void IGameFinishListener.FinishGame()
        {
            _timer.OnEnded -= TimerOnOnEnded;
            _timer.Stop();
        }

        void IGamePauseListener.PauseGame()
        {
            // Null only if a pause arrives before InitGame has played the idle clip.
            if (_state != null)
            {
                _state.Speed = 0f; 
            }
            
            _timer.Stop();
        }

        void IGameResumeListener.ResumeGame()
        {
            if (_state != null)
            {
                _state.Speed = 1f; 
            }
            
            _timer.Play();
        }

        private void TimerOnOnEnded()
        {
            _state = _component.Play(_digging, _transitDuration);
            _state.Events.endEvent.callback += OnFinishDigging;
        }

        private void OnFinishDigging()
        {
            // Detached before _state is replaced, since afterwards _state refers to the idle
            // state.
            _state.Events.endEvent.callback -= OnFinishDigging;
            _state = _component.Play(_idle, _transitDuration);
            _timer.ResetTime();
            _timer.Play();
        }
    }
}
