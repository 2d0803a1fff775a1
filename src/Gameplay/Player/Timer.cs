/*
 * Countdown that advances only when its Update is called with a time step, so the owner supplies
 * the clock. Play arms it and each Update subtracts the step. The first Update that reaches zero
 * or below clears IsPlaying, sets IsDone and raises Finished once.
 */
using System;
using UnityEngine;

namespace Game.Gameplay.Player
{
    public class Timer
    {
        public bool IsPlaying { get; private set; }
        public bool IsDone { get; private set; }

        private float remainingTime;
        
        public event Action Finished;

        private void OnFinished()
        {
            IsPlaying = false;
            IsDone = true;
            
            Finished?.Invoke();
        }

        public void Update(float deltaTime)
        {
            if(!IsPlaying)
                return;

            // Example: Play(1) and then steps of 0.4 leave 0.6, 0.2 and then -0.2, so it finishes
            // on the third step and the overshoot is discarded.
            remainingTime -= deltaTime;

            if(remainingTime <= 0f)
                OnFinished();
        }

        public void Play(float duration)
        {
            // A second Play while running is refused with a warning and keeps the current
            // remaining time.
            if (IsPlaying)
            {
                Debug.LogWarning("Timer is already playing");
                return;
            }

            remainingTime = duration;
            IsPlaying = true;
            IsDone = false;
        }

        /// <summary>
        /// Stop raises no Finished and leaves IsDone false; the next Play starts over from its own
        /// duration.
        /// </summary>
        public void Stop() =>
            IsPlaying = false;
    }
}
