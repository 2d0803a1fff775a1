/*
 * Reacts to the linked BaseItemInteraction being used. It pops the player's current target, turns
 * off further interaction with the poster, plays the poster sound and removes the compass marker
 * added in Start. The subscription lasts while this component is enabled.
 */
using Game.Audio;
using Game.GameEngine;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.Interaction
{
    public class PosterAudio : MonoBehaviour
    {
        [SerializeField] private BaseItemInteraction _baseItemInteraction;
        [SerializeField] private SurpriseMarkerComponent _markerComponent;
        [Inject] private AudioStorageSO _audioStorage;
        [Inject] private IPlayerService _playerService;

        private void Start()
        {
            _markerComponent.AddMarker();
        }

        private void OnEnable()
        {
            _baseItemInteraction.Interacted += OnInteracted;
        }

        private void OnDisable()
        {
            _baseItemInteraction.Interacted -= OnInteracted;
        }

        private void OnInteracted()
        {
            var player = _playerService.GetPlayer();
            player.InteractComponent.RemoveInteraction();
            _baseItemInteraction.SetInteraction(false);
            AudioManager.Instance.PlaySound(_audioStorage.PosterSound);
            
            _markerComponent.RemoveMarker();
        }
    }
}
