/*
 * World item that the player picks up into the inventory with the configured key. Interact does
 * nothing when the inventory reports no room; otherwise the item config is added and this
 * GameObject is destroyed. Activate and Deactivate set CanInteract, which PlayerInteractComponent
 * checks when the item is offered as a target.
 */
using Game.Meta.Inventory;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.Interaction
{
    public class InventoryItemInteraction : MonoBehaviour, IInteractable
    {
        [SerializeField] private InventoryItemConfig _itemConfig;
        [SerializeField] private ItemInteractionConfig _interactionConfig;
        [SerializeField] private bool _canInteract;
        
        private Inventory _inventory;

        public InventoryItemConfig ItemConfig => _itemConfig;
        public bool CanInteract => _canInteract;
        public string Description => _interactionConfig.Description;
        public KeyCode KeyCode => _interactionConfig.KeyCode;

        [Inject]
        public void Construct(Inventory inventory)
        {
            _inventory = inventory;
        }

        public void Interact()
        {
            if (!_inventory.CanAddItem())
            {
                return;
            }
            
            _inventory.AddItem(_itemConfig);
            
            HandlePostInteraction();
        }
        
        private void HandlePostInteraction()
        {
            // Destroy takes effect at the end of the frame, so the log line below still runs.
            Destroy(gameObject);
            Debug.Log("Interact. Add item to inventory");
        }

        public void Activate()
        {
            _canInteract = true;
        }

        public void Deactivate()
        {
            _canInteract = false;
        }
    }
}
