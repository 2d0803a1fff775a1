/*
 * Two predicate contracts: one parameterless, one testing a supplied value.
 */
namespace Modules.Elementary
{
    public interface ICondition
    {
        bool IsTrue();
    }

    public interface ICondition<in T>
    {
        bool IsTrue(T value);
    }
}
