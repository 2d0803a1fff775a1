/*
 * Handles the fishing spot. A compass marker is added in Start, and each world-place interaction
 * of type Fishing is checked while the game runs. If the fish item is not in the inventory, the
 * spot is deactivated, the player's top interaction target is popped, the item is added, the fish
 * sound plays and the marker is removed. If the item is already held, nothing happens, so holding
 * it blocks a second catch.
 */
using Game.Audio;
using Game.GameEngine;
using Game.Meta.Inventory;
using Game.Meta.Quests;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.Interaction
{
    public class FishingInteraction : MonoBehaviour, IGameStartListener, IGameFinishListener
    {
        [SerializeField] private InventoryItemConfig _config;
        [SerializeField] private SurpriseMarkerComponent _markerComponent;
        [SerializeField] private WorldPlaceInteractComponent _worldPlaceInteractComponent;
        
        [Inject] private IPlayerService _playerService;
        [Inject] private WorldPlaceInteractor _worldPlaceInteractor;
        [Inject] private Inventory _inventory;
        [Inject] private AudioStorageSO _audioStorage;

        private void Start()
        {
            _markerComponent.AddMarker();
        }

        void IGameStartListener.StartGame()
        {
            _worldPlaceInteractor.InteractStarted += OnInteractStarted;
        }

        void IGameFinishListener.FinishGame()
        {
            _worldPlaceInteractor.InteractStarted -= OnInteractStarted;
        }

        private void OnInteractStarted(WorldPlaceType worldPlaceType)
        {
            if (worldPlaceType != WorldPlaceType.Fishing)
            {
                return;
            }
            
            if (!_inventory.FindItem(_config.Item.Name))
            {
                _worldPlaceInteractComponent.Deactivate();
                // Popping the player's interaction stack raises InteractableChanged with the new
                // top, which updates the shown prompt.
                _playerService.GetPlayer().InteractComponent.RemoveInteraction();
                _inventory.AddItem(_config);
                AudioManager.Instance.PlaySound(_audioStorage.FishSound);
                _markerComponent.RemoveMarker();
            }
        }
    }
}
