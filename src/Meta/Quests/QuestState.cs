/*
 * Stages of a quest; zero, the default value, is NotStarted.
 */
namespace Game.Meta.Quests
{
    public enum QuestState
    {
        NotStarted = 0,
        Started = 1,
        Completed = 2
    }
}
