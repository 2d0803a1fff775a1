/*
 * Wraps a Timer and feeds it Time.deltaTime in Update. The Timer is created on first access with
 * the serialized duration, so calls and subscriptions made before the first Update reach the same
 * instance.
 */
using System;
using UnityEngine;

namespace Modules.Elementary.Time
{
    /// <summary>
    /// A Timer that the player loop updates each frame.
    /// </summary>
    public class MonoTimer : MonoBehaviour
    {
        [SerializeField] private float _duration = 1f;

        private Timer _timer;

        private Timer Timer => _timer ??= new Timer(_duration);

        public float Duration
        {
            get => Timer.Duration;
            set => Timer.Duration = value;
        }

        public event Action OnEnded
        {
            add => Timer.OnEnded += value;
            remove => Timer.OnEnded -= value;
        }

        public void Play() => Timer.Play();

        public void Stop() => Timer.Stop();

        public void ResetTime() => Timer.ResetTime();

        private void Update() => Timer.OnUpdate(UnityEngine.Time.deltaTime);
    }
}
