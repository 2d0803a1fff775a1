/*
 * GameManager.FinishGame calls this on each listener that implements it.
 */
namespace Modules.GameManagement
{
    public interface IGameFinishListener : IGameListener
    {
        void FinishGame();
    }
}
