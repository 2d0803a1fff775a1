/*
 * Kinds of resource; None is zero, the value of a field left unset.
 */
namespace Game.Gameplay.ResourcesStorage
{
    public enum ResourceType
    {
        None = 0,
        Gold = 1,
        Emerald = 2
    }
}
