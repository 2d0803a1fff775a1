/*
 * Quest that asks the player to bring required items to a configured world place. Starting it
 * subscribes to place interactions, puts a compass marker on the place's visit point and enables
 * the cannon's interaction. An interaction with that place finishes the quest only if every
 * required item is in the inventory, and those items are consumed. Stopping it unsubscribes,
 * removes the marker and turns the cannon barrel into firing position.
 */
using Game.GameEngine;
using Game.Gameplay.Player;
using Game.Gameplay.WorldPlaces;
using Game.Meta.Inventory;
using Game.UI.CompassBar;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests.Content.FireToCupola
{
    public class PrepareToFireQuest : Quest
    {
        [Inject] private WorldPlaceInteractor _worldPlaceInteractor;
        [Inject] private Inventory.Inventory _inventory;
        [Inject] private QuestManager _questManager;
        [Inject] private WorldPlaceService _worldPlaceService;
        [Inject] private Compass _compass;
        [Inject] private CannonPlace _cannonPlace;

        /// <summary>
        /// A single marker instance is kept, so RemoveMarker receives the same object that
        /// AddMarker got.
        /// </summary>
        private readonly MarkerData _markerData = new MarkerData();
        private readonly PrepareToFireQuestConfig _config;

        public PrepareToFireQuest(PrepareToFireQuestConfig config) : base(config) =>
            _config = config;

        public override void OnStart()
        {
            _worldPlaceInteractor.InteractStarted += OnInteractStarted;
            
            var place = _worldPlaceService.GetPlace(_config.WorldPlaceType);
            _markerData.Point = place.VisitPoint;
            _compass.AddMarker(_markerData);

            _cannonPlace.Activate();
        }

        public override void OnStop()
        {
            _worldPlaceInteractor.InteractStarted -= OnInteractStarted;
            _compass.RemoveMarker(_markerData);
            
            _cannonPlace.Prepare();
        }

        private void OnInteractStarted(WorldPlaceType worldPlaceType)
        {
            if (_config.WorldPlaceType != worldPlaceType)
                return;

            // Every item is checked before any is removed, so a missing item leaves the inventory
            // untouched; an empty list lets the first matching interaction finish the quest.
            foreach (var config in _config.RequiredItemConfigs)
            {
                if (!_inventory.FindItem(config.Item.Name))
                    return;
            }

            foreach (var config in _config.RequiredItemConfigs) 
                _inventory.RemoveItem(config.Item.Name);
            
            // The current quest is finished before the configured next one is started.
            _questManager.FinishQuest(QuestType);
            _questManager.StartQuest(_config.NextQuest);
        }
    }
}
