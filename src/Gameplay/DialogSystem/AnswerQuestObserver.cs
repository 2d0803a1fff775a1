/*
 * Removes one inventory item, found by its configured item's name, each time the linked
 * AnswerDialogQuest raises Completed. It listens only while this component is enabled.
 */
using Game.Meta;
using Game.Meta.Inventory;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.DialogSystem
{
    public class AnswerQuestObserver : MonoBehaviour
    {
        [SerializeField] private AnswerDialogQuest _answerDialogQuest;
        [SerializeField] private InventoryItemConfig _itemConfig;
        [Inject] private Inventory _inventory;

        private void OnEnable()
        {
            _answerDialogQuest.Completed += OnAnswerDialogQuestCompleted;
        }

        private void OnAnswerDialogQuestCompleted()
        {
            _inventory.RemoveItem(_itemConfig.Item.Name);
        }

        private void OnDisable()
        {
            _answerDialogQuest.Completed -= OnAnswerDialogQuestCompleted;
        }
    }
}
