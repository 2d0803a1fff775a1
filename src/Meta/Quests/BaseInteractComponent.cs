/*
 * Base for things the player can interact with at a world place. While a game runs, it listens to
 * visit start and end events and reacts only to those for its own place type. It hands those
 * events to StartInteract and FinishInteract in subclasses. Interact forwards to OnInteract, so
 * the shared entry point stays fixed while each subclass decides the effect. The CanInteract flag,
 * toggled by Activate and Deactivate, only blocks new visit starts; a visit already in progress
 * still receives its end.
 */
using Game.Gameplay.Interaction;
using Game.GameEngine;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public abstract class BaseInteractComponent : MonoBehaviour, IGameStartListener, IGameFinishListener, IInteractable
    {
        [SerializeField] protected WorldPlaceObject WorldPlaceObject;
        [SerializeField] private BaseInteractionConfig _baseInteractionConfig;
        /// <summary>
        /// Resolved once at injection, from the player returned at that time.
        /// </summary>
        protected PlayerInteractComponent PlayerInteractComponent;
        protected WorldPlaceInteractor WorldPlaceInteractor;
        /// <summary>
        /// Subclasses set this when they have registered with the player, so FinishInteract knows
        /// whether there is anything to remove.
        /// </summary>
        protected bool IsInteractable;
        private WorldPlaceVisitInteractor _placeVisitInteractor;
        [SerializeField] private bool _canInteract = true;
        public bool CanInteract => _canInteract;

        public KeyCode KeyCode => _baseInteractionConfig.KeyCode;
        public string Description => _baseInteractionConfig.Description;

        [Inject]
        public void Construct(WorldPlaceVisitInteractor placeVisitInteractor, PlayerService playerService,
            WorldPlaceInteractor worldPlaceInteractor)
        {
            _placeVisitInteractor = placeVisitInteractor;
            PlayerInteractComponent = playerService.GetPlayer().InteractComponent;
            WorldPlaceInteractor = worldPlaceInteractor;
        }

        public void StartGame()
        {
            _placeVisitInteractor.VisitStarted += OnVisitStarted;
            _placeVisitInteractor.VisitEnded += OnVisitEnded;
        }

        public void FinishGame()
        {
            _placeVisitInteractor.VisitStarted -= OnVisitStarted;
            _placeVisitInteractor.VisitEnded -= OnVisitEnded;
        }

        private void OnVisitStarted(WorldPlaceType worldPlaceType)
        {
            // This is checked before the place filter, so an inactive component ignores visit
            // starts for every place.
            if (!_canInteract)
                return;
            
            if (worldPlaceType != WorldPlaceObject.Type)
                return;
            
            StartInteract();
        }

        private void OnVisitEnded(WorldPlaceType worldPlaceType)
        {
            // Not gated by _canInteract, so deactivating mid-visit still lets the visit's end run
            // FinishInteract.
            if (worldPlaceType != WorldPlaceObject.Type)
                return;

            FinishInteract();
        }

        public abstract void StartInteract();

        public abstract void FinishInteract();

        public void Interact()
        {
            OnInteract();
        }

        protected abstract void OnInteract();

        public void Activate()
        {
            _canInteract = true;
        }

        public void Deactivate()
        {
            // Takes effect on the next visit start; it does not end an interaction already
            // offered.
            _canInteract = false;
        }
    }
}
