using System;
using System.Collections.Generic;

namespace Game.Meta.Quests
{
    /// <summary>
    /// Holds one quest per type, drives its Start and Complete, and reports each start and finish.
    /// </summary>
    public class QuestManager
    {
        private readonly QuestFactory _questFactory;
        private readonly Dictionary<QuestType, Quest> _quests = new Dictionary<QuestType, Quest>();

        public event Action<Quest> QuestStarted;
        public event Action<Quest> QuestFinished;

        public QuestManager(QuestFactory questFactory)
        {
            _questFactory = questFactory;
        }

        public void SetupQuest(QuestConfig config)
        {
            _quests[config.QuestType] = _questFactory.Create(config);
        }

        public void StartQuest(QuestType questType)
        {
            var quest = _quests[questType];
            quest.Start();
            QuestStarted?.Invoke(quest);
        }

        public void FinishQuest(QuestType questType)
        {
            var quest = _quests[questType];
            quest.Complete();
            QuestFinished?.Invoke(quest);
        }

        /// <summary>
        /// The quest has finished.
        /// </summary>
        public bool IsQuestCompleted(QuestType questType)
        {
            return _quests.TryGetValue(questType, out var quest) && quest.State == QuestState.Completed;
        }

        /// <summary>
        /// The quest has started and not yet finished.
        /// </summary>
        public bool IsQuestCompleting(QuestType questType)
        {
            return _quests.TryGetValue(questType, out var quest) && quest.State == QuestState.Started;
        }
    }
}
