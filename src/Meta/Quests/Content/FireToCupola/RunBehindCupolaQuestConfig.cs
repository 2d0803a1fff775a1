/*
 * Quest asset holding a world place type and the follow-up quest; InstantiateQuest returns a new
 * RunBehindCupolaQuest bound to this asset on each call.
 */
using Game.GameEngine;
using UnityEngine;

namespace Game.Meta.Quests.Content.FireToCupola
{
    [CreateAssetMenu(menuName = "Quests/New RunBehindCupolaQuestConfig", fileName = "RunBehindCupolaQuestConfig", order = 0)]
    public class RunBehindCupolaQuestConfig : QuestConfig
    {
        public WorldPlaceType WorldPlaceType;
        public QuestType NextQuest;
        
        public override Quest InstantiateQuest() =>
            new RunBehindCupolaQuest(this);
    }
}
