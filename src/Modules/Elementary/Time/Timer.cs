using System;

namespace Modules.Elementary.Time
{
    /// <summary>
    /// Counts down while playing and raises OnEnded once when the time runs out. Stop keeps the
    /// remaining time; ResetTime sets it back to Duration.
    /// </summary>
    public class Timer
    {
        private float _remainingTime;

        public float Duration { get; set; }
        public bool IsPlaying { get; private set; }

        public event Action OnEnded;

        public Timer(float duration)
        {
            Duration = duration;
            _remainingTime = duration;
        }

        public void Play()
        {
            IsPlaying = true;
        }

        public void Stop()
        {
            IsPlaying = false;
        }

        public void ResetTime()
        {
            _remainingTime = Duration;
        }

        public void OnUpdate(float deltaTime)
        {
            if (!IsPlaying)
            {
                return;
            }

            _remainingTime -= deltaTime;
            if (_remainingTime > 0f)
            {
                return;
            }

            IsPlaying = false;
            OnEnded?.Invoke();
        }
    }
}
