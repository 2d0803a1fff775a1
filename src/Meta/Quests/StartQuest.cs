/*
 * Quest that stays active until some other quest starts, and then finishes itself.
 */
using Zenject;

namespace Game.Meta.Quests
{
    public class StartQuest : Quest
    {
        [Inject] private QuestManager _questManager;

        public StartQuest(QuestConfig config) : base(config)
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
            // The quest's own start event is ignored, so subscribing in OnStart does not end the
            // quest at once.
            if (quest.QuestType != QuestType)
                _questManager.FinishQuest(QuestType);
        }
    }
}
