/*
 * Quest completed by entering the hole trigger. While active it listens to the HoleTriggerSensor
 * and shows a compass marker on the sensor's transform. Any collider entering the trigger reaches
 * the handler. Only one whose own GameObject carries a Player component finishes this quest and
 * starts the configured next one.
 */
using Game.GameEngine;
using Game.Gameplay.WorldPlaces;
using Game.UI.CompassBar;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests.Content.FireToCupola
{
    public class RunBehindCupolaQuest : Quest
    {
        [Inject] private QuestManager _questManager;
        [Inject] private WorldPlaceVisitInteractor _worldPlaceVisitInteractor;
        [Inject] private HoleTriggerSensor _holeTriggerSensor;
        [Inject] private WorldPlaceService _worldPlaceService;
        [Inject] private Compass _compass;
        
        private readonly MarkerData _markerData = new MarkerData();
        private readonly RunBehindCupolaQuestConfig _config;

        public RunBehindCupolaQuest(RunBehindCupolaQuestConfig config) : base(config) =>
            _config = config;

        public override void OnStart()
        {
            _holeTriggerSensor.TriggerEntered += OnTriggerEntered;

            _markerData.Point = _holeTriggerSensor.transform;
            _compass.AddMarker(_markerData);
        }

        public override void OnStop()
        {
            _holeTriggerSensor.TriggerEntered -= OnTriggerEntered;
            _compass.RemoveMarker(_markerData);
        }

        private void OnTriggerEntered(Collider collider)
        {
            // TryGetComponent looks only on the collider's own GameObject, so a player collider on
            // a child without a Player component is not recognised.
            if (!collider.TryGetComponent(out Player player))
                return;

            _questManager.FinishQuest(_config.QuestType);
            _questManager.StartQuest(_config.NextQuest);
        }
    }
}
