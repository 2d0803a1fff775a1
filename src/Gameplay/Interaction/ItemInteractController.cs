/*
 * Each frame casts a ray from the centre of the player's default camera, up to
 * _interactionMaxDistance on _layerMask, and keeps the player's interaction stack in step with
 * what it hits. A hit on an IInteractable offers it to PlayerInteractComponent. A miss, or a hit
 * on an object without one, pops the stack once if a target is held. _hasInteractable records
 * whether this controller pushed a target, so its pops match its pushes.
 */
using Game.GameEngine;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.Interaction
{
    public class ItemInteractController : MonoBehaviour
    {
        [SerializeField] private LayerMask _layerMask;
        [SerializeField] private float _interactionMaxDistance = 5.0f;
        
        private IInteractable _interactable;
        private bool _hasInteractable;
        /// <summary>
        /// Viewport coordinates run from 0 to 1, so (0.5, 0.5) is the screen centre.
        /// </summary>
        private Vector3 _centerViewPort = new Vector3(0.5f, 0.5f);
        private PlayerInteractComponent _interactComponent;
        private Camera _cam;
        private Ray _ray;

        [Inject]
        public void Construct(IPlayerService playerService)
        {
            var player = playerService.GetPlayer();
            _cam = player.CameraController.DefaultCamera;
            _interactComponent = player.InteractComponent;
        }

        private void Update()
        {
            SearchInteractable();
        }
        
        private void SearchInteractable()
        {
            _ray = _cam.ViewportPointToRay(_centerViewPort);
            if (!Physics.Raycast(_ray, out RaycastHit hit, _interactionMaxDistance, _layerMask))
            {
                if (!_hasInteractable)
                {
                    return;
                }
                
                // A miss releases the held target; with nothing held there is nothing to pop.
                _interactComponent.RemoveInteraction();
                _hasInteractable = false;
                return;
            }

            if (hit.transform.TryGetComponent(out IInteractable interactable))
            {
                // The held target stays while the ray is on it; a different interactable hit by
                // the ray replaces it.
                if (_hasInteractable)
                {
                    if (interactable == _interactable)
                        return;

                    _interactComponent.RemoveInteraction();
                }
                
                // AddInteractable refuses targets with CanInteract false, so only a pushed target
                // is held and popped by a later miss.
                _interactComponent.AddInteractable(interactable);
                _interactable = interactable;
                // When CanInteract was false, nothing was pushed, so nothing is held even though
                // _interactable records the object. The next frame on the same object therefore
                // offers it again.
                _hasInteractable = interactable.CanInteract;
                return;
            }
            
            if (_hasInteractable)
            {
                _interactComponent.RemoveInteraction();
                _hasInteractable = false;
            }
        }

        private void Clear()
        {
            _interactable = null;
        }

        private void OnDrawGizmos()
        {
            Debug.DrawRay(_ray.origin, _ray.direction * _interactionMaxDistance, Color.red);
        }
    }
}
