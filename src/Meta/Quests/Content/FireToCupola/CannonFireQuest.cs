/*
 * Runs a quest that ends when the player interacts with one configured world place. On start it
 * listens for interactions and puts a compass marker on that place's visit point. On the matching
 * interaction it fires the cannon, shows the cupola breaking, finishes itself and starts the
 * configured next quest. OnStop removes the subscription and the marker.
 */
using Game.Gameplay.WorldPlaces;
using Game.GameEngine;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests.Content.FireToCupola
{
    public class CannonFireQuest : Quest
    {
        [Inject] private CannonQuestCupolaController _cannonQuestCupolaController;
        [Inject] private WorldPlaceInteractor _worldPlaceInteractor;
        [Inject] private QuestManager _questManager;
        [Inject] private CannonPlace _cannon;
        [Inject] private WorldPlaceService _worldPlaceService;
        [Inject] private Game.UI.CompassBar.Compass _compass;

        private readonly CannonFireQuestConfig _config;
        /// <summary>
        /// One marker instance is created per quest and reused, so OnStop removes the same object
        /// that OnStart added.
        /// </summary>
        private readonly Game.UI.CompassBar.MarkerData _markerData = new();

        public CannonFireQuest(CannonFireQuestConfig config) : base(config)
        {
            _config = config;
        }

        public override void OnStart()
        {
            _worldPlaceInteractor.InteractStarted += OnInteractStarted;

            var worldPlaceObject = _worldPlaceService.GetPlace(_config.WorldPlaceType);
            _markerData.Point = worldPlaceObject.VisitPoint;
            _compass.AddMarker(_markerData);
        }

        public override void OnStop()
        {
            _worldPlaceInteractor.InteractStarted -= OnInteractStarted;
            _compass.RemoveMarker(_markerData);
        }

        private void OnInteractStarted(WorldPlaceType worldPlaceType)
        {
            // Interactions with any other place type are ignored, so the quest stays active until
            // its own place is used.
            if (_config.WorldPlaceType != worldPlaceType)
                return;

            // The cannon fire and the cupola effect run before any quest change, inside the same
            // interaction callback.
            _cannon.Fire();
            _cannonQuestCupolaController.ShowBreaking();
            _questManager.FinishQuest(QuestType);
            _questManager.StartQuest(_config.NextQuest);
        }
    }
}
