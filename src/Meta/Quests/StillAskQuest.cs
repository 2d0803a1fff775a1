/*
 * Quest that remains open while no other quest begins; the first start of a different quest type
 * finishes it.
 */
using Zenject;

namespace Game.Meta.Quests
{
    public class StillAskQuest : Quest
    {
        [Inject] private QuestManager _questManager;

        public StillAskQuest(QuestConfig config) : base(config)
        {
        }

        public override void OnStart()
        {
            _questManager.QuestStarted += OnQuestStarted;
        }

        public override void OnStop()
        {
            _questManager.QuestStarted -= OnQuestStarted;
        }

        private void OnQuestStarted(Quest quest)
        {
            // Start events for this quest's own type are skipped, so the subscription made in
            // OnStart does not close the quest immediately.
            if (quest.QuestType != QuestType)
                _questManager.FinishQuest(QuestType);
        }
    }
}
