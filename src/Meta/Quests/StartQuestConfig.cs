/*
 * Asset that builds a new StartQuest bound to this config each time InstantiateQuest is called.
 */
using UnityEngine;

namespace Game.Meta.Quests
{
    [CreateAssetMenu(menuName = "Quests/New StartQuestConfig", fileName = "StartQuestConfig")]
    public class StartQuestConfig : QuestConfig
    {
        public override Quest InstantiateQuest() => new StartQuest(this);
    }
}
