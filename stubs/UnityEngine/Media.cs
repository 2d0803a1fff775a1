// Stand-in for Unity's audio, art and UI parts: a plain stand-in. A playing clip prints its name
// and volume in place of the speaker; sprites and clips are blank placeholders with a name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        /// <summary>
        /// Prints the clip's name and volume to the console in this stub; Unity plays the clip on
        /// the speaker instead.
        /// </summary>
        public void Play()
        {
            if (clip != null)
                Console.WriteLine($"[sound] {clip.name} {volume:0.##}");
        }

        /// <summary>
        /// The body is empty in this stub; Unity stops the clip that is playing.
        /// </summary>
        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
            if (oneShot != null)
                Console.WriteLine($"[sound] {oneShot.name} {volume * volumeScale:0.##}");
        }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            public float duration;
        }

        public MainModule main = new MainModule { duration = 1f };

        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Stop() => isPlaying = isPaused = false;

        public void Pause()
        {
            isPaused = isPlaying;
            isPlaying = false;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void RemoveListener(UnityAction call) => _listeners.Remove(call);

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray())
                listener();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var listener in _listeners.ToArray())
                listener(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        private float _value = 1f;

        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => _value;
            set
            {
                _value = Mathf.Clamp01(value);
                // Listeners run on every set, even when the value does not change, and the range
                // is fixed at 0 to 1. Unity's Slider skips values that do not change and clamps to
                // its minValue and maxValue.
                onValueChanged.Invoke(_value);
            }
        }
    }
}
