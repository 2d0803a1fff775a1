/*
 * A place interaction offered only while the selected inventory item has the configured item's
 * name. During a visit it listens to selection changes, so choosing the right item while already
 * at the place brings up the prompt. Leaving unsubscribes, and withdraws the prompt if it was
 * shown. Interacting withdraws the prompt and starts a visit of this place.
 */
using Game.GameEngine;
using Game.Meta.Inventory;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class WorldPlaceItemInteractComponent : BaseInteractComponent
    {
        [SerializeField] private InventoryItemConfig _config;
        [Inject] private Inventory.Inventory _inventory;

        public override void StartInteract()
        {
            _inventory.ActiveItemChanged += OnActiveItemChanged;
            Debug.Log($"Inventory active item = {_inventory.ActiveItem}");
            // With nothing selected, no prompt is offered until the item is chosen.
            if (_inventory.ActiveItem == null)
            {
                IsInteractable = false;
                return;
            }

            // Items are compared by name, since the inventory holds clones of the config's item.
            if (_inventory.ActiveItem.Name == _config.Item.Name)
            {
                PlayerInteractComponent.AddInteractable(this);
                IsInteractable = true;
            }
            else
            {
                IsInteractable = false;
            }
        }

        private void OnActiveItemChanged(InventoryItem item, int index)
        {
            // A cleared selection is ignored here.
            if(item == null)
                return;
            
            if (_inventory.ActiveItem.Name != _config.Item.Name)
                return;
            
            PlayerInteractComponent.AddInteractable(this);
            IsInteractable = true;
        }

        public override void FinishInteract()
        {
            // Unsubscribed on every exit, whether or not the prompt was shown.
            _inventory.ActiveItemChanged -= OnActiveItemChanged;
            if (IsInteractable)
            {
                PlayerInteractComponent.RemoveInteraction();
                IsInteractable = false;
            }
        }


        protected override void OnInteract()
        {
            // The flag is cleared first so that a later FinishInteract does not try to remove the
            // prompt again.
            IsInteractable = false;
            PlayerInteractComponent.RemoveInteraction();
            WorldPlaceInteractor.StartVisit(WorldPlaceObject.Type);
            print($"World place item {WorldPlaceObject.Type} interact");
        }
    }
}
