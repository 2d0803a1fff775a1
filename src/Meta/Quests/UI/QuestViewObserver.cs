/*
 * Connects quest manager events to the quest list. A started quest gets a view, with the panel
 * shown first if it is inactive, and a finished quest has its view removed.
 */
using Modules.GameManagement;
using Zenject;

namespace Game.Meta.Quests.UI
{
    public class QuestViewObserver : IGameStartListener, IGameFinishListener
    {
        private readonly QuestListView _questListView;

        private readonly QuestManager _questManager;

        public QuestViewObserver(QuestListView questListView, QuestManager questManager)
        {
            _questListView = questListView;
            _questManager = questManager;
        }

        public void StartGame()
        {
            _questManager.QuestStarted += OnQuestStarted;
            _questManager.QuestFinished += OnQuestCompleted;
        }

        public void FinishGame()
        {
            _questManager.QuestStarted -= OnQuestStarted;
            _questManager.QuestFinished -= OnQuestCompleted;
        }

        private void OnQuestStarted(Quest quest)
        {
            // The panel is shown only while inactive, so its title animation does not replay for
            // each new quest.
            if (!_questListView.gameObject.activeSelf)
                _questListView.Show();
            
            _questListView.AddView(quest);
        }

        private void OnQuestCompleted(Quest quest)
        {
            // RemoveView throws for a quest without a view, so any quest finishing here must have
            // started while this observer was subscribed.
            _questListView.RemoveView(quest);
        }
    }
}
