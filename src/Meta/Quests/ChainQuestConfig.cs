/*
 * An asset describing one quest chain. It names the dialog function that starts the chain, the
 * quests it starts, the quest whose finish completes it, the quests finished along with it, and
 * the reward item.
 */
using System.Collections.Generic;
using Game.Meta.Inventory;
using UnityEngine;

namespace Game.Meta.Quests
{
    [CreateAssetMenu(menuName = "Quests/Create ChainQuestConfig", fileName = "ChainQuestConfig")]
    public class ChainQuestConfig : ScriptableObject
    {
        public string KeyFunction;
        public List<QuestType> StartQuests;
        public QuestType StartQuestType;
        public QuestType CompletingQuestType;
        public List<QuestType> LinkedQuestsToComplete;
        public InventoryItemConfig RewardItem;
    }
}
