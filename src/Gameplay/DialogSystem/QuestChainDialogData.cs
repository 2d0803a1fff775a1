/*
 * Serializable pair linking a chain quest config to an answer dialog component.
 */
using Game.Meta.Quests;

namespace Game.Gameplay.DialogSystem
{
    [System.Serializable]
    public class QuestChainDialogData
    {
        public ChainQuestConfig ChainQuestConfig;
        public AnswerDialogComponent AnswerDialogComponent;
    }
}
