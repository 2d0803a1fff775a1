using UnityEngine;

namespace Game.Gameplay.Interaction
{
    /// <summary>
    /// Something the player can use with its key.
    /// </summary>
    public interface IInteractable
    {
        bool CanInteract { get; }
        string Description { get; }
        KeyCode KeyCode { get; }
        void Interact();
    }
}
