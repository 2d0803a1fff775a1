/*
 * Generic interactable whose key and description come from a config asset. Its Interact only
 * raises Interacted and leaves the effect to subscribers. SetInteraction toggles CanInteract,
 * which the player component checks before taking it as a target.
 */
using System;
using UnityEngine;

namespace Game.Gameplay.Interaction
{
    public class BaseItemInteraction : MonoBehaviour, IInteractable
    {
        [SerializeField] private ItemInteractionConfig _interactionConfig;
        [SerializeField] private bool _canInteract;

        public bool CanInteract => _canInteract;
        public string Description => _interactionConfig.Description;
        public KeyCode KeyCode => _interactionConfig.KeyCode;
        public event Action Interacted;

        public void Interact()
        {
            Interacted?.Invoke();
        }

        public void SetInteraction(bool canInteract)
        {
            _canInteract = canInteract;
        }
    }
}
