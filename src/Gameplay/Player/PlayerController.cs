/*
 * Switches player movement, movement input and camera rotation on and off together in response to
 * game state, dialogs and comics. Lock and Unlock toggle all three, and the other handlers decide
 * when each is allowed. Dialogs and comics lock. Some unlock paths first check for an open menu, a
 * showing comic, a running dialog or a finished game. The subscriptions in OnEnable use the
 * services delivered through Construct, so injection has to happen before the component is
 * enabled.
 */
using Game.GameEngine;
using Game.Meta;
using Modules.BaseUI;
using Modules.GameManagement;
using UnityEngine;
using UnityEngine.Events;
using cherrydev;
using Zenject;

namespace Game.Gameplay.Player
{
    public class PlayerController : MonoBehaviour, IGameStartListener, IGameListener, IGameFinishListener, IGamePauseListener, IGameResumeListener
    {
        [SerializeField] private Game.GameEngine.Player _player;

        private MenuService menuService;
        private DialogBehaviour dialogBehaviour;
        private ComicController comicController;
        
        /// <summary>
        /// Starts true, so a pause arriving before StartGame does not lock, and a resume does not
        /// unlock, a player who has not started playing.
        /// </summary>
        private bool isGameFinished = true;

        [Inject]
        public void Construct(MenuService menuService, DialogBehaviour dialogBehaviour, ComicController comicController)
        {
            this.menuService = menuService;
            this.dialogBehaviour = dialogBehaviour;
            this.comicController = comicController;
        }
        
        private void OnEnable()
        {
            dialogBehaviour.onDialogStarted.AddListener(OnDialogStarted);
            dialogBehaviour.onDialogFinished.AddListener(OnDialogFinished);
            
            comicController.ComicStarted += Lock;
            comicController.ComicFinished += Unlock;
        }

        private void OnDisable()
        {
            dialogBehaviour.onDialogStarted.RemoveListener(OnDialogStarted);
            dialogBehaviour.onDialogFinished.RemoveListener(OnDialogFinished);
            
            comicController.ComicStarted -= Lock;
            comicController.ComicFinished -= Unlock;
        }

        private void OnDialogStarted() => Lock();

        private void OnDialogFinished()
        {
            // Leaves the player locked when a dialog ends while a menu is open; MenuType.None
            // means no menu.
            if(menuService.GetCurrentMenu == MenuType.None)
                Unlock();
        }

        public void StartGame()
        {
            // A comic already showing at game start keeps the lock; its ComicFinished event
            // unlocks later through the subscription in OnEnable.
            if(!comicController.IsComicShowing) 
                Unlock();
            
            isGameFinished = false;
        }

        public void FinishGame()
        {
            // Lock is applied before the flag is set; once isGameFinished is true, later pauses
            // and resumes leave the locked state alone.
            Lock();
            isGameFinished = true;
        }

        public void PauseGame()
        {
            if (!isGameFinished)
                Lock();
        }

        public void ResumeGame()
        {
            // Keeps the player locked when a pause ends in the middle of a dialog.
            if (!isGameFinished && !dialogBehaviour.IsDialogStarted)
                Unlock();
        }

        public void Lock()
        {
            _player.Movement.Deactivate();
            _player.MovementInput.Deactivate();
            _player.CameraController.Deactivate();
        }

        public void Unlock()
        {
            _player.Movement.Activate();
            _player.MovementInput.Activate();
            _player.CameraController.Activate();
        }
    }
}
