/*
 * Quest that plays the helicopter sequence on start. When the controller reports the animation
 * completed, the quest finishes itself and starts the configured next quest. It subscribes to
 * nothing, so OnStop has nothing to release.
 */
using Game.Gameplay.WorldPlaces;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests.Content.FireToCupola
{
    public class ExploreExternalPlaceQuest : Quest
    {
        [Inject] private QuestManager _questManager;
        [Inject] private HelicopterController _helicopterController;

        private readonly ExploreExternalPlaceQuestConfig _config;

        public ExploreExternalPlaceQuest(ExploreExternalPlaceQuestConfig config) : base(config)
        {
            _config = config;
        }

        public override void OnStart()
        {
            _helicopterController.Show(OnAnimationCompleted);
        }

        public override void OnStop()
        {
        }

        /// <summary>
        /// Passed as the completion callback in OnStart; this is the only path by which this quest
        /// ends on its own.
        /// </summary>
        private void OnAnimationCompleted()
        {
            _questManager.FinishQuest(QuestType);
            _questManager.StartQuest(_config.NextQuest);
        }
    }
}
