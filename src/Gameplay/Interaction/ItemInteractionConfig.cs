/*
 * Asset holding an interaction's key, E by default, and its prompt description text.
 */
using UnityEngine;

namespace Game.Gameplay.Interaction
{
    [CreateAssetMenu(menuName = "Interaction/New InventoryItemInteractionConfig", 
        fileName = "InventoryItemInteractionConfig", order = 0)]
    public class ItemInteractionConfig : ScriptableObject
    {
        public KeyCode KeyCode = KeyCode.E;
        public string Description = "Использовать";
    }
}
