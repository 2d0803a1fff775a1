/*
 * Called by GameManager.ResumeGame, for example when the pause menu closes.
 */
namespace Modules.GameManagement
{
    public interface IGameResumeListener : IGameListener
    {
        void ResumeGame();
    }
}
