/*
 * Puts compass markers on the world pickups of item quests. When a GetItemQuest starts, it finds
 * the pickup for the quest's reward item through the item service and adds a marker at that
 * pickup's transform. When any quest finishes, it removes that quest's marker if one was added.
 * Other quest types get no marker from here.
 */
using System.Collections.Generic;
using Game.UI.CompassBar;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class QuestCompassController: IGameStartListener, IGameFinishListener
    {
        [Inject] private QuestManager _questManager;
        [Inject] private Compass _compass;
        [Inject] private Game.GameEngine.WorldPlaceService _worldPlaceService;
        [Inject] private QuestInventoryItemService _itemService;
        
        /// <summary>
        /// Maps each quest instance to its marker, so the finish handler removes the same
        /// MarkerData that was added.
        /// </summary>
        private Dictionary<Quest, MarkerData> _markers = new();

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

        private void OnQuestFinished(Quest obj)
        {
            // Quests that never got a marker, which includes every non-item quest, skip this
            // block.
            if (_markers.ContainsKey(obj))
            {
                _compass.RemoveMarker(_markers[obj]);
                _markers.Remove(obj);
            }
        }

        private void OnQuestStarted(Quest quest)
        {
            var markerData = new MarkerData();

            if (quest is GetItemQuest getItemQuest)
            {
                var config = getItemQuest.Config;

                // The lookup is by the reward item's name, so the pickup found is the first one
                // whose config item has that name.
                if (_itemService.TryFindItem(config.RewardItemConfig.Item.Name,
                        out var inventoryItemInteraction))
                {
                    markerData.Point = inventoryItemInteraction.transform;
                    _markers[quest] = markerData;
                    _compass.AddMarker(markerData);
                }
                else
                {
                    // Nothing is stored on failure, so the later finish handler has nothing to
                    // remove.
                    Debug.LogError($"Add item {config.RewardItemConfig.Item.Name} to the world");
                }
            }
        }
    }
}
