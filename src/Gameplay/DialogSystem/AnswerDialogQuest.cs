/*
 * Ties one quest type to a dialog answer. At init, the action key is bound as an external dialog
 * function, so when the dialog invokes that key, FinishQuest is called for the configured quest
 * type. Between StartGame and FinishGame, QuestManager events for that same type drive the answer:
 * it is shown when the quest starts and hidden when it finishes. Events for any other quest type
 * are ignored.
 */
using System;
using Game.Meta;
using Game.Meta.Quests;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.DialogSystem
{
    public class AnswerDialogQuest : MonoBehaviour , IGameInitListener, IGameStartListener, IGameFinishListener
    {
        [SerializeField] private AnswerDialogComponent _answerDialogComponent;
        [SerializeField] private QuestType _questType;
        [SerializeField] private string _actionKey;
        
        [Inject] private cherrydev.DialogBehaviour _dialogBehaviour;
        [Inject] private QuestManager _questManager;
        
        public event Action Completed;
        
        void IGameInitListener.InitGame()
        {
            _dialogBehaviour.BindExternalFunction(_actionKey, QuestCompleted);
        }
        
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

        private void QuestCompleted()
        {
            _questManager.FinishQuest(_questType);
        }

        private void OnQuestStarted(Quest quest)
        {
            if (quest.QuestType != _questType)
            {
                return;
            }
            
            _answerDialogComponent.ShowAnswer();
        }

        private void OnQuestFinished(Quest quest)
        {
            if (quest.QuestType != _questType)
            {
                return;
            }
            
            // Completed is raised before the answer is hidden, so listeners such as
            // AnswerQuestObserver run while the answer is still on the node.
            Completed?.Invoke();
            _answerDialogComponent.HideAnswer();
        }
    }
}
