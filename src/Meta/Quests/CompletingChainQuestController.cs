/*
 * Completes a quest chain when its completing quest finishes. During a game it watches every
 * finished quest. For the configured one, it finishes the linked quests still in progress, adds
 * the reward item and raises ChainCompleted with the completing quest type.
 */
using System;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class CompletingChainQuestController : MonoBehaviour, IGameStartListener, IGameFinishListener
    {
        [SerializeField] private ChainQuestConfig _config;
        [Inject] private QuestManager _questManager;
        [Inject] private Inventory.Inventory _inventory;
        
        public event Action<QuestType> ChainCompleted;

        public void StartGame()
        {
            _questManager.QuestFinished += OnQuestFinished;
        }

        public void FinishGame()
        {
            _questManager.QuestFinished -= OnQuestFinished;
        }

        private void OnQuestFinished(Quest quest)
        {
            if(quest.QuestType != _config.CompletingQuestType)
                return;

            foreach (var linkedQuestToComplete in _config.LinkedQuestsToComplete)
            {
                // Only quests still in progress are finished; ones already done or never started
                // are skipped.
                if (_questManager.IsQuestCompleting(linkedQuestToComplete))
                {
                    _questManager.FinishQuest(linkedQuestToComplete);
                }
            }
            
            // The reward is added before ChainCompleted fires, so listeners already find it in the
            // inventory.
            _inventory.AddItem(_config.RewardItem);
            ChainCompleted?.Invoke(_config.CompletingQuestType);
        }
    }
}
