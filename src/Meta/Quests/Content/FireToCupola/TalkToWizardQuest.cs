/*
 * Final dialog quest. On start it disables pausing and runs the configured dialog graph. The
 * graph's external functions, bound by key at injection, pick the good or the bad ending. Either
 * ending handler re-enables pausing and then passes the choice to GameEndController.
 */
using cherrydev;
using Game.Core;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests.Content.FireToCupola
{
    public class TalkToWizardQuest : Quest
    {
        private GameEndController _gameEndController;
        private DialogBehaviour _dialogBehaviour;
        private MenuController _menuController;
        private readonly TalkToWizardQuestConfig _config;

        public TalkToWizardQuest(TalkToWizardQuestConfig config) : base(config) => 
            _config = config;

        /// <summary>
        /// The constructor has already stored _config when this method injection runs, so the end
        /// keys are available here; the bindings are made once, at injection, not on every start.
        /// </summary>
        [Inject]
        public void Construct(DialogBehaviour dialogBehaviour, GameEndController gameEndController,
            MenuController menuController)
        {
            _gameEndController = gameEndController;
            _menuController = menuController;
            _dialogBehaviour = dialogBehaviour;
            _dialogBehaviour.BindExternalFunction(_config.BadEndKey, OnBadEndChose);
            _dialogBehaviour.BindExternalFunction(_config.GoodEndKey, OnGoodEndChose);
        }

        public override void OnStart()
        {
            // Pausing stays off until one of the ending handlers turns it back on.
            _menuController.CanPause(false);
            _dialogBehaviour.StartDialog(_config.DialogNodeGraph, false);
        }

        public override void OnStop()
        {
        }
        
        private void OnGoodEndChose()
        {
            _menuController.CanPause(true);
            _gameEndController.ChooseGoodEnd();
        }

        private void OnBadEndChose()
        {
            _menuController.CanPause(true);
            _gameEndController.ChooseBadEnd();
        }
    }
}
