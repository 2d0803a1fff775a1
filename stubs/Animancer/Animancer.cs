// Stand-in for Animancer: plays one clip at a time; a state's end event fires when its clip's
// length has played at the state's speed; playing the same clip again reuses its state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Animancer
{
    public class AnimancerComponent : MonoBehaviour
    {
        /// <summary>The clips that Play finds by name.</summary>
        public List<AnimationClip> Animations;

        private readonly Dictionary<AnimationClip, AnimancerState> _states = new Dictionary<AnimationClip, AnimancerState>();

        public AnimancerState CurrentState { get; private set; }

        public AnimancerState Play(AnimationClip clip) => Play(clip, 0f);

        public AnimancerState Play(AnimationClip clip, float fadeDuration)
        {
            if (!_states.TryGetValue(clip, out var state))
                _states[clip] = state = new AnimancerState(clip);
            if (state != CurrentState)
                state.Time = 0f;
            return CurrentState = state;
        }

        public AnimancerState Play(string clipName, float fadeDuration)
        {
            var clip = Animations.FirstOrDefault(c => c.name == clipName);
            if (clip == null)
                throw new ArgumentException($"No animation named {clipName}");
            return Play(clip, fadeDuration);
        }

        private void Update() => CurrentState?.Advance(Time.deltaTime);
    }

    public class AnimancerState
    {
        public AnimancerState(AnimationClip clip) => Clip = clip;

        public AnimationClip Clip { get; }
        public float Speed { get; set; } = 1f;
        public float Time { get; set; }
        public AnimancerEvent.Sequence Events { get; } = new AnimancerEvent.Sequence();

        internal void Advance(float deltaTime)
        {
            var before = Time;
            Time += deltaTime * Speed;
            if (before < Clip.length && Time >= Clip.length)
                Events.endEvent.callback?.Invoke();
        }
    }

    public class AnimancerEvent
    {
        public Action callback;

        public class Sequence
        {
            public AnimancerEvent endEvent = new AnimancerEvent();
        }
    }

    /// <summary>Plays its one clip on its own.</summary>
    public class SoloAnimation : MonoBehaviour
    {
        public float Speed { get; set; } = 1f;
    }
}
