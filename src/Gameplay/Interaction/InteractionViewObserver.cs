/*
 * Keeps the interaction prompt in step with the player's current interactable. The player's
 * interact component is taken once, in the constructor. A null interactable clears and hides the
 * view; otherwise the key name and description are set before Show.
 */
using Game.GameEngine;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.Interaction
{
    public class InteractionViewObserver : IGameStartListener, IGameFinishListener
    {
        private WorldPlaceVisitInteractor _worldPlaceVisitInteractor;
        private readonly PlayerInteractComponent _interactComponent;
        private readonly InteractionView _interactionView;

        [Inject]
        public InteractionViewObserver(InteractionView interactionView, IPlayerService playerService, WorldPlaceVisitInteractor worldPlaceVisitInteractor)
        {
            _interactionView = interactionView;
            _worldPlaceVisitInteractor = worldPlaceVisitInteractor;
            _interactComponent = playerService.GetPlayer().InteractComponent;
        }

        public void StartGame()
        {
            Debug.Log("Deactivate interaction view");
            // Activate raises InteractableChanged before this observer subscribes, so the view
            // ignores that event. Clear then leaves the prompt empty and hidden until the next
            // change.
            _interactComponent.Activate();
            _interactionView.Clear();

            _interactComponent.InteractableChanged += OnInteractableChanged;
        }

        public void FinishGame()
        {
            _interactComponent.InteractableChanged -= OnInteractableChanged;
        }

        private void OnInteractableChanged(IInteractable interactable)
        {
            if (interactable == null)
            {
                _interactionView.Clear();
                return;
            }

            _interactionView.SetKey(interactable.KeyCode.ToString());
            _interactionView.SetDescription(interactable.Description);
            _interactionView.Show();
        }
    }
}
