/*
 * Asset that creates a new StillAskQuest bound to this config on every InstantiateQuest call.
 */
using UnityEngine;

namespace Game.Meta.Quests
{
    [CreateAssetMenu(menuName = "Quests/New StillAskQuestConfig", fileName = "StillAskQuestConfig")]
    public class StillAskQuestConfig: QuestConfig
    {
        public override Quest InstantiateQuest() => new StillAskQuest(this);
    }
}
