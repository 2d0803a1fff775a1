/*
 * Decides which quest follows a finished quest chain. During a game it subscribes to every chain
 * controller and counts the distinct chains completed. The first and second completions start one
 * follow-up quest, and the third and later start another.
 */
using System.Collections.Generic;
using Modules.GameManagement;

namespace Game.Meta.Quests
{
    public class ChainCompletingObserver : IGameStartListener, IGameFinishListener
    {
        private readonly List<CompletingChainQuestController> _chainQuestController;
        private readonly QuestManager _questManager;
        /// <summary>
        /// Holds the distinct chain types completed so far, so that no chain counts twice.
        /// </summary>
        private List<QuestType> _completingChainQuests = new List<QuestType>();

        public ChainCompletingObserver(List<CompletingChainQuestController> chainQuestController, QuestManager questManager)
        {
            _chainQuestController = chainQuestController;
            _questManager = questManager;
        }

        public void StartGame()
        {
            foreach (var controller in _chainQuestController)
            {
                controller.ChainCompleted += OnChainCompleted;
            }
        }
        
        public void FinishGame()
        {
            foreach (var controller in _chainQuestController)
            {
                controller.ChainCompleted -= OnChainCompleted;
            }
        }

        private void OnChainCompleted(QuestType questType)
        {
            // A repeat completion of the same chain is ignored, so it neither counts nor starts a
            // quest.
            if (_completingChainQuests.Contains(questType))
                return;
            
            _completingChainQuests.Add(questType);
            // The count is taken after adding: 1 and 2 take this branch, and 3 onward take the
            // else branch.
            if (_completingChainQuests.Count <= 2)
            {
                _questManager.StartQuest(QuestType.StillAskSomething);
            }
            else
            {
                _questManager.StartQuest(QuestType.PrepareToFire);
            }
        }
    }
}
