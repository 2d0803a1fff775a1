/*
 * An asset for a get-item quest: the item whose arrival in the inventory completes it, and the
 * quest started next. Each InstantiateQuest call builds a new quest.
 */
using Game.Meta.Inventory;
using UnityEngine;

namespace Game.Meta.Quests
{
    [CreateAssetMenu(menuName = "Quests/New GetItemQuestConfig", fileName = "GetItemQuestConfig")]
    public class GetItemQuestConfig : QuestConfig
    {
        public InventoryItemConfig RewardItemConfig;
        public QuestType NextQuestType;

        public override Quest InstantiateQuest()
        {
            return new GetItemQuest(this);
        }
    }
}
