/*
 * Self-destroying projectile. On Start it runs a MonoTimer for _explodeDuration, then plays the
 * dome-breaking sound and destroys its own GameObject.
 */
using Game.Audio;
using Modules.Elementary.Time;
using UnityEngine;

namespace Game.Gameplay.WorldPlaces
{
    public class Bullet : MonoBehaviour
    {
        [SerializeField] private float _explodeDuration = 1.5f;
        [SerializeField] private AudioStorageSO _audioStorage;
        [SerializeField] private MonoTimer _monoTimer;

        private void Start()
        {
            // Duration is assigned before ResetTime and Play, so the countdown uses this object's
            // _explodeDuration, 1.5 by default.
            _monoTimer.Duration = _explodeDuration;
            _monoTimer.ResetTime();
            // The handler is attached before Play, so the end of the countdown cannot be missed.
            _monoTimer.OnEnded += () =>
            {
                AudioManager.Instance.PlaySound(_audioStorage.DomeBreakingSound, 0.6f);
                Destroy(gameObject);
            };
            _monoTimer.Play();
        }
    }
}
