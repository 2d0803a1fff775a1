/*
 * Keeps the answer options of quest-chain dialogs in step with quest progress. Each chain config
 * maps to the dialog component that offers its answer. Starting a chain's start quest hides the
 * answers of every other unfinished chain, and finishing a chain's completing quest shows them
 * again. Handlers are attached only between game start and finish.
 */
using System.Collections.Generic;
using Game.Meta;
using Game.Meta.Quests;
using Modules.GameManagement;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.DialogSystem
{
    public class QuestChainDialogController : SerializedMonoBehaviour, 
        IGameStartListener, 
        IGameFinishListener
    {
        [Inject]
        private QuestManager _questManager;

        /// <summary>
        /// OdinSerialize lets this dictionary be edited in the inspector, which Unity's own
        /// serializer does not support.
        /// </summary>
        [OdinSerialize]
        private Dictionary<ChainQuestConfig, AnswerDialogComponent> _dialogComponents =
            new Dictionary<ChainQuestConfig, AnswerDialogComponent>();

        void IGameStartListener.StartGame()
        {
            _questManager.QuestStarted += OnQuestStarted;
            _questManager.QuestFinished += OnQuestFinished;
        }

        void IGameFinishListener.FinishGame()
        {
            _questManager.QuestStarted -= OnQuestStarted;
            _questManager.QuestFinished -= OnQuestFinished;
        }

        private void OnQuestFinished(Quest quest)
        {
            foreach (var chain in _dialogComponents)
            {
                if (chain.Key.CompletingQuestType == quest.QuestType)
                {
                    foreach (var otherChain in _dialogComponents)
                    {
                        // Example: with chains A and B, finishing A's completing quest shows B's
                        // answer unless B's completing quest is already done; A itself is skipped.
                        if (otherChain.Key.CompletingQuestType != quest.QuestType &&
                            !_questManager.IsQuestCompleted(otherChain.Key.CompletingQuestType))
                        {
                            Debug.Log($"Show other chain answer {otherChain.Key.CompletingQuestType}");
                            otherChain.Value.ShowAnswer();
                        }
                    }
                }
            }
        }

        private void OnQuestStarted(Quest quest)
        {
            foreach (var chain in _dialogComponents)
            {
                if (chain.Key.StartQuestType == quest.QuestType)
                {
                    foreach (var otherChain in _dialogComponents)
                    {
                        // A chain that starts with the same quest is skipped, and a chain whose
                        // completing quest is done is left as it is.
                        if (otherChain.Key.StartQuestType != quest.QuestType &&
                            !_questManager.IsQuestCompleted(otherChain.Key.CompletingQuestType))
                        {
                            Debug.Log($"Hide other chain answer {otherChain.Key.CompletingQuestType}");
                            otherChain.Value.HideAnswer();
                        }
                    }
                }
            }
        }
    }
}
