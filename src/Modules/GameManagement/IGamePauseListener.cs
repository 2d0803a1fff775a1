/*
 * Called by GameManager.PauseGame, which MenuController triggers with the pause key.
 */
namespace Modules.GameManagement
{
    public interface IGamePauseListener : IGameListener
    {
        void PauseGame();
    }
}
