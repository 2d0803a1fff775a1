/*
 * An asset for a bring-item quest, naming the destination place type and the item to deliver. Each
 * InstantiateQuest call builds a new quest bound to this asset.
 */
using Game.Gameplay.Interaction;
using Game.GameEngine;
using Game.Meta.Inventory;
using UnityEngine;

namespace Game.Meta.Quests
{
    [CreateAssetMenu(fileName = "BringItemQuestConfig", menuName = "Quests/New BringItemQuestConfig")]
    public class BringItemQuestConfig : QuestConfig
    {
        public WorldPlaceType WorldPlaceType;
        public InventoryItemConfig ItemConfig;

        public override Quest InstantiateQuest()
        {
            return new BringItemQuest(this);
        }
    }
}
