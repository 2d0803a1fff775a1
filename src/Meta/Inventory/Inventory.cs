/*
 * Holds the player's item list and which item is selected, and announces every change through
 * events. Items are added as copies of config templates and removed either by reference or by the
 * first name match. Each add or removal raises the per-item event and then the whole-list event,
 * which carries the live list. Selection goes through ActivateItem, which plays a choose sound
 * when the selection really changes and raises ActiveItemChanged with the requested index.
 * Construct must be injected before ActivateItem selects an item, since the sound lookup reads the
 * injected audio storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Audio;
using UnityEngine;
using Zenject;

namespace Game.Meta.Inventory
{
    [Serializable]
    public class Inventory
    {
        /// <summary>
        /// Read only by CanAddItem; AddItem adds regardless of it.
        /// </summary>
        public int MaxCapacity = 4;
        public InventoryItem ActiveItem;
        private readonly List<InventoryItem> _items = new List<InventoryItem>();
        public int Count => _items.Count;
        private AudioStorageSO audioStorage;

        public event Action<List<InventoryItem>> ItemsChanged;
        public event Action<InventoryItem> ItemAdded;
        public event Action<InventoryItem> ItemRemoved;
        public event Action<InventoryItem, int> ActiveItemChanged;


        [Inject]
        public void Construct(AudioStorageSO audioStorage)
        {
            this.audioStorage = audioStorage;
        }
        
        public void AddItem(InventoryItemConfig itemConfig)
        {
            // Cloning gives the inventory its own instance, so a later removal by reference
            // affects this entry and not the config's template.
            var item = itemConfig.Item.Clone();
            _items.Add(item);
            ItemAdded?.Invoke(item);
            // Listeners get the live list, not a copy.
            ItemsChanged?.Invoke(_items);
        }

        public void RemoveAllItems()
        {
            // Walking backwards keeps the indices still to be visited valid as each removal
            // shrinks the list.
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                var item = _items[i];
                RemoveInventoryItem(item);
            }
        }
        
        public void ActivateItem(int index)
        {
            // Any index out of range, negative included, clears the selection. For example,
            // pressing slot 3 with two items passes index 2, which is not below Count 2, so
            // ActiveItem becomes null and index 2 is still reported.
            if (index >= _items.Count || index < 0)
            {
                SetActiveItem(null, index);
                return;
            }

            // Re-selecting the current item plays no sound but still raises ActiveItemChanged
            // below.
            if (_items[index] != ActiveItem)
            {
                AudioManager.Instance.PlaySound(audioStorage.ItemChooseSound);
            }
            SetActiveItem(_items[index], index);
        }

        private void SetActiveItem(InventoryItem item, int index)
        {
            ActiveItem = item;
            ActiveItemChanged?.Invoke(item, index);
        }

        public bool IsEqualActiveItem(InventoryItem inventoryItem)
        {
            if(ActiveItem == null)
                return false;
            
           // Matching is by name, so any item with the same name counts as equal.
           return ActiveItem.Name == inventoryItem.Name;
        }

        public int GetActiveItemIndex()
        {
            // IndexOf uses reference equality here, so it returns -1 when nothing is selected or
            // when the selected instance is no longer in the list.
            return _items.IndexOf(ActiveItem);
        }

        public bool TryGetItem(int index, out InventoryItem item)
        {
            if (index >= _items.Count)
            {
                item = null;
                return false;
            }

            item = _items[index];
            return true;
        }
        
        public bool FindItem(string name)
        {
            if (_items.Any(item => item.Name == name))
            {
                return true;
            }

            return false;
        }
        
        public void RemoveItem(string name)
        {
            if (_items.Any(item => item.Name == name))
            {
                // Only the first match is removed; any other item with the same name stays.
                var removeItem = _items.First(item => item.Name == name);
                RemoveInventoryItem(removeItem);
            }
            else
            {
                Debug.LogWarning($"Item {name} is not in inventory");

            }
        }


        private void RemoveInventoryItem(InventoryItem item)
        {
            _items.Remove(item);
            ItemRemoved?.Invoke(item);
            ItemsChanged?.Invoke(_items);
            Debug.Log("Remove item");
        }

        public bool CanAddItem()
        {
            return _items.Count < MaxCapacity;
        }
    }
}
