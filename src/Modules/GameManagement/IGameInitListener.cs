/*
 * Called by GameManager.InitGame; the settings presenters wire their sliders here.
 */
namespace Modules.GameManagement
{
    public interface IGameInitListener : IGameListener
    {
        void InitGame();
    }
}
