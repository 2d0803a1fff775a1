/*
 * Keeps the inventory view in step with the inventory model for the span of a game. On start it
 * resets every cell and subscribes to the model's events, and on finish it unsubscribes. Every
 * list change redraws all cells from scratch by position. Every selection change clears all
 * highlights before highlighting the reported slot.
 */
using System.Collections.Generic;
using Modules.GameManagement;
using UnityEngine;

namespace Game.Meta.Inventory
{
    public class InventoryPresenter : IGameStartListener, IGameFinishListener
    {
        private readonly InventoryView _inventoryView;
        private readonly Inventory _inventory;


        public InventoryPresenter(InventoryView inventoryView, Inventory inventory)
        {
            _inventoryView = inventoryView;
            _inventory = inventory;
        }

        void IGameStartListener.StartGame()
        {
            // The view is reset before subscribing so it starts empty and unhighlighted, whatever
            // the cells showed before.
            _inventoryView.ClearAll();
            _inventoryView.DeactivateAll();

            _inventory.ItemAdded += OnItemAdded;
            _inventory.ItemRemoved += OnItemRemoved;
            _inventory.ItemsChanged += OnItemsChanged;

            _inventory.ActiveItemChanged += OnActiveItemChanged;
        }

        void IGameFinishListener.FinishGame()
        {
            _inventory.ItemAdded -= OnItemAdded;
            _inventory.ItemRemoved -= OnItemRemoved;
            _inventory.ItemsChanged -= OnItemsChanged;
            
            _inventory.ActiveItemChanged -= OnActiveItemChanged;
        }


        private void OnActiveItemChanged(InventoryItem inventoryItem, int index)
        {
            // A null item, such as one from an out-of-range selection, leaves every cell
            // unhighlighted.
            _inventoryView.DeactivateAll();
            if (inventoryItem != null)
            {
                _inventoryView.Activate(index);
            }
        }

        private void OnItemsChanged(List<InventoryItem> items)
        {
            // Clearing first empties cells past the end of a shrunken list; for example, going
            // from three items to two leaves slot 2 blank.
            _inventoryView.ClearAll();
            for (var index = 0; index < items.Count; index++)
            {
                var item = items[index];
                _inventoryView.SetItem(item, index);
            }
        }

        private void OnItemRemoved(InventoryItem item)
        {
            Debug.Log($"Item {item.Name} removed");
        }

        private void OnItemAdded(InventoryItem item)
        {
            Debug.Log($"Item {item.Name} added");
        }
    }
}
