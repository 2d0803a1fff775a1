/*
 * Shows its answer as soon as the game initializes and hides it once the start quest of the
 * configured chain begins. QuestManager events are subscribed only between StartGame and
 * FinishGame.
 */
using System.Collections.Generic;
using Game.Meta;
using Game.Meta.Quests;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.DialogSystem
{
    /// <summary>
    /// Класс, который используется для переключения диалоговых ответов при принятии квеста.
    /// </summary>
    public class DialogStartQuestObserver : MonoBehaviour, IGameInitListener, IGameStartListener, IGameFinishListener
    {
        [SerializeField] private AnswerDialogComponent _answerDialogComponent;
        [SerializeField] private ChainQuestConfig _chainQuestConfig;
        [SerializeField] private List<AnswerDialogComponent> _disableComponents;
        
        [Inject] private QuestManager _questManager;

        /// <summary>
        /// The answer is added at init whatever the quest state is; only a later QuestStarted for
        /// the chain's start quest removes it.
        /// </summary>
        void IGameInitListener.InitGame()
        {
            _answerDialogComponent.ShowAnswer();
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

        private void OnQuestFinished(Quest quest)
        {
        }

        private void OnQuestStarted(Quest quest)
        {
            // Only the chain's start quest counts here; later quests of the same chain leave the
            // answer alone.
            if (quest.QuestType != _chainQuestConfig.StartQuestType)
            {
                return;
            }
            
            _answerDialogComponent.HideAnswer();
        }
    }
}
