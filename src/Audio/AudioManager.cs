/*
 * Plays background music and one-shot clips from two separate AudioSources, so each has its own
 * volume. Awake stores this component in the static Instance, and the settings presenters use it
 * to wire their sliders.
 */
using UnityEngine;

namespace Game.Audio
{
    /// <summary>
    /// Plays the music and the one-shot sounds; each has its own volume.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        [SerializeField] private AudioSource _musicSource;
        [SerializeField] private AudioSource _soundSource;

        public static AudioManager Instance { get; private set; }

        private void Awake()
        {
            // Callers can only reach Instance after this Awake has run, and a later Awake on
            // another copy would replace it.
            Instance = this;
        }

        private void Start()
        {
            _musicSource.Play();
        }

        public void PlaySound(AudioClip clip, float volume = 1f)
        {
            // The volume passed here is multiplied by the sound source's volume, so SetSoundVolume
            // also scales every one-shot.
            _soundSource.PlayOneShot(clip, volume);
        }

        public void SetMusicVolume(float volume)
        {
            _musicSource.volume = volume;
        }

        public void SetSoundVolume(float volume)
        {
            _soundSource.volume = volume;
        }
    }
}
