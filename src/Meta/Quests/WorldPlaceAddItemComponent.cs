/*
 * Lets a world place hand out an item during one quest. When that quest starts, the place's
 * interaction is enabled. An interaction with this place while the quest is completing adds the
 * configured item to the inventory and disables the interaction again. Nothing here disables the
 * interaction when the quest finishes.
 */
using Game.GameEngine;
using Game.Meta.Inventory;
using Modules.BaseUI;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class WorldPlaceAddItemComponent : MonoBehaviour, IGameStartListener, IGameFinishListener
    {
        [SerializeField] private BaseInteractComponent _baseInteractComponent;
        [SerializeField] private WorldPlaceObject _worldPlaceObject;
        [SerializeField] private InventoryItemConfig _itemConfig;
        [SerializeField] private QuestType _questType;
        [Inject] private Inventory.Inventory _inventory;

        [Inject] private WorldPlaceInteractor _worldPlaceInteractor;
        [Inject] private QuestManager _questManager;

        void IGameStartListener.StartGame()
        {
            _questManager.QuestStarted += OnQuestStarted;
            _worldPlaceInteractor.InteractStarted += OnInteractStarted;
        }

        void IGameFinishListener.FinishGame()
        {
            _questManager.QuestStarted -= OnQuestStarted;
            _worldPlaceInteractor.InteractStarted -= OnInteractStarted;
        }

        private void OnQuestStarted(Quest quest)
        {
            if (quest.QuestType == _questType)
                _baseInteractComponent.Activate();
        }

        private void OnInteractStarted(WorldPlaceType type)
        {
            // Both checks are needed: other places raise the same interaction event, and outside
            // the quest's completing phase the interaction gives nothing.
            if (type != _worldPlaceObject.Type || !_questManager.IsQuestCompleting(_questType))
            {
                return;
            }

            // The item is added before the interaction is turned off, within the same interaction
            // callback.
            _inventory.AddItem(_itemConfig);
            _baseInteractComponent.Deactivate();
        }
    }
}
