namespace Modules.GameManagement
{
    /// <summary>
    /// Marks a game listener; GameListenerInstaller hands every binding of it to the GameManager.
    /// </summary>
    public interface IGameListener
    {
    }
}
