/*
 * Flies the helicopter from a start point to a finish point with a DOTween move when Show is
 * called. Its sound plays until the move completes, and then the caller's callback runs. Game
 * lifecycle events act on the flight tween: pause stops it and the blade spin, resume restarts
 * both, start pauses it and finish plays it. Before Show no tween exists, and the null checks skip
 * it.
 */
using Game.Audio;
using Game.UI;
using Modules.GameManagement;
using UnityEngine;
using DG.Tweening;

namespace Game.Gameplay.WorldPlaces
{
    public class HelicopterController : MonoBehaviour, IGameStartListener, IGameListener, IGameFinishListener, IGameInitListener, IGamePauseListener, IGameResumeListener
    {
        [SerializeField] private Transform _startPoint;
        [SerializeField] private Transform _finishPoint;
        [SerializeField] private Helicopter _helicopter;
        [SerializeField] private AudioSource _audioSource;
        [SerializeField] private AudioStorageSO _audioStorage;
        [SerializeField] private TweenStat _tweenStat;

        private Tween _tween;

        /// <summary>
        /// Hidden at init, so the helicopter appears only once Show is called.
        /// </summary>
        void IGameInitListener.InitGame() =>
            _helicopter.Hide();

        void IGameStartListener.StartGame() =>
            _tween?.Pause();

        void IGameFinishListener.FinishGame() =>
            _tween?.Play();

        void IGamePauseListener.PauseGame()
        {
            _tween?.Pause();
            _helicopter.StopAnimation();
        }

        void IGameResumeListener.ResumeGame()
        {
            _tween?.Play();
            _helicopter.StartAnimation();
        }

        public void Show(System.Action callback)
        {
            _helicopter.Show();
            
            // From sets the starting position, so each Show restarts the flight at _startPoint
            // wherever the helicopter was.
            _tween = _helicopter.transform.DOMove(_finishPoint.position, _tweenStat.Duration)
                .From(_startPoint.position)
                .SetLink(_helicopter.gameObject)
                .SetEase(_tweenStat.Easing);

            _audioSource.clip = _audioStorage.HelicopterSound;
            _audioSource.Play();
            
            // Handlers run in the order they were added: OnComplete stops the blades and sound
            // first, then the caller's callback runs.
            _tween.onComplete += OnComplete;
            _tween.onComplete += () => callback?.Invoke();
        }

        private void OnComplete()
        {
            _helicopter.StopAnimation();
            // Removing OnComplete here leaves the callback lambda attached to the tween.
            _tween.onComplete -= OnComplete;
            _audioSource.Stop();
        }
    }
}
