/*
 * Quest asset for PrepareToFireQuest: the place to interact with, the items that must be held and
 * are consumed there, and the quest started afterwards. Each InstantiateQuest call creates a fresh
 * quest bound to this asset.
 */
using System.Collections.Generic;
using Game.GameEngine;
using Game.Meta.Inventory;
using UnityEngine;

namespace Game.Meta.Quests.Content.FireToCupola
{
    [CreateAssetMenu(menuName = "Quests/New PrepareToFireQuestConfig", fileName = "PrepareToFireQuestConfig")]
    public class PrepareToFireQuestConfig : QuestConfig
    {
        public WorldPlaceType WorldPlaceType;
        public List<InventoryItemConfig> RequiredItemConfigs;
        public QuestType NextQuest;

        public override Quest InstantiateQuest() => 
            new PrepareToFireQuest(this);
    }
}
