/*
 * Holds a constant string key for use as a dialog event name.
 */
namespace Game.Meta.Quests
{
    public class DialogEvents
    {
        public const string StartBlackSmithQuest = "BlackSmithQuest";
    }
}
