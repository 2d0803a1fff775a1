/*
 * A quest that points the compass at a target place while it runs. When stopped, it takes the
 * quest item out of the inventory by name. The injected fields must be filled before OnStart,
 * since it reads the place service and the compass.
 */
using Game.Gameplay.Interaction;
using Game.GameEngine;
using Game.Meta.Inventory;
using Game.UI.CompassBar;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class BringItemQuest : Quest
    {
        [Inject] private WorldPlaceService _worldPlaceService;
        [Inject] private Inventory.Inventory _inventory;
        [Inject] private Compass _compass;
        
        private readonly BringItemQuestConfig _config;

        public BringItemQuestConfig Config => _config;

        #region compass

        /// <summary>
        /// One marker instance is reused for adding and removing, so RemoveMarker gets the same
        /// object that AddMarker did.
        /// </summary>
        private readonly MarkerData _markerData = new MarkerData();

        #endregion
        
        public BringItemQuest(BringItemQuestConfig config) : base(config)
        {
            _config = config;
        }

        public override void OnStart()
        {
            var place = _worldPlaceService.GetPlace(_config.WorldPlaceType);
            _markerData.Point = place.VisitPoint;
            _compass.AddMarker(_markerData);
        }

        public override void OnStop()
        {
            // If no item with this name is held, the inventory logs a warning and nothing is
            // removed.
            _inventory.RemoveItem(_config.ItemConfig.Item.Name);
            _compass.RemoveMarker(_markerData);
        }

        private void OnInteractStarted(WorldPlaceType worldPlaceType)
        {
            if (_config.WorldPlaceType != worldPlaceType)
                return;
        }
    }
}
