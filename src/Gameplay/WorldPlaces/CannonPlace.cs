/*
 * Scene cannon used by quests. Its interaction point starts disabled and is enabled through
 * Activate. Prepare swings the barrel to a configured local rotation with a DOTween tween. Fire
 * spawns a projectile and a particle effect at the muzzle point and plays a shot sound.
 */
using Game.Audio;
using Game.Meta.Quests;
using UnityEngine;
using Zenject;
using DG.Tweening;

namespace Game.Gameplay.WorldPlaces
{
    public class CannonPlace : MonoBehaviour
    {
        [SerializeField] private WorldPlaceInteractComponent _worldPlaceInteractComponent;
        [SerializeField] private Transform _point;
        [SerializeField] private Transform _barrel;
        [SerializeField] private Vector3 _targetRotation;
        [SerializeField] private float _duration = 1f;
        [SerializeField] private float _force = 100f;
        [SerializeField] private Rigidbody _bulletPrefab;
        [SerializeField] private ParticleSystem _particle;
        [Inject] private AudioStorageSO _audioStorage;
        
        /// <summary>
        /// Disabled at Start so the cannon cannot be interacted with until Activate is called;
        /// PrepareToFireQuest calls it when it starts.
        /// </summary>
        private void Start() => 
            _worldPlaceInteractComponent.Deactivate();

        public void Activate() =>
            _worldPlaceInteractComponent.Activate();

        public void Fire()
        {
            Debug.Log("Fire");
            var shell = Instantiate(_bulletPrefab, _point.position,Quaternion.identity);
            // The projectile spawns unrotated and gets its speed directly along the muzzle's
            // forward axis; with the default force of 100 it leaves at 100 units per second.
            shell.velocity = _point.forward * _force;

            var particle = Instantiate(_particle, _point.position, Quaternion.identity);
            // The effect instance is destroyed once its main duration has elapsed.
            Destroy(particle.gameObject, particle.main.duration);
            
            AudioManager.Instance.PlaySound(_audioStorage.CannonShotSound, 0.75f);
        }

        /// <summary>
        /// SetLink ties the tween to this GameObject, so the tween is killed if the object is
        /// destroyed mid-rotation.
        /// </summary>
        public void Prepare() =>
            _barrel.DOLocalRotate(_targetRotation, _duration).SetLink(gameObject);
    }
}
