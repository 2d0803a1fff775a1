/*
 * Holds the player's interaction targets in a stack whose top is the current one. AddInteractable
 * pushes a target only if it can interact and is not already stacked; RemoveInteraction pops the
 * top. Each change, as well as Activate and Deactivate, raises InteractableChanged with the new
 * top or null. While enabled, pressing the top target's key plays the interaction sound and calls
 * its Interact.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Game.Audio;

namespace Game.Gameplay.Interaction
{
    public class PlayerInteractComponent : MonoBehaviour
    {
        [SerializeField] private bool _isEnable = true;
        private AudioStorageSO audioStorage;
        private Stack<IInteractable> _interactables = new();
        
        private IInteractable Interactable
        {
            get
            {
                // An empty stack yields null, which listeners treat as no target.
                if (_interactables.Count == 0)
                {
                    return null;
                }

                return _interactables.Peek();
            }
        }

        public event Action<IInteractable> InteractableChanged;

        [Inject]
        public void Construct(AudioStorageSO audioStorage)
        {
            this.audioStorage = audioStorage;
        }
        
        public void Activate()
        {
            _isEnable = true;
            SetFirstInteractable();
        }

        private void SetFirstInteractable()
        {
            InteractableChanged?.Invoke(Interactable);
        }

        public void Deactivate()
        {
            _isEnable = false;
            // The stack is kept; a later Activate announces its top again.
            InteractableChanged?.Invoke(null);
        }

        /// <summary>
        /// Key polling follows the stack while enabled; Deactivate clears the view and stops
        /// interaction.
        /// </summary>
        private void Update()
        {
            if (_isEnable && Interactable != null)
            {
                HandleInteract();
            }
        }

        private void HandleInteract()
        {
            if (Input.GetKeyDown(Interactable.KeyCode))
            {
                Interact();
            }
        }

        private void Interact()
        {
            Debug.Log("Interact with " + Interactable.Description);
            AudioManager.Instance.PlaySound(audioStorage.InteractionSound);
            Interactable.Interact();
        }

        public void AddInteractable(IInteractable interactable)
        {
            if (!interactable.CanInteract)
            {
                return;
            }
            
            Debug.Log($"Add interactable {interactable}");

            // Contains searches the whole stack, so a target already lying below the top is
            // rejected without being moved up.
            if (_interactables.Contains(interactable))
            {
                Debug.LogWarning("You are trying to add existing interactable");
                return;
            }
            _interactables.Push(interactable);
            InteractableChanged?.Invoke(Interactable);
        }

        public void RemoveInteraction()
        {
            // Stack.Pop throws on an empty stack, so extra removals are ignored.
            if (_interactables.Count == 0)
                return;

            _interactables.Pop();
            SetFirstInteractable();
        }
    }
}
