/*
 * Quest asset that names a world place and the quest to start next. Each InstantiateQuest call
 * builds a new CannonFireQuest bound to this asset.
 */
using Game.GameEngine;
using UnityEngine;

namespace Game.Meta.Quests.Content.FireToCupola
{
    [CreateAssetMenu(menuName = "Quests/New CannonFireQuestConfig", fileName = "CannonFireQuestConfig")]
    public class CannonFireQuestConfig : QuestConfig
    {
        public WorldPlaceType WorldPlaceType;
        public QuestType NextQuest;
        public override Quest InstantiateQuest() => 
            new CannonFireQuest(this);
    }
}
