/*
 * Lets a dialog start a quest chain. At init it binds the config's function name on the dialog
 * system to a callback that starts each listed quest in list order. The binding must exist before
 * any dialog calls that function name.
 */
using cherrydev;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class ChainQuestStarter : MonoBehaviour, IGameInitListener
    {
        [SerializeField] private ChainQuestConfig _chainQuestConfig;
        private DialogBehaviour _dialogBehaviour;
        private QuestManager _questManager;

        [Inject]
        public void Construct(DialogBehaviour dialogBehaviour, QuestManager questManager)
        {
            _dialogBehaviour = dialogBehaviour;
            _questManager = questManager;
        }

        void IGameInitListener.InitGame()
        {
            _dialogBehaviour.BindExternalFunction(_chainQuestConfig.KeyFunction, OnStartChainQuests);
        }

        private void OnStartChainQuests()
        {
            foreach (var startQuest in _chainQuestConfig.StartQuests)
            {
                _questManager.StartQuest(startQuest);
            }
        }
    }
}
