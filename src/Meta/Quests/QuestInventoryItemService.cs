/*
 * Tracks the scene's item pickups that quests use. At init it finds every
 * InventoryItemInteraction, indexes each one by its item config and deactivates it. Quest code
 * then looks up, activates or removes pickups by item name. Each name lookup scans all entries and
 * takes the first pickup whose config item name matches.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Gameplay.Interaction;
using Game.Meta.Inventory;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class QuestInventoryItemService : MonoBehaviour, IGameInitListener, IGameStartListener, IGameFinishListener
    {
        [Inject] private Inventory.Inventory _inventory;

        private Dictionary<InventoryItemConfig, InventoryItemInteraction> _interactions = new();

        void IGameInitListener.InitGame()
        {
            var interactions = FindObjectsOfType<InventoryItemInteraction>();
            foreach (var interaction in interactions)
            {
                // If two pickups share a config, the one found later overwrites the earlier one,
                // and only the stored one can be looked up. Every pickup found is deactivated
                // either way.
                _interactions[interaction.ItemConfig] = interaction;
                interaction.Deactivate();
            }
        }

        void IGameStartListener.StartGame()
        {
            _inventory.ItemAdded += InventoryOnItemAdded;
        }

        void IGameFinishListener.FinishGame()
        {
            _inventory.ItemAdded -= InventoryOnItemAdded;
        }

        public bool TryFindItem(string itemName, out InventoryItemInteraction inventoryItemInteraction)
        {
            // With no match, FirstOrDefault yields a default pair whose Value is null, which is
            // why the null check decides the result.
            inventoryItemInteraction = _interactions
                .FirstOrDefault(pair => pair.Key.Item.Name == itemName).Value;

            if (inventoryItemInteraction == null)
                return false;

            return true;
        }

        private void InventoryOnItemAdded(InventoryItem item)
        {
        }

        public void TryActivateItem(string itemName)
        {
            var keyPair = _interactions.FirstOrDefault(pair => pair.Key.Item.Name == itemName);

            // The default pair returned by FirstOrDefault has a null key, which marks a name that
            // has no pickup.
            if (keyPair.Key == null)
            {
                Debug.Log($"This item {itemName} is not exist in quest service");
                return;
            }

            keyPair.Value.Activate();
        }

        public void TryRemoveItem(string itemName)
        {
            var keyPair = _interactions.FirstOrDefault(pair => pair.Key.Item.Name == itemName);

            // Unknown names return silently here, while TryActivateItem logs them.
            if (keyPair.Key == null)
                return;

            // Removing the entry first means later lookups by this name fail even while the
            // pickup is being destroyed.
            _interactions.Remove(keyPair.Key);
            Destroy(keyPair.Value.gameObject);
        }
    }
}
