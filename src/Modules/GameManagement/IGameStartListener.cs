/*
 * Called by GameManager.StartGame; TutorialViewObserver shows the tutorial here.
 */
namespace Modules.GameManagement
{
    public interface IGameStartListener : IGameListener
    {
        void StartGame();
    }
}
