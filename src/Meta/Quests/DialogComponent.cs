/*
 * A world-place interaction that also runs a dialog. Interacting starts the place visit, opens the
 * dialog and withdraws the player's prompt. When the dialog finishes, this component is put back
 * as the player's interactable.
 */
using cherrydev;
using Game.Gameplay.Interaction;
using Game.GameEngine;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class DialogComponent : WorldPlaceInteractComponent
    {
        [SerializeField] private DialogNodeGraph _questDialog;
        private PlayerInteractComponent _playerInteractComponent;
        private DialogBehaviour _dialogBehaviour;

        [Inject]
        public void Construct(DialogBehaviour dialogBehaviour, IPlayerService playerService)
        {
            _dialogBehaviour = dialogBehaviour;
            _playerInteractComponent = playerService.GetPlayer().InteractComponent;
        }

        protected override void OnInteract()
        {
            base.OnInteract();
            _dialogBehaviour.StartDialog(_questDialog, true);
            // The prompt is removed while the dialog runs so it cannot fire again mid-dialog.
            _playerInteractComponent.RemoveInteraction();
            
            _dialogBehaviour.onDialogFinished.AddListener(OnDialogFinished);
        }
        
        private void OnDialogFinished()
        {
            // Unsubscribing here makes the listener one-shot, so a later dialog finish does not
            // re-add this component.
            _dialogBehaviour.onDialogFinished.RemoveListener(OnDialogFinished);
            _playerInteractComponent.AddInteractable(this);
        }
    }
}
