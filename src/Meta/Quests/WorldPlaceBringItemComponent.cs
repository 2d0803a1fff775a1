/*
 * Enables a world place's interaction only while the player holds the right item during one quest.
 * The interaction starts disabled. When the quest starts, the component begins tracking the
 * inventory's active item and enables the interaction whenever the held item's name matches the
 * configured one. When the quest finishes, it stops tracking and disables the interaction.
 */
using Game.Meta.Inventory;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class WorldPlaceBringItemComponent : MonoBehaviour, IGameInitListener, IGameStartListener,
        IGameFinishListener
    {
        [SerializeField] private QuestType _questType;
        [SerializeField] private InventoryItemConfig _itemConfig;
        [SerializeField] private BaseInteractComponent _baseInteractComponent;

        [Inject] private QuestManager _questManager;
        [Inject] private Inventory.Inventory _inventory;

        void IGameInitListener.InitGame()
        {
            _baseInteractComponent.Deactivate();
        }

        void IGameStartListener.StartGame()
        {
            _questManager.QuestStarted += OnQuestStarted;
            _questManager.QuestFinished += OnQuestFinished;
        }

        void IGameFinishListener.FinishGame()
        {
            _questManager.QuestStarted -= OnQuestStarted;
            _questManager.QuestFinished -= OnQuestFinished;
        }

        private void OnQuestStarted(Quest quest)
        {
            // Tracking starts here rather than in StartGame, so item changes before the quest
            // starts do not enable the interaction.
            if (quest.QuestType == _questType)
                _inventory.ActiveItemChanged += OnActiveItemChanged;
        }

        private void OnQuestFinished(Quest quest)
        {
            if (quest.QuestType == _questType)
            {
                _inventory.ActiveItemChanged -= OnActiveItemChanged;
                // Disabling here covers the case where the matching item is still held when the
                // quest ends.
                _baseInteractComponent.Deactivate();
            }
        }

        private void OnActiveItemChanged(InventoryItem inventoryItem, int index)
        {
            // A null item means nothing is held; this check disables the interaction before the
            // name comparison would read the item.
            if (inventoryItem == null)
            {
                _baseInteractComponent.Deactivate();
                return;
            }

            // The match is by item name, so any inventory item with the configured name enables
            // the interaction.
            if (_itemConfig.Item.Name == inventoryItem.Name)
            {
                _baseInteractComponent.Activate();
            }
            else
                _baseInteractComponent.Deactivate();
        }
    }
}
