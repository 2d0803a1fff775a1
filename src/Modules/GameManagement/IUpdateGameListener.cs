/*
 * Receives the deltaTime that was passed to GameManager.OnUpdate.
 */
namespace Modules.GameManagement
{
    public interface IUpdateGameListener : IGameListener
    {
        void OnUpdate(float deltaTime);
    }
}
