/*
 * A quest finished by obtaining a named item. On start it asks the item service to activate that
 * item by name and listens for additions to the inventory. When an item with the same name is
 * added, it finishes itself and starts the configured next quest. On stop it asks the service to
 * remove the item and stops listening.
 */
using Game.Meta.Inventory;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class GetItemQuest : Quest
    {
        [Inject] private QuestManager _questManager;
        [Inject] private Inventory.Inventory _inventory;
        [Inject] private QuestInventoryItemService _itemService;

        private readonly GetItemQuestConfig _config;
        
        public GetItemQuestConfig Config => _config;
        
        public GetItemQuest(GetItemQuestConfig config) : base(config)
        {
            _config = config;
        }

        public override void OnStart()
        {
            _itemService.TryActivateItem(_config.RewardItemConfig.Item.Name);
            _inventory.ItemAdded += OnItemAdded;
        }

        public override void OnStop()
        {
            _itemService.TryRemoveItem(_config.RewardItemConfig.Item.Name);
            _inventory.ItemAdded -= OnItemAdded;
        }

        private void OnItemAdded(InventoryItem inventoryItem)
        {
            // Items are compared by name, since the inventory holds clones rather than the
            // config's instance.
            if (inventoryItem.Name == _config.RewardItemConfig.Item.Name)
            {
                _questManager.FinishQuest(QuestType);
                _questManager.StartQuest(_config.NextQuestType);
            }
        }
    }
}
